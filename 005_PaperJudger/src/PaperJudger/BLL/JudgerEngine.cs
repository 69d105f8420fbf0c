/*
 * Grades exam answers for several question types and builds SQL text that records each answer in
 * Rslt_Questions. Objective items go through CompareMultSelectAnswer, JudgeBlank (which calls
 * CompareFillAnswer for each blank), JudgeReply or JudgeReply2, and InputJudge. Each of these
 * turns a key, an answer and a full-score string into a score rounded to one decimal. Operation
 * items go through OprateStepJudge, which pulls the question's step rows from a DataTable and
 * hands them to one helper chosen by opratePoint; that helper writes Result and Answer into the
 * question's XML node. KillProcess ends leftover Office processes, and the methods keep no shared
 * state.
 */
using System;
using System.Collections;
using System.Data;

using System.Xml;

using Lorririx.API.Common;

using System.Diagnostics;


namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 判卷引擎
    /// </summary>
    public class JudgerEngine
    {
        public JudgerEngine()
        {
        }

        /// <summary>
        /// 关闭Office进程
        /// </summary>
        public static void KillProcess()
        {
            // The process enumeration itself also sits inside a catch that swallows every
            // exception, so the method never throws.
            try
            {
                // The module name is tested with a substring search on this string, so the pipes
                // only keep the four names apart; any lower-cased name that occurs inside it also
                // matches.
                string processNames = "winword.exe|excel.exe|powerpnt.exe|wps.exe";
                Process[] processes = Process.GetProcesses();
                foreach (Process child in processes)
                {
                    // Process Id 0 is left out of the module check but is still disposed below.
                    if (child.Id != 0)
                    {
                        //根据模块名关闭进程
                        try
                        {
                            // Reading Modules throws for processes whose modules cannot be read;
                            // the inner catch drops those and the loop moves on to the next
                            // process.
                            if (child.Modules != null)
                                if (child.Modules.Count > 0)
                                {
                                    // The first module is the process's main executable, so its
                                    // name decides the kill; for example WINWORD.EXE is
                                    // lower-cased to winword.exe before the test.
                                    ProcessModule p = child.Modules[0];
                                    if (processNames.Contains(p.ModuleName.ToLower()))
                                        child.Kill();
                                }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Each Process object from GetProcesses is disposed whether or not it was
                    // killed.
                    child.Dispose();
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        public static string getTimeStamp(string fileName)
        {
            // Only the first "(" and the first ")" are used. For "exam(123).doc", begin is 4 and
            // end is 8, so Substring(5, 3) gives "123".
            int begin = fileName.IndexOf("(");
            int end = fileName.IndexOf(")");
            // If ")" is missing (end is -1) or comes before "(", an empty string is returned. With
            // no "(" but a ")" at index 3, begin is -1 and the first three characters are
            // returned.
            if (end > begin)
                return fileName.Substring(begin + 1, end - begin - 1);
            else
                return "";
        }

        /// <summary>
        /// 产生错题记录
        /// </summary>
        public static string genErrLogSql(ResultEntity re, string quesId,string answer, double score, double result)
        {
            // A result below full score inserts a new row with ErrTimes 1 for this exam, student
            // and question. A full score instead resets ErrTimes to 0 on every row of that student
            // and question, across all exams.
            if (result < score)
            {
                // Every text value goes through EscapeSql, so embedded single quotes are doubled
                // before being placed inside the quoted literals.
                return string.Format("insert into Rslt_Questions(ExamId,StudentId,QuesId,Answer,ErrTimes) values('{0}','{1}','{2}','{3}',1)",
                EscapeSql(Convert.ToString(re.ExamId)), EscapeSql(Convert.ToString(re.ExamneeId)), EscapeSql(quesId), EscapeSql(answer));
            }
            else
            {
                return string.Format("update Rslt_Questions set ErrTimes=0 where StudentId='{0}' and QuesId = '{1}'", EscapeSql(Convert.ToString(re.ExamneeId)), EscapeSql(quesId));
            }
        }

        /// <summary>
        /// 产生错题记录
        /// </summary>
        public static string genErrLogSql(ResultEntity re, string quesId)
        {
            // Always issues the ErrTimes reset for this student and question, with no score
            // comparison.
            return string.Format("update Rslt_Questions set ErrTimes=0 where StudentId='{0}' and QuesId = '{1}'", EscapeSql(Convert.ToString(re.ExamneeId)), EscapeSql(quesId));
        }


        /// <summary>
        /// 产生回答题记录
        /// </summary>
        public static string genExamLogSql(string examId, string studentId, string quesId, string answer, double score, double result)
        {
            // ErrTimes is 1 when result is below score and 0 otherwise; score and result are
            // written unquoted, in double's default string form.
            return string.Format("insert into Rslt_Questions(ExamId,StudentId,QuesId,Answer,Score,Result,ErrTimes) values('{0}','{1}','{2}','{3}',{4},{5},{6})",
                EscapeSql(examId), EscapeSql(studentId), EscapeSql(quesId), EscapeSql(answer), score, result, result < score ? 1 : 0);
        }

        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each quote, so it's becomes it''s. Null passes through as null, which
            // string.Format renders as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 完全比较的方式判断多选题的对错
        /// </summary>
        /// <param name="strAnswer">考生的答案</param>
        /// <param name="strKey">标准答案</param>
        public static bool CompareMultSelectAnswer(string strAnswer, string strKey)
        {
            int iTotal = 0;
            strAnswer = strAnswer.ToUpper();
            strKey = strKey.ToUpper();
            // iTotal counts answer letters that appear in the key and occur once in the answer;
            // the first letter failing either test resets it to 0 and stops the loop. With key
            // "ABD", the answer "dba" is upper-cased to "DBA", scores 3 and returns true. The
            // answer "ABB" fails on the repeated B.
            foreach (char c in strAnswer.ToCharArray())
            {
                //找到该字符则添加
                if (strKey.IndexOf(c) > -1 && strAnswer.IndexOf(c) == strAnswer.LastIndexOf(c))
                {
                    iTotal++;
                }
                else
                {
                    iTotal = 0;
                    //没有的话则不需要接着比较了-跳出for循环
                    break;
                }

            }
            // Comparing with the key length also rejects missing letters: "AB" against "ABD" gives
            // 2, not 3. An empty answer matches only an empty key.
            return iTotal == strKey.Length;
        }

        /// <summary>
        /// 填空题判题
        /// </summary>
        /// <param name="strAnswer">考生的答案</param>
        /// <param name="strKey">标准答案</param>
        /// <param name="strScore">题目满分</param>
        /// <param name="orderOption">0-按答案无序比较\1-按答案有序比较</param>
        /// <returns>得分</returns>
        public static double JudgeBlank(string strKey, string strAnswer, string strScore, string orderOption)
        {
            double result = 0.0d; ;
            string[] split = { "|" };
            // Both strings are split on "|" into blanks, keeping empty entries so that positions
            // line up in ordered mode.
            string[] ansArray = strAnswer.Split(split, StringSplitOptions.None);
            string[] keyArray = strKey.Split(split, StringSplitOptions.None);
            int keyLength = keyArray.Length;
            
            int iTotalScore = 0;
             // alKey holds the key entries already credited in unordered mode, so two answers
             // cannot earn the same key entry.
             ArrayList alKey = new ArrayList();

            if (ansArray.Length != 0)
            {
                #region 判题
                //按顺序无关比较
                if (orderOption == "无序" || orderOption == "0")
                {
                    // In unordered mode each non-empty answer is credited at most once, against
                    // the first unused key entry that CompareFillAnswer accepts. With key "北京|上海",
                    // answer "上海|北京" and full score 4, both answers find an entry, giving 2/2*4 =
                    // 4.0.
                    for (int j = 0; j < ansArray.Length; j++)
                    {
                        if (ansArray[j] != null && ansArray[j] != string.Empty)
                        {
                            foreach (string fillAns in keyArray)
                            {
                                if (CompareFillAnswer(ansArray[j], fillAns) > 0 && !alKey.Contains(fillAns))
                                {
                                    alKey.Add(fillAns);
                                    iTotalScore++;
                                    break;
                                }
                            }
                        }
                    }
                }
                //顺序比较
                else
                {
                    // In ordered mode answer j is compared only with key j, and answers beyond the
                    // key count are ignored; the example above then scores 0.
                    for (int j = 0; j < ansArray.Length && j < keyArray.Length; j++)
                    {
                        if (ansArray[j] != null && ansArray[j] != string.Empty)
                        {
                            iTotalScore += CompareFillAnswer(ansArray[j], keyArray[j]);
                        }
                    }
                }

                if (iTotalScore > 0)
                {
                    if (keyLength == 0) keyLength = 1;
                    // The score is the share of matched key entries times the full score parsed
                    // from strScore, so 1 of 3 blanks with full score 6 gives 2.0.
                    result = iTotalScore / (double)keyLength * Func.ConvertToDouble(strScore);
                }
                #endregion

            }
            return Math.Round(result, 1);
        }

        /// <summary>
        /// 比较填空题的答案
        /// </summary>
        public static int CompareFillAnswer(string strAnswer, string strKey)
        {
            // A key entry may list accepted alternatives separated by "#"; any one of them is
            // enough.
            string[] split = { "#" };
            string[] keyArray = strKey.Split(split, StringSplitOptions.None);

            foreach (string key in keyArray)
            {
                strAnswer = Func.MergeSpace(strAnswer);
                // Both sides are upper-cased before Func.Sim, and a similarity of at least 0.9
                // counts as a match and returns 1. If no alternative reaches 0.9, the result is 0.
                double fl = Func.Sim(strAnswer.ToUpper(), key.ToUpper());
                if (fl >= 0.9)
                {
                    return 1;
                }
            }
            return 0;
        }

        #region 应用操作题判题
        public static void OprateStepJudge(System.Xml.XmlNode node, string opratePoint,
                                            string strFile, DataTable tblOpr)
        {
            //试题id
            string strQuesId = node.Attributes["QuesId"].Value;

            string[] strOprateCode = null;
            string[] strParam = { "Param1", "Param2", "Param3", "Param4", 
                                    "Param5", "Param6", "Param7", "Param8" };
            string[,] strParamValue = null;
            try
            {
                //按行进行输出
                DataRow[] drs = tblOpr.Select("QuesId='" + strQuesId.Trim() + "'");
                // Each row whose QuesId matches is one operation point; with no matching rows the
                // node is left untouched.
                if (drs.Length != 0)
                {
                    // Row i supplies the code strOprateCode[i], the weight iScore[i] from
                    // HasScore, and Param1..Param8 in strParamValue[i, 0..7]. The helpers rely on
                    // these three arrays sharing the same index.
                    strParamValue = new string[drs.Length, strParam.Length];
                    strOprateCode = new string[drs.Length];
                    int[] iScore = new int[drs.Length];

                    for (int i = 0; i < drs.Length; i++)
                    {
                        strOprateCode[i] = drs[i]["OprateCode"].ToString();
                        iScore[i] = Func.ConvertToInt32(drs[i]["HasScore"].ToString());
                        for (int j = 0; j < strParam.Length; j++)
                            strParamValue[i, j] = drs[i][strParam[j]].ToString();
                    }

                    //分别进行操作点调用
                    if (opratePoint.Equals("1"))
                    {
                        //操作系统
                        WindowsAssist winAssist = new WindowsAssist();
                        // opratePoint selects the helper: 1 Windows, 2 Word, 3 Excel, 4
                        // PowerPoint, 5 Access, 6 Internet. Any other value does nothing.
                        winAssist.OperationWindows(node, strParamValue, strOprateCode, iScore, strFile);


                    }
                    //字处理
                    else if (opratePoint.Equals("2"))
                    {
                        WordAssist wordAssist = new WordAssist();
                        wordAssist.OperationWord(node, strParamValue, strOprateCode, iScore, strFile);

                    }
                    else if (opratePoint.Equals("3"))
                    {
                        ExcelAssist exAssist = new ExcelAssist();
                        exAssist.OperationExcel(node, strParamValue, strOprateCode, iScore, strFile);

                    }
                    else if (opratePoint.Equals("5"))
                    {
                        AccessAssist accessAssist = new AccessAssist();
                        accessAssist.OperationAccess(node, strParamValue, strOprateCode, iScore, strFile);

                    }
                    else if (opratePoint.Equals("4"))
                    {
                        PowerPointAssist pptAssist = new PowerPointAssist();
                        pptAssist.OperationPPT(node, strParamValue, strOprateCode, iScore, strFile);

                    }
                    else if (opratePoint.Equals("6"))
                    {
                        InternetAssist internetAssist = new InternetAssist();
                        internetAssist.OperationInternet(node, strParamValue, strOprateCode, iScore, strFile);

                    }


                }
            }
            catch (Exception ex)
            {
                //评判出错：本题记 0 分，答案中记下出错原因
                node.Attributes["Result"].Value = "0";
                // The exception does not propagate. The Result and Answer attributes must already
                // exist on the node for these assignments to succeed.
                node.Attributes["Answer"].Value = "错误:" + ex.Message;
            }
        }
        #endregion
        #region 回答题判题
        public static double JudgeReply2(string strKey, string strAnswer, string strScore)
        {
            string[] split ={ "|" };
            // The key is a "|"-separated keyword list, and each keyword found as a case-sensitive
            // substring of the space-merged answer earns an equal share. With key "A|B|C", an
            // answer containing A and C and full score 6 gives 2/3*6 = 4.0.
            string[] keyArray = strKey.Split(split, StringSplitOptions.None);
            int sl = 0;
            strAnswer = Func.MergeSpace(strAnswer);
            foreach (string key in keyArray)
            {
                if (strAnswer.Contains(key))
                    sl++;
            }

            return Math.Round(((double)sl / (double)keyArray.Length * Func.ConvertToDouble(strScore)), 1);
        }

        public static double JudgeReply(string strKey, string strAnswer, string strScore)
        {
            double iScore = Func.ConvertToDouble(strScore);

            strAnswer = Func.MergeSpace(strAnswer);

            // The similarity of the upper-cased answer and key picks one of three outcomes. Above
            // 0.9 earns the unrounded full score, and below 0.3 earns 0. Otherwise the score is
            // scaled, so 0.5 with full score 10 gives 5.0.
            double temp = Func.Sim(strAnswer.ToUpper(), strKey.ToUpper());
            if (temp > 0.9)
            {
                return iScore;
            }
            else if (temp < 0.3)
            {
                return 0;
            }
            else
            {
                return Math.Round(temp * iScore, 1);
            }
        }
        #endregion

        #region 录入题功能
        public static double InputJudge(string strKey, string strAnswer, string strScore)
        {
            double result = 0.0;
            try
            {
                strKey = Func.ToSBC(strKey);
                strAnswer = Func.ToSBC(strAnswer);
                int iTotalCorrect = 0;
                // Both texts have gone through the same Func.ToSBC conversion, then characters are
                // compared position by position up to the shorter length. One missing character
                // therefore shifts and fails everything after it, and trimming makes any two
                // whitespace characters equal. Key "abcd", answer "abxd" and full score 10 give
                // 3/4*10 = 7.5.
                for (int i = 0; i < strAnswer.Length && i < strKey.Length; i++)
                {
                    if (strKey[i].ToString().Trim() == strAnswer[i].ToString().Trim())
                    {
                        iTotalCorrect++;
                    }
                }
                //比较得分
                result = (iTotalCorrect) / (double)strKey.Length * Func.ConvertToDouble(strScore);
            }
            catch { }
            // Any exception in conversion or scoring leaves the result at 0.
            return Math.Round(result, 1);
        }



        #endregion

        /// <summary>
        /// 根据题库Id获取应用操作题的表
        /// </summary>
        private static DataTable getOprateStep(string storeId)
        {
            // Loads every row of Store_OprateStep from the question store identified by storeId,
            // with no filter, and returns the first table; OprateStepJudge narrows such a table by
            // QuesId.
            QuestionStoreDac storeDac = new QuestionStoreDac(storeId);
            string sql = string.Format("select * from Store_OprateStep");
            DataSet ds = storeDac.ExecuteQuery(sql, "Store_OprateStep");
            return ds.Tables[0];
        }

    }

}
