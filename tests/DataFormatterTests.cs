using System.Data;
using Lorririx.API.Common;
using Xunit;

namespace Tests
{
    public class DataFormatterTests
    {
        [Fact]
        public void QueryReplyRoundTripKeepsTablesRowsAndValues()
        {
            var ds = new DataSet();
            var t = ds.Tables.Add("Stdnt_BaseInfo");
            t.Columns.Add("Name", typeof(string));
            t.Columns.Add("Photo", typeof(byte[]));
            t.Rows.Add("张三", new byte[] { 1, 2, 255 });
            ds.Tables.Add("Empty").Columns.Add("Id", typeof(int));

            var back = DataFormatter.DataSetFromByte(DataFormatter.DataSetToByte(ds));

            Assert.Equal(new[] { "Stdnt_BaseInfo", "Empty" }, new[] { back.Tables[0].TableName, back.Tables[1].TableName });
            Assert.Equal("张三", back.Tables[0].Rows[0]["Name"]);
            Assert.Equal(new byte[] { 1, 2, 255 }, (byte[])back.Tables[0].Rows[0]["Photo"]);
            Assert.Equal(0, back.Tables[1].Rows.Count);
        }
    }
}
