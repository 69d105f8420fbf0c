/*
 * Client-side helpers that send business requests and file operations to the server through
 * SocketClient. SendMsg, SendFile and ClearDir each make one call and return the server's answer.
 */
using System.Text;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 业务请求（RequestInfo）与文件操作：经服务器的 REQUEST、UPFILE、CLEARDIR 命令
    /// </summary>
    public partial class RequestHandler
    {
        public static byte[] SendMsg(RequestInfo requestInfo)
        {
            // The request is serialized by Lorririx.Networks.Serializer and sent as REQUEST. The
            // string reply is encoded with Encoding.Default, and the string overload below decodes
            // it with the same encoding.
            string strResult = SocketClient.CallRemoteService("REQUEST", Lorririx.Networks.Serializer.ObjectToBytes(requestInfo));
            return Encoding.Default.GetBytes(strResult);
        }

        public static string SendMsg(string gate, string operate, string[] prams)
        {
            RequestInfo requestInfo = new RequestInfo(gate, operate);
            requestInfo.Params = prams;
            return Encoding.Default.GetString(SendMsg(requestInfo));
        }

        public static string SendFile(string localFile, string remoteFile)
        {
            return FileTransfer.SendFile(localFile, remoteFile);
        }

        /// <summary>清空服务器上的目录</summary>
        public static string ClearDir(string remotePath)
        {
            // Every ':' in the path becomes '>', so the colon after CLEARDIR is the only one in
            // the command; "D:/up" is sent as "CLEARDIR:D>/up".
            return SocketClient.CallRemoteService("CLEARDIR:" + remotePath.Replace(":", ">"));
        }
    }
}
