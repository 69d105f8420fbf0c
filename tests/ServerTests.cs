using System;
using System.IO;
using System.Xml;
using Lorririx.API.Common;
using Xunit;

namespace Tests
{
    /// <summary>The client transport (RequestHandler, FileTransfer) against the exam server stand-in.</summary>
    public class ServerTests
    {
        public ServerTests() { ServerFixture.Start(); }

        [Fact]
        public void QueryCommandWithPhotoScalarAndBatchReachTheDatabase()
        {
            var ds = RequestHandler.ExecuteQuery("select StudentId,Name from Stdnt_BaseInfo where GroupId='G1' order by StudentId", "Stdnt_BaseInfo");
            Assert.Equal("Stdnt_BaseInfo", ds.Tables[0].TableName);
            Assert.Equal("张三", ds.Tables[0].Rows[0]["Name"]);

            var photo = new byte[] { 0xFF, 0xD8, 0, 1, 2 };
            Assert.Equal(1, RequestHandler.ExecCommand("update Stdnt_BaseInfo set Photo=@Photo where StudentId=@Id",
                new[] { new SerialParameter("@Photo", photo), new SerialParameter("@Id", "S003") }));
            var back = RequestHandler.ExecuteQuery("select Photo from Stdnt_BaseInfo where StudentId='S003'", "p");
            Assert.Equal(photo, (byte[])back.Tables[0].Rows[0][0]);

            Assert.Equal("3", RequestHandler.ExecuteScalar("select count(*) from Stdnt_BaseInfo"));
            Assert.Equal("", RequestHandler.ExecuteScalar("select Name from Stdnt_BaseInfo where StudentId='none'"));

            Assert.Equal(2, RequestHandler.ExecCommand(new[] { "insert into Stdnt_Group(GroupId,GroupName) values('T1','临时')", "delete from Stdnt_Group where GroupId='T1'" }));
            Assert.Equal(-1, RequestHandler.ExecCommand(new[] { "insert into Stdnt_Group(GroupId,GroupName) values('T2','临时')", "insert into NoTable values(1)" }));
            Assert.Equal("0", RequestHandler.ExecuteScalar("select count(*) from Stdnt_Group where GroupId='T2'"));

            var two = RequestHandler.ExecuteQuery(new[] { "select * from Stdnt_Group", "select * from Sys_Param where 1=0" }, new[] { "g", "p" });
            Assert.Equal(0, two.Tables["p"].Rows.Count);
        }

        [Fact]
        public void StoreQueriesRunOnTheirOwnStoreDatabase()
        {
            Assert.Equal(7, new QuesStoreHandler("1").ExecuteQuery("select * from Store_Questions", "q").Tables[0].Rows.Count);
            Assert.Equal(0, new QuesStoreHandler("2").ExecuteQuery("select * from Store_Questions", "q").Tables[0].Rows.Count);
        }

        [Fact]
        public void PaperOfAnExamHasItsQuestionsOfEveryType()
        {
            string xml = RequestHandler.SendMsg("EXAMINE", "GETPAPER", new[] { "E1", "S001", "0" });
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("S001", doc.DocumentElement.GetAttribute("ExamneeId"));
            var subjects = doc.SelectNodes("//Subject");
            Assert.Equal(6, subjects.Count);
            Assert.Equal("1", subjects[0].Attributes["QuesType"].Value);
            Assert.Equal("北京", subjects[0].SelectNodes("Items/Item")[1].InnerText);
            Assert.Equal("对", doc.SelectSingleNode("//Subject[@QuesType='3']").Attributes["Key"].Value);
            Assert.StartsWith("BAD", RequestHandler.SendMsg("EXAMINE", "GETPAPER", new[] { "E2", "S001", "0" }));
        }

        [Fact]
        public void SavedPaperComesBackByItsDate()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Rslt_List ExamId='E1' ExamneeId='S002' StoreId='1'><Subjects><Subject QuesId='1' Answer='B' Result='2'/></Subjects></Rslt_List>");
            var ri = new RequestInfo("EXAMINE", "SAVEPAPER");
            ri.Params = new[] { @"ExamPage\E1\S002\Paper_S002(2026-01-02-10-00-00).epp" };
            ri.Buff = System.Text.Encoding.Default.GetBytes(doc.OuterXml);
            Assert.Equal("OK", System.Text.Encoding.Default.GetString(RequestHandler.SendMsg(ri)));
            Assert.Equal(doc.OuterXml, RequestHandler.SendMsg("EXAMINE", "GETPAPER2", new[] { "E1", "S002", "2026-01-02-10-00-00" }));
        }

        [Fact]
        public void FileSentIsFetchedBack()
        {
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "a.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.WriteAllText(local, "考试材料");
            Assert.Equal("OK", FileTransfer.SendFile(local, @"Material\store_9\a.txt"));
            string down = Path.Combine(Path.GetDirectoryName(local), "sub", "b.txt");
            Assert.True(FileTransfer.DownFile(down, @"Material/store_9\a.txt"));
            Assert.Equal("考试材料", File.ReadAllText(down));
        }
    }
}
