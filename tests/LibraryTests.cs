/*
 * Calls the server-side library with no screen, except in the last test: exam arrangement and
 * state changes, rooms, admission-ticket data, Word export, licence checks, site and centre
 * settings, backup and restore, and the multi-select combo. Each test runs against the server
 * ServerFixture starts and relies on its seeded data: examinees S001 to S003, groups G1 and G2,
 * exams E1 and E2, and question store 1. Rows a test adds are deleted at its end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;
using Xunit;

namespace Tests
{
    /// <summary>Library calls with no screen (L1-L8), against the exam server stand-in; each test removes the rows it adds.</summary>
    public class LibraryTests
    {
        public LibraryTests() { ServerFixture.Start(); }

        private static string TempDir()
        {
            // A new random folder on each call keeps files of different tests apart.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string Row(string sql)
        {
            // Joins the first row's values with bars. A query that returns no row makes Rows[0]
            // throw IndexOutOfRangeException.
            return string.Join("|", RequestHandler.ExecuteQuery(sql, "t").Tables[0].Rows[0].ItemArray);
        }

        [Fact]
        public void ExamArrangedInBatchesWithSeatsAndStates()
        {
            RequestHandler.ExecCommand("insert into Exam_List(ExamId,ExamName,ModeId,StoreId,State) values('L1','安排测试','M1','1','0')");
            string posted = RequestHandler.ExecuteScalar("select count(*) from Stdnt_BaseInfo where OnlineState='1' and Post='学生'");
            // L1 has just been created with nobody arranged, so the unarranged count must equal
            // all online examinees whose post is 学生.
            Assert.Equal(posted, ExamTimeLogic.GetNonArrageStudentCount("|学生", "L1").ToString());
            ExamTimeLogic.GenExamTime("GroupId:G1,G2", "L1", 2, "2026-06-01 08:00", "2026-06-01 10:00", 1);
            DataRow[] rows = ExamTimeLogic.ReadExamStudentInfo("L1").Tables[0].Select("", "StudentId");
            // Sorted by StudentId, three examinees are expected in two batches: batch 1 seats 1
            // and 2, then batch 2 seat 1. That layout gives the two Exam_Time rows checked next.
            Assert.Equal("1-1 1-2 2-1", string.Join(" ", rows.Select(r => r["ExamTimeId"] + "-" + r["SeatNo"])));
            Assert.Equal("2", RequestHandler.ExecuteScalar("select count(*) from Exam_Time where ExamId='L1'"));
            Assert.Empty(ExamTimeLogic.getNoExamStudents("", "L1").Tables["Stdnt_BaseInfo"].Select("StudentId like 'S00%'"));
            // For E2 with _ALL_, the Stdnt_ExamInfo table is expected with seat 1 in its first
            // row.
            Assert.Equal("1", ExamTimeLogic.getNoExamStudents("_ALL_", "E2").Tables["Stdnt_ExamInfo"].Rows[0]["SeatNo"].ToString());

            // CloseEaxam and ResetExam take Stdnt_ExamInfo row ids, while OpenExam and
            // ContinueExam take student ids plus the exam id.
            string id = rows[0]["Id"].ToString(), state = "select OnlineState,ExamType,RetryTimes from Stdnt_ExamInfo where Id=" + id;
            ExamTimeLogic.CloseEaxam(new List<string> { id });
            // Each state step begins from the previous step's values, so the order matters. The
            // sequence is close 3|0|1, open 0|0|1, continue 2|1|1, reset 0|2|2.
            Assert.Equal("3|0|1", Row(state));
            ExamTimeLogic.OpenExam(new List<string> { "S001" }, "L1");
            Assert.Equal("0|0|1", Row(state));
            ExamTimeLogic.ContinueExam("L1", new List<string> { "S001" });
            Assert.Equal("2|1|1", Row(state));
            ExamTimeLogic.ResetExam(new List<string> { id });
            Assert.Equal("0|2|2", Row(state));

            // 考生的垫卷在服务器评卷程序目录的 ExamPage 下（测试中服务器在本进程内）；强制交卷即由服务器评判它
            string stub = Path.Combine(Path.GetDirectoryName(typeof(ServerJudger).Assembly.Location), "ExamPage", "L1", "S001");
            Directory.CreateDirectory(stub);
            File.WriteAllText(Path.Combine(stub, "Stub_S001.epp"), "<Rslt_List ExamId='L1' ExamneeId='S001' StoreId='1'><Subjects>" +
                "<Subject QuesId='1' QuesType='1' Key='B' Answer='B' Score='2' Result='0'/></Subjects><Attachs/></Rslt_List>");
            // CommitExam returns OK once the server has judged the stub. The check after it
            // expects OnlineState 9 and TotalScore 2 from question 1's right answer.
            Assert.Equal("OK", ExamTimeLogic.CommitExam(new List<string> { "S001" }, "L1"));
            Assert.Equal("9|2", Row("select b.OnlineState,r.TotalScore from Stdnt_ExamInfo b, Rslt_List r where b.Id=" + id + " and r.ExamId='L1'"));
            // L1's rows live in two databases, so the results log in question store 1 is cleared
            // separately.
            RequestHandler.ExecCommand(new[] { "delete from Stdnt_ExamInfo where ExamId='L1'", "delete from Exam_Time where ExamId='L1'", "delete from Rslt_List where ExamId='L1'", "delete from Exam_List where ExamId='L1'" });
            new QuesStoreHandler("1").ExecCommand(new[] { "delete from Rslt_Questions where ExamId='L1'" });
        }

        [Fact]
        public void RoomsAddedListedAndChanged()
        {
            // Capacity goes in as text and comes back from GetCapacity as an int.
            RoomLogic.Add("一号机房", "30");
            DataRow room = RoomLogic.ReadRoomInfo().Tables["Schl_Place"].Select("RoomName='一号机房'").Single();
            string id = room["RoomId"].ToString();
            Assert.Equal(30, RoomLogic.GetCapacity(id));
            RoomLogic.Update(id, "一号机房", "40");
            Assert.Equal(40, RoomLogic.GetCapacity(id));
            RoomLogic.Del(id);
            Assert.Empty(RoomLogic.ReadRoomInfo().Tables[0].Select("RoomId=" + id));
        }

        [Fact]
        public void AdmissionTicketDataOfArrangedExaminees()
        {
            DataTable all = CertPrinter.getAllStudents("E1").Tables["Examnees"];
            // Ordered by SeatNo, exam E1 lists the two arranged examinees in seat order.
            Assert.Equal("张三,李四", string.Join(",", all.Select("", "SeatNo").Select(r => r["Name"])));
            DataRow one = CertPrinter.getSingleStudent("S003").Tables[0].Rows[0];
            Assert.Equal("456|王五|男|1", one["ExamneeId"] + "|" + one["Name"] + "|" + one["Sex"] + "|" + one["SeatNo"]);
            Assert.Equal("李四", CertPrinter.getStudents("E1", new List<string> { "S002" }).Tables[0].Rows[0]["Name"]);
            Assert.Equal(2, CertPrinter.getStudents("E1", "1").Tables[0].Rows.Count);
        }

        [Fact]
        public void PaperExportedToWordReadsBack()
        {
            QuesStoreHandler store = new QuesStoreHandler("1");
            // The mode table has one row per question type below '4', with the count and the score
            // sum. The question table is merged into the same DataSet for OutPaperToWord.
            DataSet ds = store.ExecuteQuery("select QuesType,count(*) as Amount,sum(Score) as Score from Store_Questions where QuesType<'4' group by QuesType", "mode");
            ds.Merge(store.ExecuteQuery("select QuesType,QuesId as OrderId,Descript,Score,Option1,Option2,Option3,Option4,Option5,Option6 from Store_Questions", "question"));
            string file = TempDir() + "\\期末试卷.docx";
            PaperToWord.OutPaperToWord(file, ds);
            string[] text = Paragraphs(file);
            // The first paragraph is expected to be the file name without its extension.
            Assert.Equal("期末试卷", text[0]);
            Assert.Contains("单选题 （共 1 题  2 分）", text);
            Assert.Contains("1、 中国的首都是？(2)", text);
            Assert.Contains("     B 北京", text);
            Assert.Contains("    (对 / 错)", text);

            XmlDocument paper = new XmlDocument();
            paper.LoadXml("<Rslt_List><Subjects><Subject QuesType='2' OrderNo='1' Key='AC' Answer='A' Result='0'><Descript>下列哪些是偶数？</Descript><Items><Item>2</Item><Item>3</Item></Items></Subject>" +
                "<Subject QuesType='3' OrderNo='2' Key='√' Answer='×' Result='2'><Descript>地球是圆的。</Descript></Subject>" +
                "<Subject QuesType='6' OrderNo='3' Key='节约' Answer='节省纸张' Result='3'><Descript>无纸化考试有何好处？</Descript></Subject></Subjects></Rslt_List>");
            PaperToWord.OutPaperToWordByXml(paper, file, "期末考试", "张三", "2", "2026-06-01");
            text = Paragraphs(file);
            // The heading total and the per-type scores come from Result rather than from
            // comparing Key and Answer. The multiple-choice question with Result 0 heads a 0-point
            // section, and the true/false question with Result 2 heads a 2-point one.
            Assert.Equal(new[] { "期末考试", " 姓名：张三  日期：2026-06-01   总分：2" }, text.Where(t => t != "").Take(2));
            Assert.Contains("一、多选题 （共 1 题  0 分）", text);
            Assert.Contains("二、判断题 （共 1 题  2 分）", text);
            // The true/false answer × is printed as 错.
            Assert.Contains("  考生答案：错", text);
            Assert.Contains("  考生答案：节省纸张", text);   // 简答题: the answer the question itself holds
        }

        private static string[] Paragraphs(string file)
        {
            // Only paragraphs directly under the body are read, so text inside tables is not
            // listed.
            using (WordprocessingDocument doc = WordprocessingDocument.Open(file, false))
                return doc.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Select(p => p.InnerText).ToArray();
        }

        [Fact]
        public void LicenceAbsentOrNotOfThisMachineIsNotRegistered()
        {
            // The licence path is in a new empty folder, so the file does not exist yet.
            string lic = Path.Combine(TempDir(), SysEnv.LICENCE_FILE);
            Assert.False(SoftDog.CheckLicence(lic).IsReg);
            Assert.Null(SoftDog.GetRegInfo(lic));
            Assert.False(SysEnv.IsReg);            // the program's own licence file is absent too
            Assert.Equal(0, SysEnv.Capacity);

            XmlDocument doc = new XmlDocument();
            // The licence written here holds a product id, registration code and person count but
            // no machine binding. CheckLicence still reads those three fields, yet reports IsReg
            // false.
            doc.LoadXml("<Selvavio><NetExam><V4.0><ProductID key='ID' value='P-100'/><RegistCode key='Code' value='ABCDEFGH'/><Person key='Num' value='5'/></V4.0></NetExam></Selvavio>");
            CryptoFile.Write(ref doc, lic);
            RegInfo info = SoftDog.CheckLicence(lic);
            Assert.False(info.IsReg);
            Assert.Equal("P-100|ABCDEFGH|5", info.ProdID + "|" + info.RegCode + "|" + info.Person);
            Assert.False(SoftDog.CheckLicence(lic, "OTHER-MACHINE").IsReg);
            Assert.Null(SoftDog.GetLicence(lic));
            Assert.False(SoftDog.CheckRegistCode(lic, "P-100", info.MacCode, "ABCDEFGH"));
            Assert.Equal("5", SoftDog.GetRegInfo(lic).Person);
        }

        [Fact]
        public void SiteAndCentreCallsWithoutScreens()
        {
            // setCenterInfo is expected to return 2 for this first centre record.
            Assert.Equal(2, CenterLogic.setCenterInfo(new CenterEntity { EduId = "330100", EduName = "杭州市教育局", TouchMan = "王", Address = "", telePhone = "" }));
            Assert.Equal("杭州市教育局", CenterLogic.getCenterInfo().EduName);
            Assert.Equal("1", SchoolLogic.getSysParam("ErrLogFlag"));
            Assert.True(SchoolLogic.setCenterInfo(new SchoolEntity { SchoolId = "K1", SchoolName = "一中", ZoneCode = "330100" }));
            RequestHandler.ExecCommand("update Stdnt_BaseInfo set SchoolId='K1' where StudentId='S003'");
            DataRow count = SchoolLogic.ReadSchoolStudentCount("330100").Tables["Stdnt_BaseInfo"].Select("SchoolId='K1'").Single();
            Assert.Equal("一中|1", count["SchoolName"] + "|" + count["StudentCount"]);
            // 考点改号：只有原考点的考生随之改号
            Assert.True(SchoolLogic.setSchoolInfo(new SchoolEntity { ID = Row("select Id from Schl_BaseInfo where SchoolId='K1'"), SchoolId = "K2", OldSchoolId = "K1", SchoolName = "一中", ZoneCode = "330100" }));
            // Ordered by StudentId, S002's empty SchoolId comes first and then S003's K2, giving
            // ",K2".
            Assert.Equal(",K2", Row("select group_concat(SchoolId order by StudentId) from Stdnt_BaseInfo where StudentId in ('S002','S003')"));
            // Puts the site back to K1 so that the final delete finds it.
            RequestHandler.ExecCommand("update Schl_BaseInfo set SchoolId='K1' where SchoolId='K2'");
            Assert.True(SchoolLogic.setPort(new SchoolEntity { ID = "", Port = "9000" }));
            // Both the K1 row and the row with an empty SchoolId are expected under zone 330100.
            Assert.Equal(2, SchoolLogic.ReadZoneTreeData("330100").Tables["Schl_BaseInfo"].Select("SchoolId in ('K1','')").Length);
            RequestHandler.ExecCommand(new[] { "delete from Schl_BaseInfo where SchoolId in ('K1','')", "delete from Edu_BaseInfo", "update Stdnt_BaseInfo set SchoolId='' where StudentId='S003'" });
        }

        [Fact]
        public void DatabaseBackedUpAndRestored()
        {
            RequestHandler.ExecCommand("insert into Stdnt_Group(GroupId,GroupName) values('I1','备份1班')");

            string bak = Path.Combine(TempDir(), "netexam.bak"), exams = RequestHandler.ExecuteScalar("select count(*) from Exam_List");
            // Backs up, deletes group I1, then restores. Finding I1 again proves the restore used
            // the backup, and the Exam_List count shows the other tables are unchanged.
            Assert.True(RequestHandler.BackupDataBase(bak, @"Backup\netexam.bak"));
            RequestHandler.ExecCommand("delete from Stdnt_Group where GroupId='I1'");
            Assert.True(Func.ConvertToInt32(RequestHandler.RestoreDataBase(bak, @"Backup\restore.bak")) > 0);
            Assert.Equal("备份1班", RequestHandler.ExecuteScalar("select GroupName from Stdnt_Group where GroupId='I1'"));
            Assert.Equal(exams, RequestHandler.ExecuteScalar("select count(*) from Exam_List"));
            RequestHandler.ExecCommand("delete from Stdnt_Group where GroupId='I1'");
        }

        [Fact]
        public void MultiSelectComboOpensWithItsList()
        {
            using (Form form = new Form())
            {
                Common.ComboBoxExt combo = new Common.ComboBoxExt();
                form.Controls.Add(combo);
                combo.DataSource = RequestHandler.ExecuteQuery("select GroupId,GroupName from Stdnt_Group where GroupId in ('G1','G2') order by GroupId", "g");
                combo.DisplayMember = "GroupName";
                combo.ValueMember = "GroupId";
                combo.DataBind();
                form.Show();
                // Dropdown places a TreeView on the form, which the test finds among the form's
                // controls.
                combo.Dropdown();
                TreeView list = form.Controls.OfType<TreeView>().Single();
                Assert.True(list.Visible);
                // Before anything is checked, the combo shows (不限) with the value _all_.
                Assert.Equal("(不限)|_all_", combo.Text + "|" + combo.SelectedValue);
                list.Nodes[1].Checked = true;
                // Checking the second node makes G2 the selected value.
                Assert.Equal("计算机2班|G2", list.Nodes[1].Text + "|" + combo.SelectedValue);
                Assert.Equal("计算机2班", Common.ObjectUtil.GetPropertyValueFormObject(list, "Nodes[1].Text"));   // 带下标的子属性
                // A path with an unknown property gives null rather than throwing.
                Assert.Null(Common.ObjectUtil.GetPropertyValueFormObject(list, "NoSuch.Text"));
            }
        }
    }
}
