using System.IO;
using System.Xml;
using Lorririx.API.Common;
using Xunit;

namespace Tests
{
    public class HelpersTests
    {
        [Fact]
        public void JudgeAnswersOfEveryFormMeetInOneForm()
        {
            foreach (var t in new[] { "对", "√", "T", "1", "正确", "Ｔ" })
                Assert.Equal(Func.ConvertJudgeResult("对"), Func.ConvertJudgeResult(t));
            foreach (var f in new[] { "错", "×", "F", "0", "错误" })
                Assert.Equal(Func.ConvertJudgeResult("错"), Func.ConvertJudgeResult(f));
            Assert.NotEqual(Func.ConvertJudgeResult("T"), Func.ConvertJudgeResult("F"));
        }

        [Fact]
        public void FillInAndShortAnswerSimilarityIgnoresExtraSpaces()
        {
            Assert.Equal(1.0, Func.Sim(Func.MergeSpace("  中国   北京 "), "中国 北京"));
            Assert.Equal(0.75, Func.Sim("ABCD", "ABCE"), 3);
            Assert.Equal(0.0, Func.Sim("ABC", ""));
        }

        [Fact]
        public void FullAndHalfWidthConvertBothWays()
        {
            Assert.Equal("A1, b", Func.ToDBC("Ａ１，　ｂ"));
            Assert.Equal("Ａ１，　ｂ", Func.ToSBC("A1, b"));
        }

        [Fact]
        public void ConvertToNumbersGiveZeroForEmptyOrBadTextAndAcceptDecimals()
        {
            Assert.Equal(0, Func.ConvertToInt32(""));
            Assert.Equal(0, Func.ConvertToInt32(null));
            Assert.Equal(2, Func.ConvertToInt32("2.5"));
            Assert.Equal(2.5, Func.ConvertToDouble("2.5"));
            Assert.Equal(2.5m, Func.ConvertToDecimal(" 2.5 "));
            Assert.Equal(0, Func.ConvertToDouble("abc"));
        }

        [Fact]
        public void ExamOptionFlagsAreReadByPosition()
        {
            const string option = "1|0|1|0|0|0|1|1";
            Assert.Equal("1", Func.getPositionChar(option, '|', 0));
            Assert.Equal("0", Func.getPositionChar(option, '|', 1));
            Assert.Equal("1", Func.getPositionChar(option, '|', 7));
            Assert.Equal("", Func.getPositionChar(option, '|', 9));
        }

        [Fact]
        public void AddFormatQuotesAnInList()
        {
            Assert.Equal("'a','b'", Func.AddFormat("a,b"));
            Assert.Equal("'x','o''k'", Func.AddFormat(new[] { "x", "o'k" }));
        }

        [Fact]
        public void CryptoFileWritesWhatItReadsBackAndHidesIt()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Paper ExamId='E1'><Subject QuesId='1' Answer='对'/></Paper>");
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".epp");
            CryptoFile.Write(ref doc, file);
            Assert.DoesNotContain("Paper", File.ReadAllText(file));
            Assert.Equal(doc.OuterXml, CryptoFile.Read(file).OuterXml);
            File.Delete(file);
        }

        [Fact]
        public void NoLicenceFileMeansNotRegistered()
        {
            RegInfo reg = SoftDog.CheckLicence(Path.Combine(Path.GetTempPath(), "none", "Licence.lic"));
            Assert.False(reg.IsReg);
            Assert.False(SysEnv.IsReg);
            Assert.Equal(0, SysEnv.Capacity);
        }
    }
}
