/*
 * Starts the exam client: it takes the exam number as the first argument and an optional password
 * as the second. It then checks the server connection, logs in, resolves the user id and opens
 * FmSpace. Every failure shows a message and returns without opening a window.
 */
using System;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    static class Program
    {
        /// <summary>考试终端：mono ExamClient.exe 考号 [密码]</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length == 0)
            {
                MessageBox.Show("请在命令行给出考号和密码：ExamClient.exe 考号 [密码]", "考试终端");
                return;
            }
            if (!SocketClient.TestConnect())
            {
                MessageBox.Show(string.Format("无法连接考试服务器 {0}:{1}。", SysEnv.ServerIP, SysEnv.ServerPort), "考试终端");
                return;
            }
            int code;
            try
            {
                // When the password-box flag is set, the password is checked too, as an empty
                // string if none was given. Otherwise only the number is checked.
                code = ExamLogic.getPwdBoxFlag() ? ExamLogic.LoginCheck(args[0], args.Length > 1 ? args[1] : "") : ExamLogic.LoginCheck(args[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show("登录失败：" + ex.Message, "考试终端");
                return;
            }
            if (code != 1)
            {
                // Only 1 means success. 0 means a wrong password, and any other code is reported
                // as an unknown number.
                MessageBox.Show(code == 0 ? "密码错误。" : "考号不存在。", "登录失败");
                return;
            }
            // The argument may match StudentId, FaceId or CardId, and is resolved here to the
            // StudentId.
            SysEnv.UserId = RequestHandler.ExecuteScalar(string.Format("select StudentId from Stdnt_BaseInfo where StudentId='{0}' or FaceId='{0}' or CardId='{0}'", args[0].Replace("'", "''")));
            SysEnv.ErrLogFlag = ExamLogic.getErrLogFlag();
            Application.Run(new FmSpace());
        }
    }
}
