/*
 * Runs the examinee-side ExamLogic calls against the server that ServerFixture starts: sign-in
 * result codes, password change, updating and registering an examinee's own record, the score list
 * and the wrong-answer log. Tests that write rows undo them in a finally block. This keeps the
 * seeded examinees S001 and S003 in the state the other test classes rely on.
 */
using System.Data;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient.BLL;
using Xunit;

namespace Tests
{
    /// <summary>The examinee's calls of 004 ExamLogic against the server stand-in: sign-in, own data, scores, wrong answers, practice.</summary>
    public class ExamLogicTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this constructor calls
        /// ServerFixture.Start before each test.
        /// </summary>
        public ExamLogicTests() { ServerFixture.Start(); }

        [Fact]
        public void SignInNeedsTheRightPasswordOrAKnownNumberWhenTheBoxIsClosed()
        {
            // The expected return codes are 1 for a match, 0 for a known number with the wrong
            // password, and -1 for an unknown number.
            Assert.Equal(1, ExamLogic.LoginCheck("S001", "123"));
            Assert.Equal(0, ExamLogic.LoginCheck("S001", "1234"));
            Assert.Equal(-1, ExamLogic.LoginCheck("S999", ""));
            Assert.Equal(1, ExamLogic.LoginCheck("F002"));       // without password: number, face id or card id
            Assert.Equal(-1, ExamLogic.LoginCheck("S999"));
        }

        [Fact]
        public void PasswordChangeRefusesAQuoteAndOwnDataIsUpdatedOrAdded()
        {
            try
            {
                // A password containing an apostrophe is refused with -1. The accepted password is
                // then proved by signing in with it.
                Assert.Equal(-1, ExamLogic.setPassword("S003", "a'b"));
                Assert.Equal(1, ExamLogic.setPassword("S003", "abc"));
                Assert.Equal(1, ExamLogic.LoginCheck("S003", "abc"));

                var photo = new byte[] { 9, 8, 7 };
                // Group id G1 comes back as its name in Group_Name, and the photo bytes must come
                // back unchanged.
                Assert.Equal(1, ExamLogic.updateStudentInfo(new StudentEntity { 考号 = "S003", 性别 = "女", 班级 = "G1", Photo = photo }));
                DataRow row = ExamLogic.LoadExamneeInfo("S003").Tables[0].Rows[0];
                Assert.Equal(new object[] { "女", "计算机1班" }, new[] { row["Sex"], row["Group_Name"] });
                Assert.Equal(photo, (byte[])row["Photo"]);

                Assert.Equal(1, ExamLogic.AddStudentInfo(new StudentEntity { 考号 = "R001", 姓名 = "注册生", 性别 = "男", 班级 = "G2", SchoolId = "", 密码 = "1", OnlineState = "1", Photo = photo }));
                Assert.Equal(1, ExamLogic.LoginCheck("R001", "1"));
            }
            finally
            {
                // Puts S003's ExamneeId, sex, group and photo back, and removes the registered
                // R001, even when an assertion failed. LibraryTests expects S003 to have ExamneeId
                // 456.
                RequestHandler.ExecCommand(new[] { "update Stdnt_BaseInfo set ExamneeId='456',Sex='男',GroupId='G2',Photo=null where StudentId='S003'", "delete from Stdnt_BaseInfo where StudentId='R001'" });
            }
        }

        [Fact]
        public void ScoresOfHiddenExamsAreLeftOutAndWrongAnswersMakeAPaper()
        {
            Clean();   // other tests judge S001's papers too
            try
            {
                // Two result rows are added. getStudentResult must drop the E2 row and keep only
                // the E1 row.
                RequestHandler.ExecCommand(new[] { "insert into Rslt_List(StudentId,ExamId,ExamName,JudgeDate,TotalScore) values('S001','E1','期末考试','2026-05-01-10-00-00',20)",
                    "insert into Rslt_List(StudentId,ExamId,ExamName,JudgeDate,TotalScore) values('S001','E2','保密考试','2026-05-01-11-00-00',10)" });
                DataSet results = ExamLogic.getStudentResult("S001");
                Assert.Equal("E1", results.Tables["Rslt_List"].Rows[0]["ExamId"]);
                Assert.Equal(1, results.Tables["Rslt_List"].Rows.Count);

                // Wrong answers are stored in question store 1, so they are written through
                // QuesStoreHandler rather than RequestHandler. The log row carries question 3's
                // key (√) and the ErrTimes count of 2.
                new QuesStoreHandler("1").ExecCommand(new[] { "insert into Rslt_Questions(ExamId,StudentId,QuesId,Answer,ErrTimes) values('E1','S001',3,'错',2)" });
                DataTable errs = ExamLogic.getStudentErrLog("1", "S001").Tables[0];
                Assert.Equal("√", errs.Rows[0]["QuesKey"]);
                Assert.Equal(2, System.Convert.ToInt32(errs.Rows[0]["ErrTimes"]));
                Assert.NotNull(ExamLogic.getErrLogPaper("S001", "1"));
                // An examinee with no logged wrong answers gets null rather than an empty paper.
                Assert.Null(ExamLogic.getErrLogPaper("S999", "1"));
            }
            finally { Clean(); }
        }

        private static void Clean()
        {
            RequestHandler.ExecCommand("delete from Rslt_List where StudentId='S001'");
            new QuesStoreHandler("1").ExecCommand(new[] { "delete from Rslt_Questions where StudentId='S001'" });
        }
    }
}
