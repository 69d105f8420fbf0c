using Lorririx.API.Common;
using Xunit;

namespace Tests
{
    /// <summary>The server-side database layer (schema, DbMapper, QuestionStoreDac) on MariaDB.</summary>
    public class DatabaseTests
    {
        public DatabaseTests() { ServerFixture.Start(); }

        [Fact]
        public void CreateDataBaseMakesEveryTableWithItsSeedRows()
        {
            ServerFixture.Run(ServerFixture.Root, "drop database if exists netexam_empty;\ncreate database netexam_empty;\n");
            string main = SysEnv.ConnString;
            try
            {
                SysEnv.ConnString = ServerFixture.Root + ";Database=netexam_empty";
                Lorririx.API.Common.MySqlHelper.CreateDataBase();
                Assert.Equal(37L, System.Convert.ToInt64(DbMapper.ExecuteScalar("select count(*) from information_schema.tables where table_schema='netexam_empty'")));
                Assert.Equal("0", DbMapper.ExecuteScalar("select ParaValue from Sys_Param where ParaName='ClosePwdFlag'"));
                Assert.Equal("已完成", DbMapper.ExecuteScalar("select Name from Code_OnlineState where ID='9'"));
            }
            finally
            {
                SysEnv.ConnString = main;
            }
        }

        [Fact]
        public void DbMapperBindsParametersByNameAndReadsBack()
        {
            var photo = new byte[] { 1, 0, 255 };
            Assert.Equal(1, DbMapper.ExecCommand("insert into Stdnt_BaseInfo(StudentId,Name,Photo) values(@Id,@Name,@Photo)",
                new[] { new SerialParameter("@Photo", photo), new SerialParameter("@Name", "赵六"), new SerialParameter("@Id", "D001") }));
            var row = DbMapper.ExecuteQuery("select Name,Photo from Stdnt_BaseInfo where StudentId='D001'", "Stdnt_BaseInfo").Tables["Stdnt_BaseInfo"].Rows[0];
            Assert.Equal("赵六", row["Name"]);
            Assert.Equal(photo, (byte[])row["Photo"]);
            Assert.Null(DbMapper.ExecuteScalar("select Name from Stdnt_BaseInfo where StudentId='none'"));
            DbMapper.ExecCommand("delete from Stdnt_BaseInfo where StudentId=@Id", new[] { new SerialParameter("@Id", "D001") });
        }

        [Fact]
        public void QuestionStoreDacWorksOnItsOwnStoreOnly()
        {
            Assert.Equal(7, new QuestionStoreDac("1").ExecuteQuery("select * from Store_Questions", "q").Tables[0].Rows.Count);
            var two = new QuestionStoreDac("2");
            Assert.Equal(1, two.ExecCommand(new[] { "insert into Rslt_Questions(StudentId,QuesId,ErrTimes) values('S001',1,1)" }));
            Assert.Equal(1, two.ExecuteQuery(new[] { "select * from Rslt_Questions" }, new[] { "r" }).Tables["r"].Rows.Count);
            Assert.Equal(0, new QuestionStoreDac("1").ExecuteQuery("select * from Rslt_Questions where StudentId='S001' and ErrTimes=1 and Answer is null", "r").Tables[0].Rows.Count);
            two.ExecCommand(new[] { "delete from Rslt_Questions" });
        }
    }
}
