/*
 * Recursively deletes a directory tree; a path that does not exist is simply ignored.
 */
using System.IO;

namespace Lorririx.API.Common
{
    public static class FileSystemHelper
    {
        /// <summary>删除目录及其下所有文件</summary>
        public static void DelTree(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
