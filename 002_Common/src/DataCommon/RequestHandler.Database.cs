/*
 * Sends database work to a remote service. Each method packs its SQL text, parameters or table
 * into a request and passes it to SocketClient with a fixed command code: EXECOMM for non-queries,
 * EXESCAL for scalars, EXEQUERY for DataSets, plus import, backup and restore codes. Overloads
 * without serverIP and iPort leave the endpoint to SocketClient; the others name it explicitly.
 * Results are what the remote call returns, converted to int where a count is returned.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;

namespace Lorririx.API.Common
{
    public partial class RequestHandler
    {
        #region 非查询型的操作
        /// <summary>
        /// 根据SQL语句，进行非查询型的操作，包括update,insert,delete
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        /// <returns>受影响的行数</returns>
        public static int ExecCommand(string commtext)
        {
            MessageBody msgBody = new MessageBody(commtext);
            string strResult = SocketClient.CallRemoteService("EXECOMM", msgBody);
            // The reply string becomes the row count through Func.ConvertToInt32, which decides
            // how a non-numeric reply converts.
            return Func.ConvertToInt32(strResult);

        }

        /// <summary>
        /// 根据SQL语句，进行非查询型的操作，包括update,insert,delete
        /// </summary>
        /// <param name="commtexts">SQL语句</param>
        /// <returns>受影响的行数</returns>
        public static int ExecCommand(string[] commtexts)
        {
            // All statements go in one MessageBody and one call, and a single count comes back for
            // the whole batch.
            MessageBody msgBody = new MessageBody(commtexts);
            string strResult = SocketClient.CallRemoteService("EXECOMM", msgBody);
            return Func.ConvertToInt32(strResult);
        }

        public static int ExecCommand(string commtext, SerialParameter[] prams)
        {
            // Parameters travel beside the SQL text as SerialParameter values rather than being
            // spliced into it.
            MessageBody msgBody = new MessageBody(commtext, prams);
            string strResult = SocketClient.CallRemoteService("EXECOMM", msgBody);
            return Func.ConvertToInt32(strResult);
        }


        public static string ExecuteScalar(string commtext)
        {
            MessageBody msgBody = new MessageBody(commtext);
            // The scalar is returned as the raw reply string, unconverted.
            return SocketClient.CallRemoteService("EXESCAL", msgBody);
        }

        public static string ExecuteScalar(string commtext, SerialParameter[] prams)
        {
            MessageBody msgBody = new MessageBody(commtext, prams);
            return SocketClient.CallRemoteService("EXESCAL", msgBody);
        }

        public static string ExecuteScalar(string serverIP, int iPort, string commtext)
        {
            MessageBody msgBody = new MessageBody(commtext);
            return SocketClient.CallRemoteService(serverIP, iPort, "EXESCAL", msgBody);
        }

        public static DataSet ExecuteQuery(string commtext, string TableName)
        {

            // TableName is sent with the query, and the DataSet is built from the remote reply.
            MessageBody msgBody = new MessageBody(commtext, TableName);
            return SocketClient.CallRemoteDataSet("EXEQUERY", msgBody);
        }
        public static DataSet ExecuteQuery(string commtext, string TableName, SerialParameter[] prams)
        {
            MessageBody msgBody = new MessageBody(commtext, TableName, prams);
            return SocketClient.CallRemoteDataSet("EXEQUERY", msgBody);
        }
        public static DataSet ExecuteQuery(string serverIP, int iPort, string commtext, string TableName)
        {
            MessageBody msgBody = new MessageBody(commtext, TableName);
            return SocketClient.CallRemoteDataSet(serverIP, iPort, "EXEQUERY", msgBody);
        }
        public static DataSet ExecuteQuery(string[] commtexts, string[] TableNames)
        {
            // Statements and table names go in one request and come back as one DataSet.
            MessageBody msgBody = new MessageBody(commtexts, TableNames);
            return SocketClient.CallRemoteDataSet("EXEQUERY", msgBody);
        }
        public static DataSet ExecuteQuery(string serverIP, int iPort, string[] commtexts, string[] TableNames)
        {
            MessageBody msgBody = new MessageBody(commtexts, TableNames);
            return SocketClient.CallRemoteDataSet(serverIP, iPort, "EXEQUERY", msgBody);
        }

        public static int ImportInto(DataTable tbl)
        {
            // The table is serialized by Serializer.ObjectToBytes and sent as raw bytes under
            // "IMPORT::", not wrapped in a MessageBody.
            string strResult = SocketClient.CallRemoteService("IMPORT::", Lorririx.Networks.Serializer.ObjectToBytes(tbl));
            return Func.ConvertToInt32(strResult);
        }

        public static int ImportInto(string serverIP, int iPort, DataTable tbl)
        {
            string strResult = SocketClient.CallRemoteService(serverIP, iPort, "IMPORT::", Lorririx.Networks.Serializer.ObjectToBytes(tbl));
            return Func.ConvertToInt32(strResult);
        }

        public static bool BackupDataBase(string backFileName, string remoteFileName)
        {
            // remoteFileName is passed before the local backFileName, the reverse of this method's
            // own parameter order.
            return SocketClient.CallDownFileService("BACKUPDB", remoteFileName, backFileName);
        }

        public static string BackupSysDataBase()
        {
            return SocketClient.CallRemoteService("BACKUPDB::");
        }

        public static string RestoreDataBase(string backFileName, string remoteFile)
        {
            return SocketClient.CallSendFileService("RESTOREDB", backFileName, remoteFile);
        }

        public static string RestoreDataBase(string remoteFile)
        {
            // The remote path is concatenated onto the command code itself, so the request is a
            // single string.
            return SocketClient.CallRemoteService("RESTOREDB::" + remoteFile);
        }
        #endregion
    }
}
