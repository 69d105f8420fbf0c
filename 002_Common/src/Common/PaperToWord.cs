/*
 * Turns exam data into a formatted document in two ways. OutPaperToWord and OutPaperToWordByXml
 * each build a FontEntityCollection of text runs: a title, a header line, then one heading per
 * question type and one entry per question. They then drive a WordHelper to open, insert every run
 * in order, save to the given path and quit. The helpers GetPaperText and GetPaperTextByXml only
 * append to the collection they are handed, so the caller's two header entries stay first.
 * ExportPaperToWordByXml uses neither FontEntity nor WordHelper; it builds the same kind of paper
 * in a RichTextBox, adds keys, analysis and per-step answers, and saves the box's content to the
 * file.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Windows.Forms;


namespace Lorririx.API.Common
{
    /// <summary>
    /// Holds no fields, and every method shown is static.
    /// </summary>
    public class PaperToWord
    {

        public PaperToWord()
        {
        }

        /// <summary>
        /// Builds a blank paper from a DataSet holding the tables "mode" and "question"; file is
        /// both the save path and the source of the title.
        /// </summary>
        public static void OutPaperToWord(string file, DataSet ds)
        {
            FontEntityCollection ts = new FontEntityCollection();
            FontEntity fe = new FontEntity();
            // The title is the file name without folder or extension: for D:\exams\Math.doc the
            // last '\' is at 8 and the last '.' at 13, so Substring(9, 4) gives "Math". Without a
            // backslash the start is 0 and everything before the dot is kept; the path needs a '.'
            // after its last '\', otherwise the computed length is negative and Substring throws.
            fe.strTextContent = file.Substring(file.LastIndexOf('\\') + 1, file.LastIndexOf('.') - file.LastIndexOf('\\') - 1) + "\n\n";
            fe.fontName = "黑体";
            fe.fontSize = 24;
            fe.fontColor = "黑";
            fe.alignment = "Center";
            ts.Add(fe);
            FontEntity fe2 = new FontEntity();
            fe2.strTextContent = "姓名：_________________________     评分：___________________________" + "\n";
            fe2.fontName = "宋体";
            fe2.fontSize = 16;
            fe2.fontColor = "黑";
            fe2.alignment = "Right";
            ts.Add(fe2);
            // GetPaperText appends the section headings and questions to ts itself, so its return
            // value can be ignored and the title and name/score line stay at the front.
            GetPaperText(ds, ts);
            WordHelper w = new WordHelper();
            // QuitApp sits in finally so it runs even when Open, an insert or SaveAs throws.
            try
            {
                w.Open();
                // This loop passes only strTextContent to InsertText; OutPaperToWordByXml passes
                // the whole FontEntity instead.
                for (int i = 0; i < ts.Count; i++)
                {
                    // An entry whose trimmed text starts with "[" is treated as a bracketed image
                    // path; the Length check keeps Substring(0, 1) from throwing on blank entries.
                    if (ts[i].strTextContent.Trim().Length > 0 && ts[i].strTextContent.Trim().Substring(0, 1) == "[")
                    {
                        string smpFile = ts[i].strTextContent.Trim();
                        // Drops the first and last characters of the trimmed text, so
                        // "[C:\pics\q1.png]" becomes C:\pics\q1.png; the closing character is
                        // removed whatever it is.
                        smpFile = smpFile.Substring(1, smpFile.Length - 2);
                        // A missing image file produces the placeholder text "[未找到图片]" and a
                        // newline instead of stopping the export.
                        if (System.IO.File.Exists(smpFile))
                        {
                            w.InsertImage(smpFile);
                            w.InsertText("\n");
                        }
                        else
                            w.InsertText("[未找到图片]\n");
                    }
                    else
                        w.InsertText(ts[i].strTextContent);
                }
                w.SaveAs(file);
            }
            finally
            {
                w.QuitApp();
            }

        }
        /// <summary>
        /// 把第题对象的试题文本抽取出来
        /// from table "mode" combine with "Question"
        /// </summary>
        /// <param name="dsQuestion">题型与试题数据</param>
        /// <param name="textList">文本列表</param>
        /// <returns>FontEntityCollection</returns>

        private static FontEntityCollection GetPaperText(DataSet dsQuestion, FontEntityCollection textList)
        {
            FontEntity fe = null;

            StringBuilder s = new StringBuilder();

            // One heading per row of "mode", in that table's row order; each type's questions
            // follow their heading because they are selected by the row's QuesType.
            foreach (DataRow drParam in dsQuestion.Tables["mode"].Rows)
            {
                string SubjectType = drParam["QuesType"].ToString().Trim();
                fe = new FontEntity();
                // The heading is the type name from Func.GetQuestionTypeName plus the row's own
                // Amount and Score, e.g. Amount "10" and Score "20" give "（共 10 题  20 分）"; the
                // numbers are printed as stored, not counted from the question rows.
                fe.strTextContent = "\n\n" + Func.GetQuestionTypeName(SubjectType) + " （共 " + drParam["Amount"].ToString().Trim() + " 题  " + drParam["Score"].ToString().Trim() + " 分）";
                fe.fontName = "黑体";
                fe.fontSize = 14;
                fe.fontColor = "黑";
                fe.alignment = "left";
                textList.Add(fe);

                // Picks this type's question rows with a DataTable filter expression built from
                // the trimmed QuesType value in quotes.
                DataRow[] drA = dsQuestion.Tables["question"].Select("QuesType= '" + SubjectType + "'");
                foreach (DataRow drQ in drA)
                {
                    fe = new FontEntity();
                    // Each question becomes one entry: order number, stem and score in
                    // parentheses, e.g. "\n\n3、 stem(2)\n"; only strTextContent is set on these
                    // entries.
                    s.Append("\n\n" + drQ["OrderId"].ToString().Trim() + "、 ");
                    s.Append(drQ["Descript"].ToString().Trim() + "(" + drQ["Score"].ToString().Trim() + ")" + "\n");

                    // Types "1" and "2" get lettered options and "3" gets a right/wrong marker;
                    // any other type prints only the stem.
                    switch (drParam["QuesType"].ToString().Trim())
                    {
                        case "1":
                        case "2":
                            s.Append("\n     A " + drQ["Option1"].ToString());
                            s.Append("\n     B " + drQ["Option2"].ToString());
                            // A and B are always printed, even when empty; C to F appear only when
                            // their trimmed text is non-empty, but are printed untrimmed.
                            if (drQ["Option3"].ToString().Trim() != String.Empty) s.Append("\n     C " + drQ["Option3"].ToString());
                            if (drQ["Option4"].ToString().Trim() != String.Empty) s.Append("\n     D " + drQ["Option4"].ToString());
                            if (drQ["Option5"].ToString().Trim() != String.Empty) s.Append("\n     E " + drQ["Option5"].ToString());
                            if (drQ["Option6"].ToString().Trim() != String.Empty) s.Append("\n     F " + drQ["Option6"].ToString());
                            break;
                        case "3":
                            s.Append("    (对 / 错)" + "\n");
                            break;
                    }

                    fe.strTextContent = s.ToString();
                    textList.Add(fe);
                    // Clearing the shared builder here keeps one question's text out of the next
                    // entry.
                    s.Remove(0, s.Length);
                }
            }
            return textList;
        }

        /// <summary>
        /// Writes a graded paper for one candidate: the exam name is the title, and the header line
        /// shows name, date and total score exactly as the strings are passed.
        /// </summary>
        public static void OutPaperToWordByXml(XmlDocument xDoc, string file, string strExamName, string strStudentName, string score, string strDate)
        {
            FontEntityCollection ts = new FontEntityCollection();
            FontEntity fe = new FontEntity();
            fe.strTextContent = strExamName;
            fe.fontName = "楷体";
            fe.fontSize = 20;
            fe.fontColor = "黑";
            fe.alignment = "Center";
            ts.Add(fe);
            FontEntity fe2 = new FontEntity();
            fe2.strTextContent = "\n\n 姓名：" + strStudentName + "  日期：" + strDate + "   总分：" + score + "\n";
            fe2.fontName = "宋体";
            fe2.fontSize = 12;
            fe2.fontColor = "黑";
            fe2.alignment = "Right";
            ts.Add(fe2);

            // Appends the type sections and per-question results to ts after the two header
            // entries.
            GetPaperTextByXml(xDoc, ts);
            WordHelper w = new WordHelper();
            try
            {
                w.Open();
                for (int i = 0; i < ts.Count; i++)
                {
                    // Whole entries are passed here, so InsertText receives each run's font fields
                    // along with its text.
                    w.InsertText(ts[i]);
                }
                w.SaveAs(file);
            }
            finally
            {
                w.QuitApp();
            }

        }
        /// <summary>
        /// Builds the runs for a graded paper from Subject elements, handling question types 1 to 6
        /// in ascending order whatever their order in the document, and skipping types with no
        /// Subject.
        /// </summary>
        private static FontEntityCollection GetPaperTextByXml(XmlDocument xmlPaper, FontEntityCollection textList)
        {
            FontEntity fe = null;

            StringBuilder s = new StringBuilder();
            int nIndex = 0;
            for (int intType = 1; intType < 7; intType++)
            {
                // The XPath compares @QuesType numerically with the loop value, and "//" searches
                // the whole document, so a matching Subject at any depth joins this section.
                XmlNodeList nodeSubjects = xmlPaper.SelectNodes("//Subject[@QuesType=" + intType.ToString() + "]");
                if (nodeSubjects.Count > 0)
                {
                    double totalScore = 0;
                    double temp;
                    foreach (XmlNode subject in nodeSubjects)
                    {
                        temp = 0;
                        // The section total sums each Subject's Result, and a value that fails to
                        // parse counts as 0, e.g. "2", "1.5" and "abc" give 3.5. Every Subject
                        // needs a Result attribute, since a missing one makes Attributes["Result"]
                        // null.
                        double.TryParse(subject.Attributes["Result"].Value, out temp);
                        totalScore = totalScore + temp;
                    }

                    fe = new FontEntity();
                    // nIndex rises only for non-empty types, so sections are numbered without
                    // gaps: if only types 2 and 4 occur, numberToUpper gets 1 and then 2. This
                    // heading sets no fontSize, unlike the header runs.
                    fe.strTextContent = "\n" + Func.numberToUpper(++nIndex) + "、" + Func.GetQuestionTypeName(intType.ToString()) + " （共 " + nodeSubjects.Count.ToString().Trim() + " 题  " + totalScore.ToString().Trim() + " 分）";
                    fe.fontName = "黑体";
                    fe.fontColor = "黑";
                    fe.alignment = "left";
                    textList.Add(fe);

                    foreach (XmlNode subject in nodeSubjects)
                    {
                        fe = new FontEntity();
                        s.Append("\n" + subject.Attributes["OrderNo"].Value.Trim() + "、 ");
                        // The score is shown with ".00" removed, so "5.00" prints as "5" while
                        // "2.50" stays as it is; OrderNo and Descript must be present.
                        s.Append(subject.SelectSingleNode("Descript").InnerText + "(" + subject.Attributes["Result"].Value.Trim().Replace(".00", "") + ")");
                        XmlNode subitem;
                        switch (intType.ToString())
                        {
                            case "1":
                                subitem = subject.SelectSingleNode("Items");
                                for (int j = 0; j < subitem.ChildNodes.Count; j++)
                                {
                                    // Each child of Items is lettered by position starting at 'A'
                                    // (65), so the third child gets "C"; types 1 and 2 need an
                                    // Items child.
                                    s.Append("\n   " + (char)(65 + j) + "、" + subitem.ChildNodes[j].InnerText);
                                }
                                s.Append("\n 正确答案：" + subject.Attributes["Key"].Value);
                                s.Append("\n  考生答案：" + subject.Attributes["Answer"].Value);
                                break;
                            case "2":
                                subitem = subject.SelectSingleNode("Items");
                                for (int j = 0; j < subitem.ChildNodes.Count; j++)
                                {
                                    s.Append("\n   " + (char)(65 + j) + "、" + subitem.ChildNodes[j].InnerText);

                                }
                                s.Append("\n 正确答案：" + subject.Attributes["Key"].Value);
                                s.Append("\n  考生答案：" + subject.Attributes["Answer"].Value);
                                break;
                            // True/false questions pass Key and Answer through
                            // Func.ConvertJudgeResult instead of printing them raw.
                            case "3":
                                subitem = subject.SelectSingleNode("Items");
                                s.Append("\n 正确答案：" + Func.ConvertJudgeResult(subject.Attributes["Key"].Value));
                                s.Append("\n  考生答案：" + Func.ConvertJudgeResult(subject.Attributes["Answer"].Value));
                                break;
                            // Types 4 and 6 print Key and Answer raw; type 5 has no case and shows
                            // only its number, stem and score.
                            case "4":
                                s.Append("\n 正确答案：" + subject.Attributes["Key"].Value);
                                s.Append("\n  考生答案：" + subject.Attributes["Answer"].Value);
                                break;
                            case "6":

                                s.Append("\n 正确答案：" + subject.Attributes["Key"].Value);
                                s.Append("\n  考生答案：" + subject.Attributes["Answer"].Value);
                                break;
                        }
                        fe.strTextContent = s.ToString();
                        textList.Add(fe);
                        // The builder is emptied after each Subject so every entry holds exactly
                        // one question.
                        s.Remove(0, s.Length);
                    }
                }
            }

            return textList;
        }

        /// <summary>
        /// Builds the graded paper in a RichTextBox used as an in-memory formatter, with keys and,
        /// where points were lost, the candidate's answer and analysis.
        /// </summary>
        public static void ExportPaperToWordByXml(XmlDocument xmlPaper, string file, string strExamName, string strStudentName, string score, string strDate)
        {
            Lorririx.API.Common.HtmlToText conv = new Lorririx.API.Common.HtmlToText();
            RichTextBox rt = new RichTextBox();
            // Font and alignment are set before each AppendText so the next appended text uses
            // them; keep this set-then-append order when adding lines.
            rt.SelectionFont = new System.Drawing.Font("楷体", 20);
            rt.SelectionAlignment = HorizontalAlignment.Center;
            rt.AppendText(strExamName + "\n");
            rt.SelectionFont = new System.Drawing.Font("宋体", 12);
            rt.SelectionAlignment = HorizontalAlignment.Right;
            rt.AppendText("姓名：" + strStudentName + "  日期:" + strDate + "   总分：" + score);
            int nIndex = 0;
            rt.SelectionAlignment = HorizontalAlignment.Left;
            for (int intType = 1; intType < 7; intType++)
            {
                XmlNodeList nodeSubjects = xmlPaper.SelectNodes("//Subject[@QuesType=" + intType.ToString() + "]");
                if (nodeSubjects.Count > 0)
                {
                    // Sections are numbered without gaps as in GetPaperTextByXml, but this heading
                    // gives only the question count, with no score total.
                    nIndex = nIndex + 1;
                    // Bold applies to the heading line alone and is reset to regular 12 pt before
                    // the questions.
                    rt.SelectionFont = new System.Drawing.Font("宋体", 12, System.Drawing.FontStyle.Bold);
                    rt.AppendText("\n\n" + Func.numberToUpper(nIndex) + "、" + Func.GetQuestionTypeName(intType.ToString()) + " （共 " + nodeSubjects.Count.ToString() + " 题 ）");
                    rt.SelectionFont = new System.Drawing.Font("宋体", 12);

                    foreach (XmlNode subject in nodeSubjects)
                    {
                        rt.AppendText("\n\n" + subject.Attributes["OrderNo"].Value.Trim() + "、 ");
                        // The stem is passed through conv.Convert before it is added.
                        rt.AppendText(conv.Convert(subject.SelectSingleNode("Descript").InnerText));
                        // Selecting from the last character and assigning SelectedText replaces
                        // that final character of the appended stem with the score. For example, a
                        // stem ending in a line break with Result "3.00" ends its last line with "
                        // (3分)".
                        rt.SelectionStart = rt.TextLength - 1;
                        rt.SelectionLength = 2;
                        rt.SelectedText = "  (" + subject.Attributes["Result"].Value.Trim().Replace(".00", "") + "分)";
                        // A new builder per question starts with a line break; option lines go
                        // into s and the answer block into sAns, and s is appended first.
                        StringBuilder s = new StringBuilder();
                        string sAns = "";
                        s.Append("\n");

                        switch (intType.ToString())
                        {
                            case "1":
                                XmlNode subitem = subject.SelectSingleNode("Items");
                                for (int j = 0; j < subitem.ChildNodes.Count; j++)
                                {
                                    // Options are appended one after another with only five spaces
                                    // before each, and no line breaks between them.
                                    s.Append("     " + (char)(65 + j) + "、" + subitem.ChildNodes[j].InnerText);
                                }

                                // The answer block depends on lost points. When Score exceeds
                                // Result (e.g. Score "2", Result "0"), the key, the candidate's
                                // answer and the analysis are shown; with full marks only the key
                                // is shown. Types 2, 3 and 4 repeat this rule with different line
                                // breaks.
                                if (Func.ConvertToDecimal(subject.Attributes["Score"].Value) > Func.ConvertToDecimal(subject.Attributes["Result"].Value))
                                {
                                    sAns = "\n\n  正确答案：" + subject.Attributes["Key"].Value + "\n  考生答案：" + subject.Attributes["Answer"].Value;
                                    sAns = sAns + "\n  答案解析：" + subject.Attributes["Analytic"].Value;
                                }
                                else
                                {
                                    sAns = "\n\n  正确答案：" + subject.Attributes["Key"].Value;
                                }


                                break;
                            case "2":
                                subitem = subject.SelectSingleNode("Items");
                                for (int j = 0; j < subitem.ChildNodes.Count; j++)
                                {
                                    s.Append("     " + (char)(65 + j) + "、" + subitem.ChildNodes[j].InnerText);

                                }
                                if (Func.ConvertToDecimal(subject.Attributes["Score"].Value) > Func.ConvertToDecimal(subject.Attributes["Result"].Value))
                                {
                                    sAns = "\n\n  正确答案：" + subject.Attributes["Key"].Value + "\n  考生答案：" + subject.Attributes["Answer"].Value;
                                    sAns = sAns + "\n  答案解析：" + subject.Attributes["Analytic"].Value;
                                }
                                else
                                {
                                    sAns = "\n\n  正确答案：" + subject.Attributes["Key"].Value;
                                }

                                break;
                            case "3":
                                subitem = subject.SelectSingleNode("Items");

                                if (Func.ConvertToDecimal(subject.Attributes["Score"].Value) > Func.ConvertToDecimal(subject.Attributes["Result"].Value))
                                {
                                    // For true/false, the key and the candidate's answer share one
                                    // line and are printed raw.
                                    sAns = "\n  正确答案：" + subject.Attributes["Key"].Value + "  考生答案：" + subject.Attributes["Answer"].Value;
                                    sAns = sAns + "\n  答案解析：" + subject.Attributes["Analytic"].Value;
                                }
                                else
                                {
                                    sAns = "\n  正确答案：" + subject.Attributes["Key"].Value;
                                }

                                break;
                            case "4":
                                if (Func.ConvertToDecimal(subject.Attributes["Score"].Value) > Func.ConvertToDecimal(subject.Attributes["Result"].Value))
                                {
                                    sAns = "\n  正确答案：" + subject.Attributes["Key"].Value + "\n  考生答案：" + subject.Attributes["Answer"].Value;
                                    sAns = sAns + "\n  答案解析：" + subject.Attributes["Analytic"].Value;
                                }
                                else
                                {
                                    sAns = "\n  正确答案：" + subject.Attributes["Key"].Value;
                                }


                                break;
                            // Type 5 pairs each line of the stem with the candidate's answer at
                            // the same position; sAns stays empty, so no key is shown.
                            case "5":
                                string descr = subject.SelectSingleNode("Descript").InnerText.Replace("[br]", "|");
                                string[] sDesc = descr.Trim('|').Split('|');

                                // Both lists are trimmed of outer '|' before splitting, so leading
                                // or trailing breaks add no empty items; inner empty items stay.
                                // E.g. Descript "S1[br]S2[br]S3" with Answer "x\n\ny" gives
                                // answers "x", "" and "y", so S2 is marked "未操作".
                                string[] sAnswer = subject.Attributes["Answer"].Value.Replace("\n", "|").Trim('|').Split('|');

                                for (int j = 0; j < sDesc.Length; j++)
                                {
                                    s.Append("\n" + sDesc[j]);
                                    // Stem lines beyond the number of answers get no bracket at
                                    // all.
                                    if (j < sAnswer.Length) s.Append("   【" + (sAnswer[j] == "" ? "未操作" : sAnswer[j]) + "】");

                                }

                                break;
                            // Type 6 always shows the key and the candidate's answer; the analysis
                            // is added only when points were lost.
                            case "6":
                                sAns = "\n  正确答案：" + subject.Attributes["Key"].Value;
                                sAns = sAns + "\n  考生答案：" + subject.Attributes["Answer"].Value;
                                if (Func.ConvertToDecimal(subject.Attributes["Score"].Value) > Func.ConvertToDecimal(subject.Attributes["Result"].Value))
                                {
                                    sAns = sAns + "\n  答案解析：" + subject.Attributes["Analytic"].Value;
                                }
                                break;
                        }
                        rt.AppendText(s.ToString());
                        rt.AppendText(sAns.ToString());

                    }

                }

            }
            // SaveFile with only a path writes Rich Text Format, whatever the file's extension.
            rt.SaveFile(file);
            rt.Dispose();
        }

        private static string ErrFlag()
        {
            return @"{\rtf1\ansi\ansicpg936\deff0\deflang1033\deflangfe2052{\fonttbl{\f0\fnil\fcharset134 \'cb\'ce\'cc\'e5;}{\f1\fswiss\fcharset0 Arial;}}
\viewkind4\uc1\pard\lang2052\f0\fs24{\pict\wmetafile8\picw687\pich687\picwgoal389\pichgoal389 
010009000003480400000000320400000000050000000b0200000000050000000c02af02af0232
040000430f2000cc0000001a001a0000000000af02af0200000000280000001a0000001a000000
010018000000000020080000c40e0000c40e000000000000000000000503ff0000fc0600ff0103
fc0001feeef1fffffff8fffdfffffffffffffffffffffffffffffffffffffffffffffffffffffc
fffffff5fffdfffffefff2fefeeef2ff0400ff0300fe0301ff0301ff00000001fc0003fc0302fa
0000fc0801fc0400fff0f2fcffffffffffffffffffffffffffffffffffffffffffffffffffffff
fbfefffffffbfdfbfffffffaf9f1ff0201fb0000fd0002fb0301ff0301ff00006b6cfc0400ff00
01fc0400fa0a03fe0000fb1203f9daecfffff8fff8fffff6fff7fffefffffcfffefbfff6ffffff
fafdfdfefcfffff7fafdffdeedff1b0cf70000f70006fa0800fd0000fd0003ff0000f5fff7726e
fd0800ff0000fd0106f50000fb0b00ff0e06fbdff7fdfefbfffff3fff8fff3fffff8f8fffffff9
f5f8fffffffff7fefffde6f7f31000ff0000fa0a05fb0301ff0504fe0702f8706afd0000fffbff
f1f3fd7875fa0502ff0000f40c0eff0000fa0000fb1100f5e4f6f5fffff1fff7fff3fffffff7ff
fdfffefff8fffafdffe5f6f21100fc0006ff0000f70409fe0600f50002f07170fcfdfffe0000fa
fffdfffff1f5fefb7474fe0604ff0000f70008f60402fc0a04fd0800fde8ebfff6fdfafff7fff4
fffcfbfff7fffff7deedff1000ff0005ff0004f50002f50002ff0907fa6e6cfff8fffffffdff00
00fafff5f9fafefffff7effbfd7272fc0a06ff0000fd0600f70000fd0403f90004fbf1fafff8fa
fafffff2f1faffe5f0ff1c0df80000fa0000f50001f40a08ff0701ff6567fff5f8fffffcfdfaff
ff0000fff5fffdfbfffafcfffefff5f1faf77a77fc0e00ff0000f80000fe0008fd0000f50200fe
e8eefbfffffee8e9ff0c06f50000f80b06fc0409fe0002fd0600ff6768fefafffbfffffbfdfffb
fbfdfd0000fffff1faf4f9fffafffcfbfffffff1f0f9ff7672ff0d02ff0200fb0003ff0009fe00
01ff1305f7bbb9ff1702fe0002f60006fa0402ff0600f50907fa6466fffafffbfffff6fffef7f8
fdfffffeff0000edfffffffff1fff3fffdfff5f3fefbfdfdffeffff66768f80d08f30101ff0000
fa0401fe0606f40000fa000bff0000fd0700fc0403fd0003f1706efff5f8fffffffbfffdf6fbfe
fffffefffffffc0000fffff1fff7fffffffff7fcfafffffbfffbfbfffdfff6ffff6966ff1107ff
0000fa0000fc000bee0000fd0000fe0b00f60000fb0006ff5e70f9f6fcfffdfefafafefff8fff9
fcf6ffffffffffffff0000fff7fffdfff5f5fdfff9fefffef8fdfffdfffffffef9fcfff4ffff6c
6bf70904f90606ff0000f80608ff0000fd0404fc0009f1746bf8fdf9fffbfdfffff8fffffff5fd
fcf2fffdfdffffffffffff0000fffffff5fdffeef7fffbfbffffffeefffffffaf6fffffff9fff8
ffd7f2fc1307f30500fe0a00ff0600fb0204fc0003fb0002ffe3eefcfffff7fffbfdfafff8fffe
fdfcfefffffff6ffffffffffff0000f7fcfaf9fefffbfbfffffffbfaf6fffdfff4faf9fbfffff9
dfeeff2001f00602fc0000f3080bf60500f90300fd0108f90101f91508f0e5ecf5fffafffffff8
edfffffbfaffffffffffffffffffff0000fffffbfff9feffffeefbf7fffffff9fffdfefdfaffe3
e6ff1307f90302f80000fd0003ff0004ff0402ff0604ff0000fb0000fd0002ff0d02ffedfafff5
fdfdfcfdfbf9fffdfffdffffffffffffff0000fffafafffdfffffffffcfff3fffdfefff8ffdef6
f41b07f30000f90005ff0006ff0000f50100fb1003ff0600fa000af10002f50006f90100fd0900
fbeffcfefffefdfffff5fcfbf7ffffffffffff0000fffdfffffffefcf8fffefdfffdfaffddf5f3
1400f90003ff000aef0000fc0901ff1603fe726fffdfffff6b62ff0f02f20003f60a02fb0005f4
0000fe1b06fde9f9fff6f1fffffff9ffffffffffff0000f4fdfff9fcfffffff8fffff9e2e5ff18
04f00001fe0003fd0004fd0400fd1200fd7370fbf3fffffffef6f4ffff7168ff0602fc0004ff00
00fc0001ff0000fa0c09efe6f7fffffff5ffffffffffff0000fefffdfffff7fbfeffdcebff1e0f
fa0000f60008fc0800fd0007ff0300f78474fff2f9fcfbfffbf9fbfffcfefefffeff5c67ff1601
fe0503ff0601f70202fa0003ff0908f8ddf5fffffefffffffe0000fffff7fcfdfbe6f7f30d00fd
0000fb0803f90402ff0302fc0400f7777affeaf0fffffffffcfdfbfbfffffbfbfffffafffafffb
0400fb0a07f70000f80004ff0000fa1200ee0f09eaf7fdfcfffffb0000fbfeffe6f7f31400ff00
06ff0002fa0409fe0800f70104f28675ffebf3fffffff2fff7fdfffffbfdfffcfffbfffffffaff
f7fff0fcfc0100fd0202ff0002fe1002ff0800ff0002ff0100fcf4f9ff0000dcebff0d00fd0006
ff0001f20002f50000fb0806f96d6bfff3f8fffffffcfff8fafffbfefffff9fbfefcfffcffffff
f7fefdfffffffbf3f1ff0202fa0a02f70000f70004ff0000fc0801fc0005ff00001e0ffa0000fb
0003f90002f50d0bff0600ff6769fff6f9fffbfff7fcfbfffffffefffff9fdfcfefcfdfffffffc
fffefbfffffcfef6fffffefff9faf80202ff0409ff0006f80003f80000fc0101ff00000000f608
03f90409fe0000fa0600ff6364fafafffbfffffbf8fbfffbfdfffafef9fbfff9fcfbfffdfcffff
fffcfffffefff9fffafff8fff9fefffbfff1f3ff0602fc0800f90105fe0502ff0200fa00000007
fb0402ff0800f70806f96769fffafffbfffff7fffef7fdfefffbfbfffffefffffefefffffffffe
fff2f7f6fafffefafff9fffcf7fdfffcfffafffffff7f7fcff0700fe0700fc0002fb0202ff0000
0800fd0302fc0104f26d6bfff6f9fffffffbfffef7fafdfffffefffffefffffffefffffbfffff6
fffffbfafffff1fbffebf7fffffff0fff2fffffefff6fbfefffcffe9fbfa0007f80001fc0200fe
0000030000000000}}";
        }
    }
}
