/*
 * Runs the client calls against the exam server and test database that ServerFixture sets up, all
 * sharing one database, one server and SysEnv state. Tests cover queries, parameterised and batch
 * commands, scalars, saving and fetching papers, committing a paper with its workspace files, and
 * file upload and download. Tests that change rows or client settings put them back in finally
 * blocks, because later tests see the same data. The last test points SocketClient's private
 * endpoint at a local listener that sends a truncated file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient.BLL;
using Xunit;

namespace Tests
{
    /// <summary>The client transport (RequestHandler, SocketClient, FileTransfer) against the exam server stand-in.</summary>
    public class ServerTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, but Start returns at once after its first
        /// success.
        /// </summary>
        public ServerTests() { ServerFixture.Start(); }

        [Fact]
        public void QueryCommandWithPhotoScalarAndBatchReachTheDatabase()
        {
            var ds = RequestHandler.ExecuteQuery("select StudentId,Name from Stdnt_BaseInfo where GroupId='G1' order by StudentId", "Stdnt_BaseInfo");
            Assert.Equal("Stdnt_BaseInfo", ds.Tables[0].TableName);
            // Relies on the rows loaded from TestData.sql, with the first StudentId in group G1
            // carrying this name.
            Assert.Equal("张三", ds.Tables[0].Rows[0]["Name"]);

            var photo = new byte[] { 0xFF, 0xD8, 0, 1, 2 };
            // The parameterised update reports one affected row, and the read-back compares the
            // exact bytes, which shows binary data passes through unchanged.
            Assert.Equal(1, RequestHandler.ExecCommand("update Stdnt_BaseInfo set Photo=@Photo where StudentId=@Id",
                new[] { new SerialParameter("@Photo", photo), new SerialParameter("@Id", "S003") }));
            var back = RequestHandler.ExecuteQuery("select Photo from Stdnt_BaseInfo where StudentId='S003'", "p");
            Assert.Equal(photo, (byte[])back.Tables[0].Rows[0][0]);

            Assert.Equal("3", RequestHandler.ExecuteScalar("select count(*) from Stdnt_BaseInfo"));
            // A query that finds no row returns an empty string, not null.
            Assert.Equal("", RequestHandler.ExecuteScalar("select Name from Stdnt_BaseInfo where StudentId='none'"));

            Assert.Equal(2, RequestHandler.ExecCommand(new[] { "insert into Stdnt_Group(GroupId,GroupName) values('T1','临时')", "delete from Stdnt_Group where GroupId='T1'" }));
            // The second statement fails, the batch returns -1, and the next check finds no T2
            // row, so the first insert was not kept.
            Assert.Equal(-1, RequestHandler.ExecCommand(new[] { "insert into Stdnt_Group(GroupId,GroupName) values('T2','临时')", "insert into NoTable values(1)" }));
            Assert.Equal("0", RequestHandler.ExecuteScalar("select count(*) from Stdnt_Group where GroupId='T2'"));

            // Table names pair with the queries by position, and the "p" table still exists even
            // though 1=0 returns no rows.
            var two = RequestHandler.ExecuteQuery(new[] { "select * from Stdnt_Group", "select * from Sys_Param where 1=0" }, new[] { "g", "p" });
            Assert.Equal(0, two.Tables["p"].Rows.Count);
        }

        [Fact]
        public void SavedPaperComesBackByItsDate()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Rslt_List ExamId='E1' ExamneeId='S002' StoreId='1'><Subjects><Subject QuesId='6' Answer='节省纸张' Result='4'/></Subjects></Rslt_List>");
            Assert.True(SocketClient.CallRemoteSavePaper(@"ExamPage\E1\S002", "Paper_S002(2026-01-02-10-00-00).epp", doc));   // the older, unwrapped requests
            // The timestamp in parentheses in the saved file name is what lets the paper be found
            // again by date, whether it is passed separately or left inside the file name.
            Assert.Equal(doc.OuterXml, ExamLogic.getPaperDocument("S002", "E1", "2026-01-02-10-00-00").OuterXml);
            Assert.Equal(doc.OuterXml, SocketClient.CallRemotePaper(@"ExamPage\E1\S002\Paper_S002.epp", "2026-01-02-10-00-00"));
            Assert.Equal(doc.OuterXml, SocketClient.CallRemotePaper(@"ExamPage\E1\S002\Paper_S002(2026-01-02-10-00-00).epp"));
        }

        [Fact]
        public void StubCommittedByTheOlderCallIsJudgedWithItsWorkspaceFiles()
        {
            var stub = new XmlDocument();
            // One subject whose answer matches its key, with a score of 2, so the judged total
            // checked below is 2.0.
            stub.LoadXml("<Rslt_List ExamId='E1' ExamneeId='S001' StoreId='1'><Subjects><Subject QuesId='1' QuesType='1' Score='2' Key='B' Answer='B' Result='0' Param='' KnowRange='0' Image=''/></Subjects><Attachs/></Rslt_List>");
            string workspace = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workspace);
            File.WriteAllText(Path.Combine(workspace, "a.txt"), "考试材料");
            try
            {
                using (File.Open(Path.Combine(workspace, "a.txt"), FileMode.Open, FileAccess.Read, FileShare.None))   // 工作目录的文件读不出
                    Assert.Throws<Exception>(() => SocketClient.CallRemoteCommitPaper(@"ExamPage\E1\S001", "Stub_S001.epp", stub, workspace));
                Assert.True(SocketClient.CallRemoteCommitPaper(@"ExamPage\E1\S001", "Stub_S001.epp", stub, workspace));
                Assert.Equal(2.0, Func.ConvertToDouble(RequestHandler.ExecuteScalar("select TotalScore from Rslt_List where StudentId='S001' and ExamId='E1'")));
                // The server runs in this process and shares AppPath, so the committed workspace
                // file can be read straight from disk.
                Assert.Equal("考试材料", File.ReadAllText(Path.Combine(SysEnv.AppPath, "ExamPage/E1/S001/a.txt")));
            }
            finally
            {
                RequestHandler.ExecCommand(new[] { "delete from Rslt_List where StudentId='S001'", "update Stdnt_ExamInfo set OnlineState='0' where StudentId='S001'" });
            }
        }

        [Fact]
        public void FileSentIsFetchedBack()
        {
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "a.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.WriteAllText(local, "考试材料");
            Assert.Equal("OK", FileTransfer.SendFile(local, @"Material\store_9\a.txt"));
            string down = Path.Combine(Path.GetDirectoryName(local), "sub", "b.txt");
            // The fetch mixes separators and writes into a "sub" folder that does not exist yet,
            // and it still succeeds.
            Assert.True(FileTransfer.DownFile(down, @"Material/store_9\a.txt"));
            Assert.Equal("考试材料", File.ReadAllText(down));
            File.AppendAllText(down, "，旧的尾部");   // 本地已有更长的文件
            Assert.True(FileTransfer.DownFile(down, @"Material/store_9\a.txt"));
            // The longer local file is replaced, not just overwritten at the start, so the old
            // tail is gone.
            Assert.Equal("考试材料", File.ReadAllText(down));
        }

        [Fact]
        public void DownloadCutShortByTheServerFails()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);   // 报 10 个字节、只发 3 个就关闭的服务器
            listener.Start();
            new Thread(delegate ()
            {
                // Serves every connection the same way: it reads one request line, promises 10
                // bytes, reads the next line, sends 3 bytes and then closes. This covers both
                // DownFile and ReadFile below.
                while (true)
                    using (TcpClient c = listener.AcceptTcpClient())
                    {
                        var r = new StreamReader(c.GetStream());
                        var w = new StreamWriter(c.GetStream()) { AutoFlush = true };
                        r.ReadLine();
                        w.Write("RECFILE:a.txt:10\r\n");
                        r.ReadLine();
                        w.Write("abc");
                    }
            }) { IsBackground = true }.Start();
            // Swaps in the fake listener's endpoint by reflection and restores the real one in the
            // finally block, because other tests share this static field.
            FieldInfo iep = typeof(SocketClient).GetField("iep", BindingFlags.NonPublic | BindingFlags.Static);
            object server = iep.GetValue(null);
            iep.SetValue(null, listener.LocalEndpoint);
            try
            {
                string down = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Assert.False(FileTransfer.DownFile(down, "a.txt"));
                // A short download returns false and leaves no partial file behind.
                Assert.False(File.Exists(down));
                Assert.Null(SocketClient.ReadFile("a.txt"));
            }
            finally
            {
                iep.SetValue(null, server);
            }
        }
    }
}
