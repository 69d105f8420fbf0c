/*
 * Judges answer papers from end to end. A paper comes from the server via GETPAPER and is filled
 * in by Answer from the Answers pairs. It is then scored by ClientJudger on the client, by the
 * server through CommitPaper or a JUDGEPAPER request, or by ServerJudger called directly. For
 * operation questions, Judge builds a step table and passes it to the Excel, Word or PowerPoint
 * assist, working on files that Ooxml or ClosedXML writes under Dir. Scores are checked on the
 * returned entity and also in the matching Rslt_List row, read back by Scores.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;
using Lorririx.NetExam.ExamClient.BLL;
using Xunit;

namespace Tests
{
    /// <summary>Paper judging (005): objective papers on the client and on the server, operation questions, mended slips.</summary>
    public class JudgingTests
    {
        public JudgingTests() { ServerFixture.Start(); }

        /// <summary>
        /// This static folder is created once and shared by every test of the class in the process.
        /// The random name keeps separate runs apart.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "judge" + Guid.NewGuid().ToString("N"));

        // QuesId and answer: 1 right, 2 right in another order, 3 wrong, 4 one blank of two, 6 partly, 7 five characters of six
        private static readonly string[] Answers = { "1", "B", "2", "CA", "3", "错", "4", "1949|十月二日", "6", "节省纸张", "7", "网络考式系统" };
        /// <summary>
        /// Worked total: 2+4+0+2+4.4+4.2+0 = 16.6, the last field.
        /// </summary>
        private const string Expected = "2,4,0,2,4.4,4.2,0,16.6";   // Single,Multi,Judge,Calking,Apply,Input,Oprate,TotalScore

        private static XmlDocument Load(string xml) { var d = new XmlDocument(); d.LoadXml(xml); return d; }

        /// <summary>
        /// Answers holds pairs, with the QuesId at an even index and the answer after it, so its
        /// length must stay even. A QuesId missing from the paper makes SelectSingleNode return
        /// null, and the call then throws.
        /// </summary>
        private static XmlDocument Answer(XmlDocument paper)
        {
            for (int i = 0; i < Answers.Length; i += 2)
                ((XmlElement)paper.SelectSingleNode("//Subject[@QuesId=" + Answers[i] + "]")).SetAttribute("Answer", Answers[i + 1]);
            return paper;
        }

        /// <summary>
        /// Reads the first matching Rslt_List row and joins the eight score columns in the same
        /// order as Expected, so one string comparison checks them all. The where text is pasted
        /// into the SQL as given.
        /// </summary>
        private static string Scores(string where)
        {
            DataRow row = RequestHandler.ExecuteQuery("select * from Rslt_List where " + where, "r").Tables[0].Rows[0];
            return string.Join(",", "Single,Multi,Judge,Calking,Apply,Input,Oprate,TotalScore".Split(',').Select(c => row[c]));
        }

        [Fact]
        public void PaperJudgedOnTheClientIsScoredByTypeAndItsResultReachesTheServer()
        {
            var paper = Answer(Load(RequestHandler.SendMsg("EXAMINE", "GETPAPER", new[] { "E1", "S001", "0" })));
            var result = new ResultEntity { SchoolId = SysEnv.ProdID, ExaneeName = "张三", ExamName = "期末考试", MaterailPath = Dir, TimeStamp = "2026-02-01-10-00-00" };
            // JudgePaper fills the entity through ref and also writes each question's Result into
            // the paper. TotalScore is rounded to two places so that the text comparison yields
            // 16.6.
            Assert.True(ClientJudger.JudgePaper(paper, ref result));
            Assert.Equal(Expected, string.Join(",", new[] { result.SingleScore, result.MultiScore, result.JudgeScore, result.FillScore,
                result.ReplyScore, result.InputScore, result.OprateScore, Math.Round(result.TotalScore, 2) }));
            Assert.Equal("0", paper.SelectSingleNode("//Subject[@QuesId=3]/@Result").Value);
            // The client-side judgement also produces a Rslt_List row whose JudgeDate is the
            // entity's TimeStamp and whose Name is the entity's examinee name.
            Assert.Equal(Expected, Scores("StudentId='S001' and JudgeDate='2026-02-01-10-00-00' and Name='张三'"));
        }

        [Fact]
        public void StubCommittedIsJudgedByTheServerWhichClosesTheExam()
        {
            // the stub as FmExamPaper.genPaperStub builds it: the root and every Subject without their children
            var paper = Load(RequestHandler.SendMsg("EXAMINE", "GETPAPER", new[] { "E1", "S002", "0" }));
            var stub = new XmlDocument();
            // CloneNode(false) copies the element with its attributes but none of its children,
            // and ImportNode moves that copy into the stub document.
            XmlNode root = stub.AppendChild(stub.ImportNode(paper.DocumentElement.CloneNode(false), false));
            XmlNode subjects = root.AppendChild(stub.CreateElement("Subjects"));
            foreach (XmlNode s in paper.SelectNodes("//Subject"))
                subjects.AppendChild(stub.ImportNode(s.CloneNode(false), false));
            root.AppendChild(stub.CreateElement("Attachs"));
            // This relative path follows the ExamPage, exam, examinee folder layout that the other
            // tests read on the server side.
            string file = @"ExamPage\E1\S002\Stub_S002.epp";
            Assert.True(ExamLogic.SavePaper(file, Answer(stub)));
            // CommitPaper returns the server's total as text, which here is the same 16.6 that the
            // client computed.
            Assert.Equal("16.6", ExamLogic.CommitPaper("E1", "S002", file));
            Assert.Equal(Expected, Scores("StudentId='S002' and ExamId='E1' and Name='李四'"));
            // After the commit, OnlineState 9 is expected for S002 in exam E1.
            Assert.Equal("9", RequestHandler.ExecuteScalar("select OnlineState from Stdnt_ExamInfo where ExamId='E1' and StudentId='S002'"));
        }

        [Fact]
        public void WindowsQuestionIsJudgedOnTheExamineeFolderByTheStoreSteps()
        {
            // store 1, question 5: step O1 wants folder DATA under the material folder win5
            var paper = Load("<Rslt_List ExamId='E2' ExamneeId='S003' StoreId='1'><Subjects><Subject QuesId='5' QuesType='5' " +
                "KnowRange='1' Image='win5' Score='10' Key='' Answer='' Result='3' Param=''/></Subjects></Rslt_List>");
            // Runs twice. With want 0 the DATA folder is missing; with want 10 it is created first
            // under Dir, then folder 5 (the question's id and type), then win5 from the Image
            // attribute.
            foreach (int want in new[] { 0, 10 })
            {
                if (want > 0) Directory.CreateDirectory(Path.Combine(Dir, "5", "win5", "DATA"));
                // The TimeStamp ends with the want value so that each pass records a different
                // stamp.
                var result = new ResultEntity { MaterailPath = Dir, TimeStamp = "2026-02-02-10-00-0" + want };
                Assert.True(ClientJudger.JudgePaper(paper, ref result));
                Assert.Equal(want, result.OprateScore);
                // The verdict for each step is written into the Answer attribute, and each verdict
                // ends with a bar.
                Assert.Equal(want > 0 ? "正确|" : "错误:在文件夹下面不存在DATA文件夹|", paper.SelectSingleNode("//Subject/@Answer").Value);
            }
        }

        /// <summary>Judges steps "code;Param1;Param2..." (HasScore 1 each) as the dispatchers call an Assist, on a question of Score 10.</summary>
        private static XmlNode Judge(Action<XmlNode, string[,], string[], int[]> operation, params string[] steps)
        {
            XmlNode node = Load("<Subject QuesId='9' QuesType='5' Score='10' Result='7' Answer=''/>").DocumentElement;
            // Every step gets eight parameters, and missing ones become empty strings. For
            // example, "E24;A1;A1;红" gives code E24, Param1 A1, Param2 A1, Param3 红, and Param4 to
            // Param8 empty.
            var param = new string[steps.Length, 8];
            var codes = new string[steps.Length];
            for (int i = 0; i < steps.Length; i++)
            {
                string[] f = steps[i].Split(';');
                codes[i] = f[0];
                for (int j = 0; j < 8; j++) param[i, j] = j + 1 < f.Length ? f[j + 1] : "";
            }
            // HasScore is 1 for every step, so the question's Score of 10 is shared evenly among
            // the steps.
            operation(node, param, codes, Enumerable.Repeat(1, steps.Length).ToArray());
            return node;
        }

        private static string Verdict(XmlNode node) { return node.Attributes["Result"].Value + " " + node.Attributes["Answer"].Value; }

        /// <summary>
        /// Writes a Word file when the name ends in .docx and a presentation otherwise. The xml
        /// argument is the raw markup of the document body or of the single slide.
        /// </summary>
        private static string Ooxml(string name, string xml)
        {
            Directory.CreateDirectory(Dir);
            string file = Path.Combine(Dir, name);
            if (name.EndsWith(".docx"))
                using (var doc = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                    doc.AddMainDocumentPart().Document = new DocumentFormat.OpenXml.Wordprocessing.Document(xml);
            else
                using (var doc = PresentationDocument.Create(file, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
                {
                    var part = doc.AddPresentationPart();
                    // The slide part is added with relationship id rId1, which the presentation's
                    // sldId points to. PresentationML requires slide ids of at least 256.
                    part.AddNewPart<SlidePart>("rId1").Slide = new DocumentFormat.OpenXml.Presentation.Slide(xml);
                    part.Presentation = new DocumentFormat.OpenXml.Presentation.Presentation("<p:presentation " + Ns +
                        "><p:sldIdLst><p:sldId id='256' r:id='rId1'/></p:sldIdLst></p:presentation>");
                }
            return file;
        }

        /// <summary>
        /// Declares the p, a and r prefixes used by both the slide markup and the presentation
        /// markup.
        /// </summary>
        private const string Ns = "xmlns:p='http://schemas.openxmlformats.org/presentationml/2006/main' " +
            "xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'";

        [Fact]
        public void ExcelAndWordQuestionsScoreOnlyTheirRightSteps()
        {
            string xlsx = Path.Combine(Dir, "e.xlsx");
            Directory.CreateDirectory(Dir);
            using (var wb = new XLWorkbook())
            {
                IXLWorksheet ws = wb.AddWorksheet("Sheet1");
                ws.Cell("A1").SetValue("网络考试").Style.Font.FontColor = XLColor.Red;
                ws.Cell("B2").AddToNamed("TOTAL");
                wb.SaveAs(xlsx);
            }
            // the name TOTAL stands on B2, not A1; a step without its cell is judged wrong
            Assert.Equal("2.5 正确|错误:A1的值不是网络|错误:A1的名字不是total|错误:的值不是网络|", Verdict(Judge((n, p, c, s) =>
                new ExcelAssist().OperationExcel(n, p, c, s, xlsx), "E24;A1;A1;红", "E9;A1;网络", "E12;A1;total", "E9;;网络")));
            // a sheet never sorted: the error reaches the dispatcher, which scores the question 0 and says why
            var steps = new DataTable();
            // OprateStepJudge takes its steps as a DataTable with these column names. The row's
            // QuesId 9 matches the node's QuesId.
            foreach (string col in "QuesId,OprateCode,HasScore,Param1,Param2,Param3,Param4,Param5,Param6,Param7,Param8".Split(','))
                steps.Columns.Add(col);
            steps.Rows.Add("9", "E13", "1", "A1", "升序", "", "", "", "", "", "");
            XmlNode sort = Load("<Subject QuesId='9' QuesType='5' Score='10' Result='7' Answer=''/>").DocumentElement;
            JudgerEngine.OprateStepJudge(sort, "3", xlsx, steps);
            // The Excel error message is carried into Answer after the 错误: prefix.
            Assert.Equal("0 错误:Application-defined or object-defined error.", Verdict(sort));

            string docx = Ooxml("w.docx", "<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body><w:p><w:r>" +
                "<w:rPr><w:rFonts w:ascii='黑体' w:eastAsia='黑体' w:hAnsi='黑体'/></w:rPr><w:t>网络考试</w:t></w:r></w:p></w:body></w:document>");
            // Two steps give 5 each, and Word's score is expected as 5.00. The 黑体 font step is
            // right, while the bold step is wrong because the run has no bold property.
            Assert.Equal("5.00 正确|错误：考试没有设置或取消粗体|",
                Verdict(Judge((n, p, c, s) => new WordAssist().OperationWord(n, p, c, s, docx), "W1;考试;黑体", "W4;考试;1")));
        }

        [Fact]
        public void PowerPointQuestionScoresOnlyItsRightSteps()
        {
            string pptx = Ooxml("p.pptx", "<p:sld " + Ns + "><p:cSld><p:spTree><p:sp><p:nvSpPr><p:cNvPr id='2' name='t'/><p:cNvSpPr txBox='1'/><p:nvPr/>" +
                "</p:nvSpPr><p:spPr/><p:txBody><a:bodyPr/><a:p><a:r><a:rPr><a:solidFill><a:srgbClr val='FF0000'/></a:solidFill></a:rPr>" +
                "<a:t>网络考试</a:t></a:r></a:p></p:txBody></p:sp></p:spTree></p:cSld><p:transition><p:pull dir='r'/></p:transition></p:sld>");
            // Four steps give 2.5 each, and three are right, for 7.50. P10 fails because the file
            // holds only one slide.
            Assert.Equal("7.50 正确|正确|没有插入新的幻灯片|正确|", Verdict(Judge((n, p, c, s) => new PowerPointAssist().OperationPPT(n, p, c, s, pptx),
                "P1;网络考试;水平", "P6;红(255,0,0)", "P10", "P8;向右抽出")));
        }

        [Fact]
        public void ServerJudgingLogsWrongAnswersAndReportsWhatFails()
        {
            Directory.CreateDirectory(Dir);
            // Writes a two-question paper, with question 1 right and question 3 wrong, for the
            // given examinee id and returns its path. The id sits in double quotes so that an
            // apostrophe in it still yields valid XML.
            Func<string, string, string> paper = delegate (string id, string name)
            {
                File.WriteAllText(Path.Combine(Dir, name), "<Rslt_List ExamId='E9' ExamneeId=\"" + id + "\" StoreId='1'><Subjects>" +
                    "<Subject QuesId='1' QuesType='1' Score='2' Key='B' Answer='B' Result='0' Param=''/>" +
                    "<Subject QuesId='3' QuesType='3' Score='2' Key='对' Answer='错' Result='0' Param=''/></Subjects></Rslt_List>");
                return Path.Combine(Dir, name);
            };
            // judged on the paper alone and on the stub alone, only the wrong question 3 is logged
            ServerJudger.JudgeByPaperOnly(paper("J1", "Paper_J1(2026-03-04-10-00-00).epp"));
            ServerJudger.JudgeByStubOnly(paper("J1", "Stub_J1.epp"));
            // Two rows for question 3 show that judging by paper and judging by stub each logged
            // it once, and that question 1 was not logged.
            Assert.Equal("3,3", new QuesStoreHandler("1").ExecuteQuery("select group_concat(QuesId) as q from Rslt_Questions where StudentId='J1' and ErrTimes=1", "q").Tables[0].Rows[0][0].ToString());
            // an examinee id with an apostrophe is saved; a grade that cannot be saved, or a stub without an attribute, fails
            ServerJudger.JudgeByPaper(paper("O'Neil", "Paper_O'Neil(2026-03-04-10-00-00).epp"));
            // Total 2 means only question 1 scored. The apostrophe in the id is doubled in the SQL
            // literal.
            Assert.Equal("2", RequestHandler.ExecuteScalar("select TotalScore from Rslt_List where StudentId='O''Neil'"));
            // A 23-character examinee id is expected to make saving the grade throw.
            Assert.ThrowsAny<Exception>(() => ServerJudger.JudgeByPaper(paper("J1234567890123456789012", "Paper_J2(2026-03-04-10-00-00).epp")));
            // Arguments are evaluated left to right, so paper() writes Stub_J3.epp before
            // ReadAllText reads it back. Its Result attributes are then stripped and the file is
            // rewritten.
            File.WriteAllText(paper("J3", "Stub_J3.epp"), File.ReadAllText(Path.Combine(Dir, "Stub_J3.epp")).Replace(" Result='0'", ""));
            Assert.ThrowsAny<Exception>(() => ServerJudger.JudgeByStub(Path.Combine(Dir, "Stub_J3.epp")));
        }

        [Fact]
        public void RejudgedTrueFalseLosesItsStaleResultAndLongFillInAnswerIsJudged()
        {
            // a wrong true/false answer of a paper judged before (Result 2) scores 0 when judged again
            string paper = "<Rslt_List ExamId='E1' ExamneeId='S001' StoreId='1'><Subjects>" +
                "<Subject QuesId='1' QuesType='1' Score='2' Key='B' Answer='B' Result='0' Param='' KnowRange='0' Image=''/>" +
                "<Subject QuesId='3' QuesType='3' Score='2' Key='对' Answer='错' Result='2' Param='' KnowRange='0' Image=''/></Subjects><Attachs/></Rslt_List>";
            // BatchJudgeByPaper reads ExamPage next to the judger's assembly (the server's folder)
            string dir = Path.Combine(Path.GetDirectoryName(typeof(ServerJudger).Assembly.Location), "ExamPage", "E1", "S001");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Paper_S001(2026-03-01-10-00-00).epp"), paper);
            // StoreId carries the exam id E1, and each parameter is the examinee id, a bar, then
            // the JudgeDate stamp of the paper file to judge.
            var ri = new RequestInfo("EXAMINE", "JUDGEPAPER") { StoreId = "E1", Params = new[] { "S001|2026-03-01-10-00-00" } };
            Assert.Equal("OK", Encoding.Default.GetString(RequestHandler.SendMsg(ri)));
            // "2,0" means the wrong true/false answer scored 0 in spite of its stale Result 2.
            Assert.Equal("2,0", RequestHandler.ExecuteScalar("select concat(TotalScore,',',Judge) from Rslt_List where JudgeDate='2026-03-01-10-00-00'"));
            // The server rewrote the paper file with the new Result, which CryptoFile.ReadPaper
            // reads back.
            Assert.Equal("0", CryptoFile.ReadPaper(Path.Combine(dir, "Paper_S001(2026-03-01-10-00-00).epp")).SelectSingleNode("//Subject[@QuesId=3]/@Result").Value);
            string local = Path.Combine(Dir, "Paper_S001(2026-03-01-11-00-00).epp");
            Directory.CreateDirectory(Dir);
            File.WriteAllText(local, paper);
            // The same paper judged locally by JudgeByPaper also returns 2.
            Assert.Equal(2, ServerJudger.JudgeByPaper(local));

            // an ordered fill-in answer with more parts than the key
            Assert.Equal(4, JudgerEngine.JudgeBlank("1949|十月一日", "1949|十月一日|多余", "4", "1"));

            // the answer is read half-width like the key: a verbatim answer with full-width punctuation scores full marks
            var fw = Load("<Rslt_List ExamId='E9' ExamneeId='S003' StoreId='1'><Subjects><Subject QuesId='6' QuesType='6' Score='10' " +
                "Key='节省纸张，自动评分' Answer='节省纸张，自动评分' Result='0' Param='' KnowRange='0' Image=''/></Subjects></Rslt_List>");
            var r = new ResultEntity { MaterailPath = Dir, TimeStamp = "2026-03-02-10-00-00" };
            ClientJudger.JudgePaper(fw, ref r);
            Assert.Equal(10, r.ReplyScore);
        }
    }
}
