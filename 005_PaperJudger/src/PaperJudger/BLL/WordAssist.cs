/*
 * Grades a Word document against a list of checks by driving Word through COM interop, then writes
 * a score and a feedback log back into an XML question node. The constructor starts a Word
 * application. OperationWord opens the file, calls Judger once per operation code and adds up the
 * weights of the checks that pass, and Quit then closes the document and the application. Most
 * Judger cases first find the target text with FindText, which moves the shared Word selection,
 * and then read font, paragraph, page, table or shape properties from that selection or from the
 * active document. Small converter methods turn the exam's Chinese labels or numbers into the text
 * those Word properties print as, so every comparison is a string comparison. Each case adds an
 * entry ending in "|" to the shared strResult field, and OperationWord stores that field as the
 * answer text.
 */
using System;
using WordObject = Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Xml;
using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
   /// <summary>
   /// One instance owns one Word process for its whole life. After Quit sets oWord to null, any
   /// later Open or Judger call on the same instance throws, so each graded file needs a new
   /// WordAssist.
   /// </summary>
   public class WordAssist
    {
        /// <summary>
        /// The Word application created by the constructor and shared by every method. The
        /// Selection and ActiveDocument read through it refer to whichever document was activated
        /// last, which is why Open(string, bool) activates oDoc.
        /// </summary>
        private WordObject._Application oWord;
        /// <summary>
        /// Set by Open and closed by Quit. Quit does not reset this field to null.
        /// </summary>
        private WordObject.Document oDoc=null;
        /// <summary>
        /// The trimmed version string, captured once at construction. Open(string, bool) picks its
        /// Open call by comparing it with "9.0", "11.0" and "12.0".
        /// </summary>
        private string Ver = "";
        /// <summary>
        /// The feedback log. Each Judger case that reaches its end adds "正确|" or an error text, and
        /// OperationWord adds exception messages in the same form. It starts as null, and
        /// concatenating onto null gives just the entry, so the first entry needs no special case.
        /// Nothing in the class clears it.
        /// </summary>
        private string strResult=null;
        public WordAssist()
        {
            // Word starts here, so constructing the class needs Word installed and registered for
            // COM. The Word process stays alive until Quit runs.
            oWord = new WordObject.ApplicationClass();
            Ver = oWord.Version.Trim();
        }
        /// <summary>
        /// The parameters are parallel arrays: strOprateCode[i], iScore[i] and row i of
        /// strParamValue describe one check, and strParamValue needs at least eight columns.
        /// Scoring example: with weights {2, 3} where only the first check passes, dScore is 2 and
        /// dFullScore is 5. If the node's Score attribute is 10, Result becomes 2/5 × 10 = "4.00".
        /// </summary>
        public void OperationWord(XmlNode nodeQues,string[,] strParamValue,string[] strOprateCode,int[] iScore,string strFile)
        {
            try
            {
                decimal dScore;
                dScore = 0;
                decimal dFullScore;
                dFullScore = 0;
                // The file opens read-only. Judger only reads properties, and any change it makes
                // in memory (the shape conversions in case "28") is discarded when Quit tells Word
                // not to save.
                Open(strFile,true);
                for (int i = 0; i < strOprateCode.Length; i++)
                {
                    // The first character of each code is dropped and the rest trimmed, so "A12"
                    // becomes "12" before it is matched against Judger's cases. This line sits
                    // outside the inner try. An empty code makes Substring throw into the outer
                    // catch, which quits Word and rethrows.
                    string strCurOpCode = strOprateCode[i].Substring(1, strOprateCode[i].Length - 1).Trim();
                    // The weight joins the denominator before the check runs. A check that throws
                    // therefore still counts toward the full score and lowers the fraction.
                    dFullScore = dFullScore + iScore[i];
                    try
                    {
                        // Only columns 0 and 1 are trimmed, so they must not be null; a null one
                        // throws, and the inner catch logs it. Columns 2 to 7 are passed as para3
                        // to para8, but none of the cases shown reads them.
                        bool objMatch = Judger(strCurOpCode, strParamValue[i, 0].Trim(), strParamValue[i, 1].Trim(),
                                                        strParamValue[i, 2], strParamValue[i, 3], strParamValue[i, 4],
                                                        strParamValue[i, 5], strParamValue[i, 6], strParamValue[i, 7]);
                        if (objMatch)
                        {
                            dScore = dScore + iScore[i];
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing single check is logged and scores zero, and the loop moves on
                        // to the next code. Such failures include a non-numeric index for
                        // int.Parse, a missing table column or a COM error.
                        strResult += "错误:" + ex.Message + "|";
                    }                    
                }
                // Division happens only when at least one check passed. With non-negative weights,
                // dFullScore is then greater than zero. When nothing passes, Result is set to the
                // literal "0" instead of a formatted "0.00".
                if (dScore > 0)
                {
                    // The question's own Score attribute scales the passed fraction, and "f2"
                    // formats the result with two decimals. The Score attribute must be present,
                    // or the indexer returns null and .Value throws into the outer catch.
                    decimal dResult = (dScore / dFullScore) * Func.ConvertToDecimal(nodeQues.Attributes["Score"].Value);
                    // The Result and Answer attributes must already exist on the node. A missing
                    // one makes the indexer return null, and the assignment throws into the outer
                    // catch.
                    nodeQues.Attributes["Result"].Value = dResult.ToString("f2");
                    nodeQues.Attributes["Answer"].Value = strResult;
                }
                else
                {
                    nodeQues.Attributes["Result"].Value = "0";
                    nodeQues.Attributes["Answer"].Value = strResult;
                }
                // Quit also runs on success, so Word is shut down and oWord is null once grading
                // ends.
                Quit();
            }
            catch (Exception e)
            {
                // Word is shut down before the exception goes on, so a failed grading does not
                // leave the process running. The bare throw keeps the original stack trace.
                Quit();
                throw;
            }
        }
        /// <summary>
        /// Opens the file with default options and reports success as a bool instead of throwing.
        /// Its version test reads oWord.Version directly rather than the trimmed Ver field. On any
        /// failure it calls Quit, which ends Word as well, so a false result leaves this instance
        /// unusable. It does not activate the document.
        /// </summary>
        public bool Open(string strFileName)
        {
            // Passing Missing.Value in a ref slot tells COM interop to use Word's default for that
            // optional argument.
            Object oMissing = System.Reflection.Missing.Value;
            try
            {
                Object oFile = strFileName;
                Object readOnly = false;
                Object isVisible = true;
                if (oWord.Version.Equals("9.0"))//Word2000
                    oDoc = oWord.Documents.Open2000(ref oFile, ref oMissing, ref readOnly, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing);
                else
                    oDoc = oWord.Documents.Open(ref oFile, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                           ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                           ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                return true;
            }
            catch (Exception ex)
            {
                Quit();
                return false;
            }
        }
        /// <summary>
        /// Chooses the Open call by the version captured in Ver. For "9.0" and "11.0", readOnly
        /// goes in the third slot and visibility in the twelfth; "12.0" passes readOnly only; any
        /// other version passes just the file name. For example, with Ver "14.0", isReadOnly is
        /// ignored. Failures are not caught here and reach the caller. After the open, the document
        /// is activated so that ActiveDocument and Selection, which Judger reads, refer to it.
        /// </summary>
        public void Open(string strFileName, bool isReadOnly)
        {
            Object oFile = strFileName;
            Object readOnly = isReadOnly;
            Object notAdd = false;
            Object oMissing = System.Reflection.Missing.Value;
            Object isVisible = true;
            if (Ver == "9.0")
            {
              oDoc = oWord.Documents.Open2000(ref oFile, ref oMissing, ref readOnly,
                                     ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                      ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref isVisible);
            }
            else if (Ver == "11.0")
            {
                oDoc = oWord.Documents.Open(ref oFile, ref oMissing, ref readOnly, ref oMissing,
                                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing, ref isVisible, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing);
            }
            else if (Ver == "12.0")
            {
                oDoc = oWord.Documents.Open(ref oFile, ref oMissing, ref readOnly, ref oMissing, ref oMissing,
                           ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                           ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            }
            else
            {
                oDoc = oWord.Documents.Open(ref oFile, ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                ref oMissing, ref oMissing);
            }
            ((WordObject._Document)oDoc).Activate();
        }

        /// <summary>
        /// Closes the document, quits Word without saving and drops the application reference.
        /// Every exception is swallowed, so a second call only ends quietly: oWord is null by then,
        /// so Quit is skipped, and closing an already closed oDoc throws inside the try.
        /// </summary>
        public void Quit()
        {
            try
            {
                // wdDoNotSaveChanges makes Word discard edits in every open document, including
                // layout changes made while checking shapes.
                Object SaveChanges = WordObject.WdSaveOptions.wdDoNotSaveChanges;
                Object oMissing = System.Reflection.Missing.Value;
                if (oDoc != null)
                {
                    ((WordObject._Document)oDoc).Close(ref oMissing, ref oMissing, ref oMissing);
                }
                if (oWord != null)
                {
                    oWord.Application.Quit(ref SaveChanges, ref oMissing, ref oMissing);

                }
                if (oWord != null)
                {
                    // After this, every method that touches oWord throws a NullReferenceException,
                    // so the instance cannot be reused.
                    oWord = null;
                }
                // Forces a garbage collection right after the last reference to the application
                // object is dropped.
                GC.Collect();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns true when the text is found. On a hit, Word selects the first match, and that
        /// selection is what the font-checking cases in Judger read. The target is typed as object
        /// because Find.Execute takes its arguments by ref.
        /// </summary>
        private bool FindText(object strTarget)
        {
            this.oWord.Selection.SetRange(0, 0);//Word中查找必定会把光标定到文档中最后一个插入符的位置，故若前面有重复的字符串时，查找可能会出错，故应
                                                //把光标定到文档之首，下次查找的时候可以从头开始找，即参数oSelection.SetRange(0 ,0);    0是指文档开始位置  
            oWord.Options.AnimateScreenMovements = true;//把动画效果渲染到屏幕上
            bool result = false;//定义查找结果变量bool

            Object searchTextTarget = null;//定义了要查找的文本对象引用
            searchTextTarget = strTarget;//设置要查找的文本
            // The search ignores case, so a target of "word" also matches "Word". The selected
            // match may therefore differ in case from para1.
            Object matchCase = false;//不区分大小写的查找
            Object matchWord = false;
            Object wdFindContinue = 9;
            try
            {
                Object findWdOrignal = System.Reflection.Missing.Value;
                Object Forward = false;
                Object Wrap = true;
                // Only the search text, the case flag and the seventh argument are supplied. Every
                // other Execute option is passed as Missing.
                result = oWord.Selection.Find.Execute(ref searchTextTarget,
                       ref matchCase, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref Wrap, ref findWdOrignal, ref findWdOrignal,
                        ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal);

            }
            catch (Exception ex)
            {
                // A COM error is treated like "not found", so the calling case logs its ordinary
                // error message rather than an exception.
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Replaces every occurrence of strOrig in the main text with Word's replace-all. It then
        /// patches the primary header and footer of each section by plain string replacement, and
        /// finally saves the opened file in place.
        /// </summary>
        public void ReplaceText(string strOrig, string strTarget)
        {
            Object findWdOrignal = System.Reflection.Missing.Value;//缺省 

            // wdReplaceAll goes in the Replace slot of Execute, the eleventh argument. The text
            // and replacement come from the Find properties set just below rather than from
            // Execute's own arguments.
            Object ReplaceAll = WordObject.WdReplace.wdReplaceAll;

            oWord.Selection.Find.ClearFormatting();//清除查找约束条件，在用的时候一定要先执行。两行最重要的代码，剩下的只是声明
            oWord.Selection.Find.Text = strOrig;
            // wdFindContinue lets the search wrap past the end of the document, so occurrences
            // before the current insertion point are replaced too.
            oWord.Selection.Find.Wrap = WordObject.WdFindWrap.wdFindContinue;
            oWord.Selection.Find.Forward = true;
            oWord.Selection.Find.Replacement.ClearFormatting();
            oWord.Selection.Find.Replacement.Text = strTarget;
            oWord.Selection.Find.Execute(ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal,ref findWdOrignal, ref findWdOrignal,
                                        ref findWdOrignal, ref findWdOrignal, ref findWdOrignal, ref findWdOrignal,ref ReplaceAll,  
                                        ref findWdOrignal, ref findWdOrignal, ref findWdOrignal,  ref findWdOrignal); //替换信息
            //循环把所有的Footer、Herder的内容替换
            foreach (WordObject.Section oSection in this.oWord.ActiveDocument.Sections)
            {
                // Only the primary header and footer of each section are touched; first-page and
                // even-page variants are left as they are. Example: with strOrig "A" and strTarget
                // "B", a footer reading "Page A" becomes "Page B".
                WordObject.Range footRange = oSection.Footers[WordObject.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                if (footRange.Text.Contains(strOrig))
                {
                    // The range text ends with a paragraph mark. TrimEnd('\r') removes it before
                    // the text is written back. This replacement is case-sensitive string.Replace,
                    // unlike the Find used for the body.
                    footRange.Text = footRange.Text.Replace(strOrig, strTarget).TrimEnd('\r');
                }
                WordObject.Range headRange = oSection.Headers[WordObject.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                if (headRange.Text.Contains(strOrig))
                {
                    headRange.Text = headRange.Text.Replace(strOrig, strTarget).TrimEnd('\r');
                }
            }
            ((WordObject._Document)oDoc).Save();
        }
        /// <summary>
        /// Runs one check by code and returns whether it passed, adding its entry to strResult.
        /// para1 is usually the target text, or a 1-based paragraph or column index; para2 is
        /// usually the expected value, as a label or number. Codes with no case, such as "27" or
        /// "60", reach default and return false without a log entry. Exceptions from int.Parse or
        /// COM are not caught here; they reach OperationWord.
        /// </summary>
        public bool Judger(string strOpCode, object para1, object para2,string para3,string para4,string para5,string para6,string para7,string para8)
        {
            bool objMatch = false;
            Object oMissing = System.Reflection.Missing.Value;
            Object oTrue = true;
            Object oFalse = true;
            switch (strOpCode)
            {
                case "1"://设置字体,para3                    
                    // The text-based cases share one shape. FindText selects the first
                    // case-insensitive match of para1, and a property of that selection is
                    // compared as text with para2 or a converted form of it. If para1 is not
                    // found, the check fails with the same message as a wrong value.
                    if (FindText(para1))
                    {
                        // The font name comparison is exact and case-sensitive.
                        if ((oWord.Selection.Font.Name).ToString() == (string)para2)
                            objMatch = true;
                    }
                    if (objMatch) strResult = strResult + "正确|";
                    else
                        strResult = strResult + "错误：" + (string)para1 + "字体名称不是" + (string)para2 + "|";
                    break;
                case "2"://设置字号 para3
                    if (FindText(para1))
                    {
                        // Example: para2 "初号" converts to "42", which matches a selection whose
                        // size prints as 42. Labels that GetFontSize does not map convert to "",
                        // which never matches.
                        if ((oWord.Selection.Font.Size).ToString().Trim() == GetFontSize((string)para2))
                            objMatch = true;
                    }
                    if (objMatch) strResult = strResult + "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "的字号不是" + (string)para2 + "|";
                    break;                
                case "3"://设置字体颜色 para3
                    if (FindText(para1))
                    {
                        // Font.Color is a Word enum, and its ToString gives a member name such as
                        // "wdColorRed" only when the value is a named member. Any other colour
                        // prints as digits and fails.
                        if (oWord.Selection.Font.Color.ToString() == GetColor((string)para2))
                        {
                            objMatch = true;
                        }
                    }
                    if (objMatch) strResult = strResult + "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "的颜色不是" + (string)para2 + "|";
                    break;
                case "4"://设置粗体 para1(值) para2(参数)
                    if (FindText(para1))
                    {
                        // Word reports a set flag as -1 and a cleared one as 0. para2 "1" expects
                        // -1, and any other para2 expects 0. A selection whose characters differ
                        // in this flag returns neither value and fails both ways.
                        if ((string)para2 == "1")
                        {
                            if (oWord.Selection.Font.Bold == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Bold == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "没有设置或取消粗体|";
                    break;
                case "5"://设置倾斜
                    if (FindText(para1))
                    {
                        if (para2.ToString().Equals("1"))
                        {
                            if (oWord.Selection.Font.Italic == -1)
                            {
                                objMatch = true;
                            }
                        }
                        else
                        {
                            if (oWord.Selection.Font.Italic == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "没有设置或取消倾斜|";
                    break;
                case "6"://加下划线
                    if (FindText(para1))
                    {
                        if ((string)para2 == "1")
                        {
                            // para2 "1" accepts any underline style other than wdUnderlineNone.
                            // Any other para2 accepts only wdUnderlineNone.
                            if (oWord.Selection.Font.Underline.ToString() != "wdUnderlineNone")
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Underline.ToString() == "wdUnderlineNone")
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误：没有加或取消下划线|";
                    break;
                case "7"://设置边框颜色
                    if (FindText(para1))
                    {
                        // Reads the outside border colour of the font of the selected text and
                        // compares its enum name with the colour GetColor maps from para2.
                        if (oWord.Selection.Font.Borders.OutsideColor.ToString() == GetColor((string)para2))
                        {
                            objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:" + (string)para1 + "边框颜色不是" + (string)para2 + "|";
                    break;
                case "8"://设置文字效果
                    if (FindText(para1))
                    {
                        // The animation enum name is compared with the name GetEffect maps from
                        // para2. An effect label that GetEffect does not know converts to "" and
                        // fails.
                        if (oWord.Selection.Font.Animation.ToString().Trim() == GetEffect((string)para2))
                            objMatch = true;
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:文字效果设置有误|";
                    break;
                case "9"://设置对齐
                    if (FindText(para1))
                    {
                        // Reads the alignment of the paragraphs that contain the found text. Case
                        // "14" instead addresses a paragraph by its number.
                        if (oWord.Selection.ParagraphFormat.Alignment.ToString() == Align((string)para2))
                            objMatch = true;
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "的对齐方式不是" + (string)para2 + "|";
                    break;
                case "10"://设置字符间距
                    if (FindText(para1))
                    {
                        // Kerning is compared with para2 exactly as given, so a kerning of 1
                        // matches "1" but not "1.0".
                        if (oWord.Selection.Font.Kerning.ToString().Trim() == (string)para2)
                        {
                            objMatch = true;
                        }
                    }
                    if (objMatch) strResult = strResult + "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "字间距不是" + (string)para2 + "|";
                    break;
                case "11":
                    // In the paragraph cases, para1 is a 1-based paragraph number, and only its
                    // upper bound is checked here. A non-numeric para1 throws a FormatException
                    // out of Judger. Example: para1 "3" and para2 "2" require paragraph 3's
                    // LeftIndent to print as "21" (2 × 10.5).
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        if ((oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LeftIndent).ToString() == GetIndent((string)para2))
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult += "错误：左缩进不对|";
                    }
                    else strResult += "错误：指定段落不存在|";
                    break;
                case "12":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        // Same index handling as case "11", applied to RightIndent.
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].RightIndent.ToString() == GetIndent((string)para2))
                        {
                            objMatch = true;
                        }
                        if (objMatch) strResult += "正确|";
                        else strResult += "错误:右缩进不正确|";
                    }
                    else strResult += "错误：指定段落不存在|";
                    break;
                case "13":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        // Same index handling, applied to FirstLineIndent, which is compared with
                        // para2 × 10.5.
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].FirstLineIndent.ToString() == GetIndent((string)para2))
                        {
                            objMatch = true;
                        }
                        if (objMatch) strResult += "正确|";
                        else strResult += "错误:首行缩进不正确|";
                    }
                    else strResult += "错误：指定段落不存在|";
                    break;
                case "14"://设置段落对齐方式
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        // The numbered paragraph's alignment enum name is compared with the name
                        // that Align maps from para2.
                        if ((oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].Alignment.ToString()) == Align((string)para2))
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:对齐方式不是" + (string)para2 + "|";
                    }
                    else strResult += "错误：指定段落不存在|";
                    break;
                case "15"://插入页眉
                    // Only the primary header of section 1 is read. Its trimmed text must equal
                    // para1 exactly, whereas the footer case below only needs containment.
                    if (((WordObject._Document)oDoc).Sections[1].Headers[WordObject.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text.Trim() == (string)para1)
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有插入页眉|";
                    break;
                case "16"://插入页脚
                    // Passes when para1 occurs anywhere in the trimmed footer text of section 1.
                    // For example, a footer "Page 1 Exam" passes para1 "Exam", and an empty para1
                    // matches any footer because IndexOf("") is 0.
                    if (!(((WordObject._Document)oDoc).Sections[1].Footers[WordObject.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text.Trim().IndexOf((string)para1) < 0))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有页脚|";
                    break;
                case "17"://插入页码
                    // Reads the starting number of page numbering in section 1's primary header
                    // and passes only when it is 1. para1 and para2 are not used.
                    if (((WordObject._Document)oDoc).Sections[1].Headers[WordObject.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber == 1)
                    {
                        objMatch = true;
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有插入页码|";
                    break;
                case "18"://插入分页符
                    // Content.Text is the whole main text as one string. The IndexOf positions
                    // below refer to its first occurrences, found case-sensitively.
                    string strAll = oWord.ActiveDocument.Content.Text;
                    string strKeyTmp = (string)para1;
                    string strKeyTmp1 = (string)para2;
                    // Both strings must be found before any index arithmetic. The two FindText
                    // calls also leave the selection on para2.
                    if (!(FindText(para1)&&FindText(para2)))
                    {
                        strResult = strResult + "错误:指定字符不存在|";
                        break;
                    }
                    // Passes when the character one past the end of para1 equals the character
                    // just before para2, and that character is code 12, the form feed Word uses
                    // for a manual page break. Example: for text "AB\r\fCD" with para1 "AB" and
                    // para2 "CD", position 3 is '\f' on both sides, so the check passes.
                    if((strAll[strAll.IndexOf(strKeyTmp)+strKeyTmp.Length+1]==strAll[strAll.IndexOf(strKeyTmp1)-1])&&(strAll[strAll.IndexOf(strKeyTmp1)-1]==12))
                       objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有插入分页符|";
                    break;
                case "19"://查找替换
                    // Passes when para1 is no longer found and para2 is found; both searches
                    // ignore case.
                    if (!(FindText(para1)) && FindText(para2))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:查找替换有误|";
                    break;
                case "20"://插入
                    strAll = oWord.ActiveDocument.Content.Text;
                    strKeyTmp = (string)para1;
                    strKeyTmp1 = (string)para2;
                    // Passes when para2 sits directly before para1 in the main text. Example: in
                    // "XYhello", para2 "XY" is at 0 and para1 "hello" is at 2, and 2 − 2 = 0, so
                    // the check passes.
                    if ((strAll.IndexOf(strKeyTmp)-strKeyTmp1.Length)==strAll.IndexOf(strKeyTmp1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:" + (string)para1 + "之前没有插入" + (string)para2 + "|";
                    break;
                case "21"://删除
                    strAll = oWord.ActiveDocument.Content.Text;
                    strKeyTmp = (string)para1;
                    strKeyTmp1 = (string)para2;
                    // Passes whenever para1 does not sit directly before para2. Example: in
                    // "abcXY", para1 "abc" is at 0 and para2 "XY" is at 3, and 3 − 3 = 0, so the
                    // check fails.
                    if (!((strAll.IndexOf(strKeyTmp1) - strKeyTmp.Length) == strAll.IndexOf(strKeyTmp)))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:没有删除" + (string)para2 + "|";
                    break;
                case "22"://移动
                    strAll = oWord.ActiveDocument.Content.Text;
                    strKeyTmp = (string)para1;
                    strKeyTmp1 = (string)para2;
                    // Uses the same test as case "20": para2 must directly precede para1.
                    if ((strAll.IndexOf(strKeyTmp) - strKeyTmp1.Length) == strAll.IndexOf(strKeyTmp1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:" + (string)para1 + "没有移动到" + (string)para2 + "之后|";
                    break;
                case "23"://符号插入
                    strAll = oWord.ActiveDocument.Content.Text;
                    strKeyTmp = (string)para1;
                    strKeyTmp1 = (string)para2;
                    // Uses the same adjacency test again, with para2 as the symbol expected right
                    // before para1.
                    if ((strAll.IndexOf(strKeyTmp) - strKeyTmp1.Length) == strAll.IndexOf(strKeyTmp1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:符号插入不正确|";
                    break;
                case "24"://分栏
                    // para1 is parsed as the expected column count, and a non-numeric value
                    // throws. The count is read from the document-level PageSetup.
                    int iCol = int.Parse((string)para1);
                    if (oWord.ActiveDocument.PageSetup.TextColumns.Count.Equals(iCol))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:分栏不正确|";
                    break;
                case "25"://插入表格
                    if (oWord.ActiveDocument.Tables.Count > 0)
                    {
                        // Only the first table is checked. Its row and column counts are compared
                        // as text with para1 and para2, so "3" and "4" require 3 rows and 4
                        // columns.
                        if (oWord.ActiveDocument.Tables[1].Rows.Count.ToString() == (string)para1
                            && oWord.ActiveDocument.Tables[1].Columns.Count.ToString() == (string)para2)
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult += "错误:插入表格不正确|";
                    }
                    else
                        strResult += "错误:没有插入表格|";
                    break;
                case "26"://列宽设置
                    if (oWord.ActiveDocument.Tables.Count > 0)
                    {
                        // para1 is a 1-based column index into the first table. Its PreferredWidth
                        // must print the same as ColumnsWidth(para2), for example "56.7" for para2
                        // "2".
                        if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Tables[1].Columns.Count)
                        {
                            if ((oWord.ActiveDocument.Tables[1].Columns[int.Parse(para1.ToString())].PreferredWidth).ToString() == ColumnsWidth((string)para2))
                                objMatch = true;
                            if (objMatch) strResult += "正确|";
                            else strResult += "错误:列宽设置不正确|";
                        }
                        else strResult += "错误:指定列不存在|";
                    }
                    else strResult += "错误:没有插入表格|";
                    break;                
                case "28"://插入艺术字
                    // With no inline shapes, the check fails early with its own message.
                    if (oWord.ActiveDocument.InlineShapes.Count == 0)
                    {
                        strResult += "错误:没有艺术字|";
                        break;
                    }
                    int i;                   
                    // Each inline shape is turned into a floating shape so that its type can be
                    // tested for a text effect, and it is turned back inline in every branch. Only
                    // WordArt held inline is examined; floating items in Shapes are not part of
                    // this loop.
                    for (i = 1; i <= oWord.ActiveDocument.InlineShapes.Count; i++)
                    {
                        WordObject.Shape shp = oWord.ActiveDocument.InlineShapes[i].ConvertToShape();
                        if (shp.Type == Microsoft.Office.Core.MsoShapeType.msoTextEffect)
                        {
                            // The WordArt text must equal para1 exactly. The first match ends the
                            // loop after that shape is made inline again.
                            if ((shp.TextEffect).Text == (string)para1)
                            {
                                objMatch = true;
                                shp.ConvertToInlineShape();
                                break;
                            }
                            else
                                shp.ConvertToInlineShape();
                            continue;
                        }
                        else shp.ConvertToInlineShape();
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:插入艺术字不正确|";
                    break;
                case "29"://插入图片
                    // Passes when any inline shape is a picture; para1 and para2 are not read.
                    // Floating pictures are not counted.
                    if (oWord.ActiveDocument.InlineShapes.Count > 0)
                    {
                        int j;
                        for (j = 1; j <= oWord.ActiveDocument.InlineShapes.Count; j++)
                        {
                            WordObject.InlineShape img = oWord.ActiveDocument.InlineShapes[j];
                            if (img.Type == WordObject.WdInlineShapeType.wdInlineShapePicture)
                            {
                                objMatch = true;
                                break;
                            }
                            continue;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有插入图片|";
                    break;
                case "30"://设置上标
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same -1/0 convention as bold, applied to superscript.
                            if (oWord.Selection.Font.Superscript == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Superscript == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:设置上标或取消上标有误|";
                    break;
                case "31"://设置下标
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            if (oWord.Selection.Font.Subscript == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Subscript == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置下标或取消下标有误|";
                    break;
                case "32"://设置着重号
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // With para2 "1", any of the four marks accepted by EmphasisMark()
                            // passes.
                            string EmpahsM = oWord.Selection.Font.EmphasisMark.ToString().Trim();
                            if (EmphasisMark(EmpahsM))
                                objMatch = true;
                        }
                        else
                        {
                            // Any other para2 passes for every mark except the solid circle over
                            // the text, including no mark at all.
                            if ((oWord.Selection.Font.EmphasisMark) != WordObject.WdEmphasisMark.wdEmphasisMarkOverSolidCircle)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置着重号或取消着重号有误|";
                    break;
                case "33":
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same -1/0 convention, applied to strikethrough.
                            if (oWord.Selection.Font.StrikeThrough == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.StrikeThrough == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消删除线|";
                    break;
                case "34"://双删除线
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to double strikethrough.
                            if (oWord.Selection.Font.DoubleStrikeThrough == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.DoubleStrikeThrough == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消双删除线|";
                    break;
                case "35"://设置阴影
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to shadow.
                            if (oWord.Selection.Font.Shadow == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Shadow == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消阴影|";
                    break;
                case "36"://设置空心
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to outline.
                            if (oWord.Selection.Font.Outline == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Outline == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消空心|";
                    break;
                case "37"://设置阳文
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to emboss.
                            if (oWord.Selection.Font.Emboss == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Emboss == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消阳文|";
                    break;
                case "38"://设置阴文
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to engrave.
                            if (oWord.Selection.Font.Engrave == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Engrave == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消阴文|";
                    break;
                case "39"://设置小型大写字母
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to small caps.
                            if (oWord.Selection.Font.SmallCaps == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.SmallCaps == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消小型大写字母|";
                    break;
                case "40"://设置全部大写字母
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to all caps.
                            if (oWord.Selection.Font.AllCaps == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.AllCaps == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消全部大写字母|";
                    break;
                case "41"://设置隐藏文字
                    if (FindText(para1))
                    {
                        if (para2.ToString() == "1")
                        {
                            // Same convention, applied to hidden text.
                            if (oWord.Selection.Font.Hidden == -1)
                                objMatch = true;
                        }
                        else
                        {
                            if (oWord.Selection.Font.Hidden == 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:没有设置或取消'隐藏文字'|";
                    break;
                case "42"://设置上边距
                    // The page-setup cases read section 1 only. Result multiplies para1 by 28.35
                    // and compares the text, so "2" must match a margin that prints as 56.7.
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.TopMargin.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:上边距设置有误|";                    
                    break;
                case "43":
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.BottomMargin.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:下边距设置有误|";
                    break;
                case "44"://设置左边距
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.LeftMargin.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:左边距设置有误|";
                    break;
                case "45"://设置右边距
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.RightMargin.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:右边距设置有误|";
                    break;
                case "46"://装订线设置
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.Gutter.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:装订线设置有误|";
                    break;
                case "47"://页眉距边界
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.HeaderDistance.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:页眉距边界设置有误|";
                    break;
                case "48"://页脚距边界
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.FooterDistance.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:页脚距边界设置有误|";
                    break;
                case "49"://装订线位置
                    // GutterOnTop is a bool, which prints as "True" or "False". GetPostion maps
                    // "上" to "True" and "左" to "False"; any other label gives "" and fails.
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.GutterOnTop.ToString().Trim()==GetPostion((string)para1).Trim())
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:装订线位置设置有误|";
                    break;
                case "50"://页面宽度
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.PageWidth.ToString() == Result((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:页面宽度设置有误|";
                    break;
                case "51"://页面高度
                    if (((WordObject._Document)oDoc).Sections[1].PageSetup.PageHeight.ToString() == Result((string)para1))
                    {
                        objMatch = true;
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误:页面高度设置有误|";
                    break;
                case "52"://段前间距
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        // GetSpace multiplies para2 by 15.6, so para2 "1" expects SpaceBefore to
                        // print as 15.6.
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].SpaceBefore.ToString() == GetSpace((string)para2))
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:段前间距设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "53"://段后间距
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        // Same as case "52", applied to SpaceAfter.
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].SpaceAfter.ToString() == GetSpace((string)para2))
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:段后间距设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "54"://段落行距
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        // Cases "54" to "56" check only the line-spacing rule of the numbered
                        // paragraph; para2 is not read.
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacingRule == WordObject.WdLineSpacing.wdLineSpaceSingle)
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:单倍行距设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "55":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacingRule == WordObject.WdLineSpacing.wdLineSpace1pt5)
                        {
                            objMatch = true;
                        }
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:1.5倍行距设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "56":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacingRule == WordObject.WdLineSpacing.wdLineSpaceDouble)
                            objMatch = true;
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:双倍行距设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "57":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacingRule == WordObject.WdLineSpacing.wdLineSpaceAtLeast)
                        {
                            // Cases "57" and "58" also compare LineSpacing with para2 exactly as
                            // written, for example "12".
                            if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacing.ToString() == (string)para2)
                            {
                                objMatch = true;
                            }
                        }
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:最小值设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "58":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacingRule == WordObject.WdLineSpacing.wdLineSpaceExactly)
                        {
                            if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacing.ToString() == (string)para2)
                            {
                                objMatch = true;
                            }
                        }
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:固定值设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "59":
                    if (int.Parse(para1.ToString()) <= oWord.ActiveDocument.Paragraphs.Count)
                    {
                        if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacingRule == WordObject.WdLineSpacing.wdLineSpaceMultiple)
                        {
                            // For multiple spacing, RowSpace converts para2 "1.5" to "18" before
                            // comparing it with LineSpacing.
                            if (oWord.ActiveDocument.Paragraphs[int.Parse(para1.ToString())].LineSpacing.ToString() == RowSpace((string)para2))
                            {
                                objMatch = true;
                            }
                        }
                        if (objMatch) strResult += "正确|";
                        else strResult = strResult + "错误:多倍行距设置有误|";
                    }
                    else strResult += "错误:指定的段落不存在|";
                    break;
                case "61"://插入文本框
                    Object index = 1;
                    // With no shapes, the case ends before logging, so it returns false and adds
                    // no entry to strResult.
                    if (oWord.ActiveDocument.Shapes.Count == 0)
                        break;
                    // Only shape 1 is checked. Its text-frame text, trimmed, must equal para1
                    // exactly.
                    if (oWord.ActiveDocument.Shapes.Range(ref index).TextFrame.TextRange.Text.Trim().Equals((string)para1))
                        objMatch = true;
                    if (objMatch) strResult += "正确|";
                    else strResult += "错误:插入文本框设置有误|";
                    break;
                case "62":
                    if (FindText(para1))
                    {
                        // The position must print exactly as para2, and the value must be above
                        // zero, so "3" checks raised text.
                        if (oWord.Selection.Font.Position.ToString() == (string)para2)
                        {
                            if (float.Parse(oWord.Selection.Font.Position.ToString()) > 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "字符位置提升有误|";
                    break;                    
                case "63"://设置下降
                    if (FindText(para1))
                    {
                        if (oWord.Selection.Font.Position.ToString() == (string)para2)
                        {
                            // Same comparison as case "62", but the value must be below zero, so
                            // para2 "-3" checks lowered text.
                            if (float.Parse(oWord.Selection.Font.Position.ToString()) < 0)
                                objMatch = true;
                        }
                    }
                    if (objMatch) strResult += "正确|";
                    else strResult = strResult + "错误：" + (string)para1 + "字符位置降底有误|";
                    break;
                // Unknown codes leave objMatch false and add nothing to the log.
                default:
                    break;
            }
            return objMatch;
        }       
        /// <summary>
        /// Maps only four labels: "初号" becomes "42", and "11", "16" and "24" pass through
        /// unchanged. Any other label gives "", which never equals a printed font size.
        /// </summary>
        public string GetFontSize(string strParam)
        {
            string strResult = "";
            switch (strParam)
            {
                case "初号":
                    strResult = "42";
                    break;
                case "11":
                    strResult = "11";
                    break;
                case "16":
                    strResult = "16";
                    break;
                case "24":
                    strResult = "24";
                    break;
            }
            return strResult;
        }
        /// <summary>
        /// Maps six effect labels to WdAnimation member names, which is how the Animation property
        /// prints. An unknown label gives "".
        /// </summary>
        public string GetEffect(string strPara)
        {
            string strResult = "";
            if (strPara.Equals("赤水情深"))
            {
                strResult = "wdAnimationMarchingRedAnts";
            }
            else if (strPara.Equals("闪烁背景"))
            {
                strResult = "wdAnimationBlinkingBackground";
            }
            else if (strPara.Equals("乌龙绞柱"))
            {
                strResult = "wdAnimationMarchingBlackAnts";
            }
            else if (strPara.Equals("亦真亦幻"))
            {
                strResult = "wdAnimationShimmer";
            }
            else if (strPara.Equals("七彩霓虹"))
            {
                strResult = "wdAnimationLasVegasLights";
            }
            else if (strPara.Equals("礼花绽放"))
            {
                strResult = "wdAnimationSparkleText";
            }
            return strResult.Trim();
        }
        /// <summary>
        /// Multiplies by 10.5 and prints the float, so "2" gives "21" and "0.5" gives "5.25".
        /// Parsing and printing follow the current culture, and the Word value is printed the same
        /// way before comparison.
        /// </summary>
        public string GetIndent(string strPara)
        {
            return ((float.Parse(strPara) * 10.5f)).ToString();
        }
        /// <summary>
        /// Multiplies by 12, so "1.5" gives "18". Used only by case "59".
        /// </summary>
        public string RowSpace(string strPara)
        {
            return ((float.Parse(strPara)) * 12.0f).ToString();
        }
        public string GetSpace(string strPara)
        {
            // Multiplies by 15.6, so "2" gives "31.2". Used by the spacing-before and
            // spacing-after cases.
            return ((float.Parse(strPara)) * 15.6f).ToString();
        }
        /// <summary>
        /// Produces the exact text bool.ToString gives for GutterOnTop.
        /// </summary>
        public string GetPostion(string strPara)
        {
            string strResult = "";
            if (strPara.Equals("左"))
                strResult = "False";
            else if (strPara.Equals("上"))
                strResult = "True";
            return strResult;
        }
        public string Result(string strPara)
        {
            // A non-numeric value throws a FormatException, which reaches OperationWord's
            // per-check catch.
            float fPara = float.Parse(strPara);
            // "2" gives 56.7. Used by every page-setup case from "42" to "51" except "49".
            return (fPara * 28.35f).ToString();
        }
        /// <summary>
        /// Maps the four alignment labels to WdParagraphAlignment member names for cases "9" and
        /// "14". Any other label gives "" and fails.
        /// </summary>
        public string Align(string para)
        {
            string objResult = "";
            if(para.Equals("左对齐"))
                objResult="wdAlignParagraphLeft";
            else if(para.Equals("右对齐"))
                objResult="wdAlignParagraphRight";
            else if(para.Equals("两端对齐"))
                objResult="wdAlignParagraphJustify";
            else if(para.Equals("居中"))
                objResult="wdAlignParagraphCenter";
            return objResult;
        }
        /// <summary>
        /// Maps four colour labels to WdColor member names for cases "3" and "7". Any other label
        /// gives "".
        /// </summary>
        public string GetColor(string strColor)
        {
            string strResult = "";
            if (strColor.Equals("红色"))
            {
                strResult = "wdColorRed";
            }
            else if (strColor.Equals("蓝色"))
            {
                strResult = "wdColorBlue";
            }
            else if (strColor.Equals("黄色"))
            {
                strResult = "wdColorYellow";
            }
            else if (strColor.Equals("绿色"))
            {
                strResult = "wdColorGreen";
            }
            return strResult;
        }
        public string ColumnsWidth(string strWidth)
        {
            double dPara = double.Parse(strWidth);
            // Computed in double, so "2" gives 56.7. The result is compared with the printed
            // PreferredWidth in case "26".
            return (dPara * 28.35).ToString();
        }
        /// <summary>
        /// Returns true for the four mark names listed and false for any other name, including the
        /// name for no mark.
        /// </summary>
        public bool EmphasisMark(string strEmpha)
        {
            bool bResult = false;
            switch (strEmpha)
            {
                case "wdEmphasisMarkOverComma":
                    bResult = true;
                    break;
                case "wdEmphasisMarkOverSolidCircle":
                    bResult = true;
                    break;
                case "wdEmphasisMarkOverWhiteCircle":
                    bResult = true;
                    break;
                case "wdEmphasisMarkUnderSolidCircle":
                    bResult = true;
                    break;
            }
            return bResult;
        }
    }
}
