/*
 * Moves files between this machine and the server through SocketClient; a download first creates
 * the local file's folder if it is missing.
 */
using System.IO;

namespace Lorririx.API.Common
{
    /// <summary>与服务器之间的文件传输</summary>
    public static class FileTransfer
    {
        public static bool DownFile(string localFile, string remoteFile)
        {
            string dir = Path.GetDirectoryName(localFile);
            // An empty dir means a bare file name in the current directory, so no folder needs
            // creating.
            if (dir != "" && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            return SocketClient.CallDownFileService(remoteFile, localFile);
        }

        public static string SendFile(string localFile, string remoteFile)
        {
            return SocketClient.CallSendFileService(localFile, remoteFile);
        }
    }
}
