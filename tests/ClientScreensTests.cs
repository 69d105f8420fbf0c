/*
 * Drives the client's screens end to end as a signed-in examinee, pressing buttons and calling
 * private handlers by reflection, then checking database rows through SQL scalars and the text of
 * the newest FmLayer message. SignIn resets the examinee's rows, sets SysEnv's user and error-log
 * flag, arms a watchdog that closes modal forms, and shows FmSpace. CleanUp resets the rows again,
 * disposes every open form and disposes the watchdog. The watchdog is one static field that each
 * SignIn replaces, so every test must call SignIn before the CleanUp in its finally block.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient;
using Lorririx.NetExam.ExamClient.BLL;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's screens (004) against the server stand-in, as the examinee uses them after signing in. They create
    /// forms: run under the display that `xvfb-run -a dotnet test` gives. Each test starts from and puts back its examinee's rows.
    /// </summary>
    public class ClientScreensTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so ServerFixture.Start is called before every
        /// test.
        /// </summary>
        public ClientScreensTests() { ServerFixture.Start(); }

        private static Timer watchdog;   // a message box left open would hang the run: close it, and let the test fail

        private static FmSpace SignIn(string sid)
        {
            watchdog = new Timer { Interval = 5000 };
            // This is a Windows Forms timer, so its ticks arrive through the message loop, which a
            // modal box keeps running. ToList takes a snapshot first, because closing a form
            // changes OpenForms while it is being read.
            watchdog.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
            watchdog.Start();
            // The examinee starts with no results and OnlineState '0', so the exam list offers the
            // exam again.
            Reset(sid);
            SysEnv.UserId = sid;
            // The flag is read only after UserId is set, so it is loaded for this examinee.
            SysEnv.ErrLogFlag = ExamLogic.getErrLogFlag();
            var space = new FmSpace();
            space.Show();
            return space;
        }

        /// <summary>
        /// This searches all descendants and takes the first match. It throws if no control has
        /// that name, or if the control is not of type T.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];
        /// <summary>
        /// Only parameterless non-public instance methods can be called this way, because Invoke is
        /// given no arguments.
        /// </summary>
        private static object Call(object o, string method) => o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, null);
        private static string Scalar(string sql) => RequestHandler.ExecuteScalar(sql);
        /// <summary>
        /// Last picks the most recently opened FmLayer, which is the one showing the hand-in
        /// result.
        /// </summary>
        private static string LayerText() => Find<Label>(Application.OpenForms.OfType<FmLayer>().Last(), "lblMessage").Text;

        private static void CleanUp(string sid)
        {
            Reset(sid);
            // Taking a snapshot with ToList lets forms be disposed while OpenForms changes.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            watchdog.Dispose();
        }

        private static void Reset(string sid)
        {
            RequestHandler.ExecCommand(new[] { "delete from Rslt_List where StudentId='" + sid + "'", "update Stdnt_ExamInfo set OnlineState='0' where StudentId='" + sid + "'" });
            // The question rows are kept in the store opened through QuesStoreHandler("1"), not
            // through RequestHandler.
            new QuesStoreHandler("1").ExecCommand(new[] { "delete from Rslt_Questions where StudentId='" + sid + "'" });
        }

        [Fact]
        public void ExamOpenedFromMyExamsIsJudgedOnTheClientShownWithItsScoreAndListedInMyScores()
        {
            try
            {
                var space = SignIn("S002");
                // The first row of the exam list must be the examinee's exam E1, named in the
                // first cell.
                Assert.Equal("期末考试", Find<DataGridView>(space, "dgvExam").Rows[0].Cells[0].Value);
                Find<Button>(space, "btnStart").PerformClick();
                var exam = FormCache.FmExamPaperInstance;
                Assert.False(space.Visible);
                // The row counts only if LoginTime is not empty, so this checks both the entry and
                // its recorded time.
                Assert.Equal("1", Scalar("select OnlineState from Stdnt_ExamInfo where StudentId='S002' and ExamId='E1' and LoginTime<>''"));   // entered, and when

                // xmlPaper is the in-memory paper that CommitPaper judges. Editing it here stands
                // for answering on screen.
                var paper = (XmlDocument)exam.GetType().GetField("xmlPaper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(exam);
                paper.SelectSingleNode("//Subject[@QuesId='1']").Attributes["Answer"].Value = "B";   // the answers the paper carries
                Call(exam, "CommitPaper");

                // Answer B on question 1 gives a total of 2 points.
                Assert.Equal(2.0, Func.ConvertToDouble(Scalar("select TotalScore from Rslt_List where StudentId='S002' and ExamId='E1'")));
                // OnlineState moves from '1' to '9' when the paper is handed in.
                Assert.Equal("9", Scalar("select OnlineState from Stdnt_ExamInfo where StudentId='S002' and ExamId='E1'"));
                Assert.True(File.Exists(Path.Combine(SysEnv.AppPath, "ExamPage/E1/S002/Stub_S002.epp")));
                Assert.Contains("2.0", LayerText());                                             // option 0: score shown
                Assert.Equal("得分 2 / 27", Find<Label>(exam, "lblCount").Text);                  // option 1: judged paper

                Find<Button>(exam, "btnReturn").PerformClick();
                Assert.True(space.Visible);
                // The result list shows this exam's single Rslt_List row.
                space.ShowModul(new FmResultList(), null);
                Assert.Equal(1, Find<DataGridView>(space, "dgvResult").Rows.Count);
                space.ShowModul(new FmErrorList(space), null);
                Assert.Equal(5, Find<DataGridView>(space, "dgvError").Rows.Count);                // the five questions left blank
            }
            finally { CleanUp("S002"); }
        }

        [Fact]
        public void ExamJudgedOnTheServerKeepsTheScoreHidden()
        {
            try
            {
                var space = SignIn("S003");
                Find<Button>(space, "btnStart").PerformClick();
                // E2 is handed in with no answers. The row and state are still written, but the
                // message shows no score.
                Call(FormCache.FmExamPaperInstance, "CommitPaper");
                Assert.Equal("9", Scalar("select OnlineState from Stdnt_ExamInfo where StudentId='S003' and ExamId='E2'"));
                Assert.Equal("1", Scalar("select count(*) from Rslt_List where StudentId='S003' and ExamId='E2'"));
                Assert.Contains("(不可见)", LayerText());
            }
            finally { CleanUp("S003"); }
        }

        [Fact]
        public void PractiseWhoseTimeRunsOutIsJudgedAsPractise()
        {
            try
            {
                string stub = Path.Combine(SysEnv.AppPath, "ExamPage/-1/S003/Stub_S003.epp");
                // The stub is deleted first, so its absence later proves this run did not write
                // one.
                File.Delete(stub);
                var space = SignIn("S003");
                space.ShowModul(new FmPractise(space), null);
                Find<Button>(space, "btnStart").PerformClick();
                Assert.False(space.Visible);
                // The time-up handler is called directly, so the test does not have to wait out
                // the countdown.
                Call(FormCache.FmExamPaperInstance, "ucTimer_onTimeIsUp");
                // Practice runs are stored under ExamId '-1'.
                Assert.Equal("1", Scalar("select count(*) from Rslt_List where StudentId='S003' and ExamId='-1'"));
                Assert.False(File.Exists(stub));                                                // not handed in as an exam
                Assert.Contains("您的成绩", LayerText());
            }
            finally { CleanUp("S003"); }
        }

        [Fact]
        public void PasswordBoxIsOpenOnlyWhereTheSystemAllowsIt()
        {
            try
            {
                SignIn("S001");
                // With UpdatePwdFlag '0' as set by the finally block, the password group is
                // disabled.
                Assert.False(Find<GroupBox>(Loaded(new FmPersonInfo()), "grpPwd").Enabled);
                RequestHandler.ExecCommand("update Sys_Param set ParaValue='1' where ParaName='UpdatePwdFlag'");
                // A new FmPersonInfo is loaded, because the group's state is read when the screen
                // loads.
                Assert.True(Find<GroupBox>(Loaded(new FmPersonInfo()), "grpPwd").Enabled);
            }
            finally
            {
                // The flag is put back even if an assertion fails, so later runs start from '0'.
                RequestHandler.ExecCommand("update Sys_Param set ParaValue='0' where ParaName='UpdatePwdFlag'");
                CleanUp("S001");
            }
        }

        private static Form Loaded(Form screen)
        {
            // ShowModul loads the screen inside the current FmSpace, which runs its Load handling
            // before the test reads controls.
            FormCache.FmSpaceInstance.ShowModul(screen, null);
            return screen;
        }
    }
}
