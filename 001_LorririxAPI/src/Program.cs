/*
 * Entry point that picks the window to run from the first command-line argument, after checking
 * the server connection.
 */
using System;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.UI;

namespace Lorririx.NetExam
{
    static class Program
    {
        /// <summary>管理程序：mono LorririxAPI.exe [FmSiteManager | DlgSetConn | DlgSelectGroup 用户名]，缺省为考生管理</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string screen = args.Length > 0 ? args[0] : "";
            // The connection test is skipped for DlgSetConn, so the connection settings can still
            // be opened when the server cannot be reached.
            if (screen != "DlgSetConn" && !SocketClient.TestConnect())
            {
                MessageBox.Show(string.Format("无法连接考试服务器 {0}:{1}。", SysEnv.ServerIP, SysEnv.ServerPort), "提示");
                return;
            }
            switch (screen)
            {
                case "FmSiteManager": Application.Run(new FmSiteManager()); break;
                case "DlgSetConn": Application.Run(new DlgSetConn()); break;
                // The optional second argument is passed on, or an empty string when it is
                // missing; unknown names fall through to the default window.
                case "DlgSelectGroup": Application.Run(new DlgSelectGroup(args.Length > 1 ? args[1] : "")); break;
                default: Application.Run(new FmStudentRegistry()); break;
            }
        }
    }
}
