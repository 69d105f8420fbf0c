/*
 * Client-side access to one question store's database. Each call wraps the SQL in a MessageBody
 * tagged with the store id and sends it through SocketClient, as EXEQUERY for a query and EXECOMM
 * for a batch.
 */
using System.Data;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 试题库数据库的操作（经服务器，消息体带 StoreId）
    /// </summary>
    public class QuesStoreHandler
    {
        private readonly string storeId;

        public QuesStoreHandler(string storeId)
        {
            this.storeId = storeId;
        }

        public DataSet ExecuteQuery(string commtext, string tableName)
        {
            MessageBody msgBody = new MessageBody(commtext, tableName);
            msgBody.StoreId = storeId;
            return SocketClient.CallRemoteDataSet("EXEQUERY", msgBody);
        }

        public int ExecCommand(string[] commtexts)
        {
            MessageBody msgBody = new MessageBody(commtexts);
            msgBody.StoreId = storeId;
            return Func.ConvertToInt32(SocketClient.CallRemoteService("EXECOMM", msgBody));
        }
    }
}
