/*
 * Grades an exam answer sheet given as XML and records the totals. Each Subject element carries a
 * question id, type, student answer, key, score and result. JudgePaper walks every Subject and
 * grades it by type, either inline or through JudgerEngine. It writes the points back into the
 * element's Result attribute and adds them to one category total on a ResultEntity. After the loop
 * it inserts one row into Rslt_List and, if SysEnv.ErrLogFlag is set, runs the per-question log
 * statements against the question store. Operation questions (type 5) load their steps from the
 * store's Store_OprateStep table, cached per store, and pass them to the checker picked by the
 * question's KnowRange.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

using Lorririx.API;
using Lorririx.API.Common;

using System.Data.OleDb;
using System.Data;

namespace Lorririx.NetExam.BLL
{
    public class ClientJudger
    {
        /// <summary>
        /// Cache keyed by store id: the whole Store_OprateStep table of each store is loaded once
        /// and kept for the life of the process, so step edits made later are not seen until
        /// restart.
        /// </summary>
        private static Hashtable pool = new Hashtable();

        /// <summary>
        /// 判卷方法
        /// </summary>
        /// <param name="xdoc"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool JudgePaper(XmlDocument xdoc, ref ResultEntity result)
        {
            double scoreValue = 0;          //试题分值
            double scoreResult = 0;         //判断结果
            // Collects one log statement per Subject; they are executed only after grading and
            // only when SysEnv.ErrLogFlag is set.
            List<string> lstSql = new List<string>();
            // Stays false unless CommiteResult runs and succeeds; any exception thrown while
            // grading skips the commit entirely.
            bool blResult = false;

            try
            {
                // Selects Subject elements at any depth, in document order.
                XmlNodeList nodeList = xdoc.SelectNodes("//Subject");
                // The root must carry ExamneeId, ExamId and StoreId; a missing attribute throws
                // inside the try, so nothing is committed and false is returned. StoreId is needed
                // later by type-5 questions and the error log.
                result.ExamneeId = xdoc.DocumentElement.Attributes["ExamneeId"].Value;
                result.ExamId = xdoc.DocumentElement.Attributes["ExamId"].Value;
                result.StoreId = xdoc.DocumentElement.Attributes["StoreId"].Value;
                foreach (XmlNode node in nodeList)
                {
                    //共有属性
                    string scoreId = node.Attributes["QuesId"].Value;
                    string studentResult = Func.ToDBC(node.Attributes["Answer"].Value);//考生答案
                    string standerdKey = Func.ToDBC(node.Attributes["Key"].Value);  //标准答案
                    string standerdScore = node.Attributes["Score"].Value.Trim();    //分值
                    string QuesType = node.Attributes["QuesType"].Value.Trim();//题型

                    // Preloading the incoming Result means an unrecognised QuesType keeps its
                    // existing value: it is written back and logged unchanged but added to no
                    // category.
                    scoreResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                    scoreValue = Func.ConvertToDouble(node.Attributes["Score"].Value);


                    // Each case sets scoreResult for this question and adds it to exactly one
                    // category total on the entity.
                    switch (QuesType)
                    {
                        case "1":
                            // All-or-nothing, case-insensitive match: with Score "2", answer "b"
                            // against key "B" gives 2, anything else 0.
                            scoreResult = studentResult.ToUpper() == standerdKey.ToUpper() ? scoreValue : 0;    //如果答案一样则返回试题分值
                            result.SingleScore += scoreResult;
                            break;
                        case "2":
                            scoreResult = JudgerEngine.CompareMultSelectAnswer(studentResult, standerdKey) ? scoreValue : 0;    //比较多选题
                            result.MultiScore += scoreResult;
                            break;
                        case "3":
                            // The student's answer is converted before comparing, and the
                            // comparison is case-sensitive, so the key must already be in the
                            // converted form.
                            studentResult = Func.ConvertJudgeResult(studentResult);//将考生答案对错转化
                            scoreResult = studentResult == standerdKey ? scoreValue : 0;    //如果答案一样则返回试题分值
                            result.JudgeScore += scoreResult;
                            break;
                        case "4":
                            // The engine receives the score as a string plus the question's Param
                            // attribute; the points it returns are used as they are.
                            scoreResult = JudgerEngine.JudgeBlank(standerdKey, studentResult, standerdScore,
                                node.Attributes["Param"].Value);
                            result.FillScore += scoreResult;
                            break;
                        case "5":
                            // The checker writes its own Result and Answer onto the node, and both
                            // are read back here. Answer is replaced by the step report, so the
                            // log records that report rather than the original answer. An
                            // exception in the checker leaves Result "0".
                            OprateStepJudge(node, result.StoreId, result.MaterailPath);
                            scoreResult = Func.ConvertToDouble(node.Attributes["Result"].Value);

                            studentResult = node.Attributes["Answer"].Value;//考生答案
                            result.OprateScore += scoreResult;
                            break;
                        case "6":
                            scoreResult = JudgerEngine.JudgeReply(standerdKey, studentResult, standerdScore);
                            result.ReplyScore += scoreResult;
                            break;
                        case "7":
                            scoreResult = JudgerEngine.InputJudge(standerdKey, studentResult, standerdScore);
                            result.InputScore += scoreResult;
                            break;
                    }

                    // Writing the points back makes the caller's XmlDocument carry per-question
                    // scores after the call.
                    node.Attributes["Result"].Value = scoreResult.ToString();  //设置分值
                    // The log statement is built inside the loop, while the entity's category
                    // totals are still partial.
                    lstSql.Add(JudgerEngine.genErrLogSql(result, scoreId, studentResult, scoreValue, scoreResult));
                }
                //提交成绩
                blResult = CommiteResult(result);

                //写入出错日志
                if (SysEnv.ErrLogFlag)
                {
                    // Runs whatever the commit returned, but only if the loop finished without an
                    // exception.
                    SaveErrorLog(result.StoreId, lstSql);
                }
            }
            catch (Exception ex)
            {
                string strMessage = string.Format("答卷处理逻辑错误,异常消息为:{0}", ex.Message);
            }

            return blResult;
        }

        /// <summary>
        /// 木材加工项目的判卷代码
        /// </summary>
        /// <param name="xdoc"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool JudgePaperTrain(XmlDocument xdoc, ref ResultEntity result)
        {
            // Same grading as JudgePaper, except that nothing is read from the root element. The
            // caller must fill ExamneeId, ExamId and StoreId on the entity beforehand, because
            // StoreId drives type-5 lookups and the log, and the ids go into the committed row.
            double scoreValue = 0;          //试题分值
            double scoreResult = 0;         //判断结果
            List<string> lstSql = new List<string>();
            bool blResult = false;

            try
            {
                XmlNodeList nodeList = xdoc.SelectNodes("//Subject");
                //循环
                foreach (XmlNode node in nodeList)
                {
                    //共有属性
                    string scoreId = node.Attributes["QuesId"].Value;
                    string studentResult = Func.ToDBC(node.Attributes["Answer"].Value);//考生答案
                    string standerdKey = Func.ToDBC(node.Attributes["Key"].Value);  //标准答案
                    string standerdScore = node.Attributes["Score"].Value.Trim();    //分值
                    string QuesType = node.Attributes["QuesType"].Value.Trim();//题型

                    // As in JudgePaper, an unrecognised QuesType keeps the incoming Result.
                    scoreResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                    scoreValue = Func.ConvertToDouble(node.Attributes["Score"].Value);

                    switch (QuesType)
                    {
                        case "1":
                            scoreResult = studentResult.ToUpper() == standerdKey.ToUpper() ? scoreValue : 0;    //如果答案一样则返回试题分值
                            result.SingleScore += scoreResult;
                            break;
                        case "2":
                            scoreResult = JudgerEngine.CompareMultSelectAnswer(studentResult, standerdKey) ? scoreValue : 0;    //比较多选题
                            result.MultiScore += scoreResult;
                            break;
                        case "3":
                            studentResult = Func.ConvertJudgeResult(studentResult);//将考生答案对错转化
                            scoreResult = studentResult == standerdKey ? scoreValue : 0;    //如果答案一样则返回试题分值
                            result.JudgeScore += scoreResult;
                            break;
                        case "4":
                            scoreResult = JudgerEngine.JudgeBlank(standerdKey, studentResult, standerdScore,
                                node.Attributes["Param"].Value);
                            result.FillScore += scoreResult;
                            break;
                        case "5":
                            // The checker writes the node's Result and Answer; the report replaces
                            // the answer for logging.
                            OprateStepJudge(node, result.StoreId, result.MaterailPath);
                            scoreResult = Func.ConvertToDouble(node.Attributes["Result"].Value);

                            studentResult = node.Attributes["Answer"].Value;//考生答案
                            result.OprateScore += scoreResult;
                            break;
                        case "6":
                            scoreResult = JudgerEngine.JudgeReply(standerdKey, studentResult, standerdScore);
                            result.ReplyScore += scoreResult;
                            break;
                        case "7":
                            scoreResult = JudgerEngine.InputJudge(standerdKey, studentResult, standerdScore);
                            result.InputScore += scoreResult;
                            break;
                    }

                    // Each question's points go back into the document before its log statement is
                    // built.
                    node.Attributes["Result"].Value = scoreResult.ToString();  //设置分值

                    lstSql.Add(JudgerEngine.genErrLogSql(result, scoreId, studentResult, scoreValue, scoreResult));
                }
                //提交成绩
                blResult = CommiteResult(result);

                //写入出错日志
                if (SysEnv.ErrLogFlag)
                {
                    SaveErrorLog(result.StoreId, lstSql);
                }
            }
            catch (Exception ex)
            {
                string strMessage = string.Format("答卷处理逻辑错误,异常消息为:{0}", ex.Message);
            }

            return blResult;
        }

        /// <summary>
        /// 提交判卷结果
        /// </summary>        
        public static bool CommiteResult(ResultEntity result)
        {
            try
            {
                // Every category score is sent as text with one decimal, e.g. 7.5 becomes "7.5"
                // and 8 becomes "8.0". TotalScore is computed at this moment from the seven
                // totals.
                SerialParameter[] paraCollection = new SerialParameter[]{
					new SerialParameter("@p0",result.SchoolId),
					new SerialParameter("@p1",result.ExamneeId),
                    new SerialParameter("@p20",result.ExaneeName),
					new SerialParameter("@p21",result.ExamId),
                    new SerialParameter("@p22",result.ExamName),
					new SerialParameter("@date",result.TimeStamp),
					new SerialParameter("@p3",result.SingleScore.ToString("f1")),
					new SerialParameter("@p4",result.MultiScore.ToString("f1")),
					new SerialParameter("@p5",result.FillScore.ToString("f1")),
					new SerialParameter("@p6",result.JudgeScore.ToString("f1")),
					new SerialParameter("@p7",result.OprateScore.ToString("f1")),
					new SerialParameter("@p8",result.ReplyScore.ToString("f1")), 
                    new SerialParameter("@p10",result.InputScore.ToString("f1")), 
					new SerialParameter("@p9",result.TotalScore.ToString("f1"))
				};
                // Column mapping: Calking takes FillScore, Oprate takes OprateScore, Apply takes
                // ReplyScore and Input takes InputScore. The parameter array above is ordered to
                // match this VALUES list, including @p10 before @p9.
                string strSql = "insert into Rslt_List" +
                    "(SchoolId,StudentId,Name,ExamId,ExamName,JudgeDate,Single,Multi,Calking,Judge,Oprate,Apply,Input,TotalScore)  " +
                    "values(@p0,@p1,@p20,@p21,@p22,@date,@p3,@p4,@p5,@p6,@p7,@p8,@p10,@p9)";

                // The returned row count decides success: true only if at least one row was
                // inserted; any exception yields false.
                int iresult = RequestHandler.ExecCommand(strSql, paraCollection);

                return iresult > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #region 供本地判卷测试
        /// <summary>
        /// 写入客户端本地数据库
        /// </summary>
        /// <param name="StoreId">试题库编号</param>
        /// <param name="lstSql"></param>
        /// <returns></returns>
        private static int SaveErrorLog(string StoreId, List<string> lstSql)
        {
            // Executes all collected statements against the database of the given store;
            // JudgePaper ignores the returned count.
            QuesStoreHandler handle = new QuesStoreHandler(StoreId);
            return handle.ExecCommand(lstSql.ToArray());
        }

        #endregion

        #region 操作题判断逻辑
        /// <summary>
        /// Looks up the configured steps of one operation question and dispatches them to the
        /// checker for its KnowRange. The checker records the score and a step report on the node.
        /// If there are no steps or the KnowRange is unknown, the node is left untouched.
        /// </summary>
        private static void OprateStepJudge(XmlNode node, string storeId, string paperPath)
        {
            string strQuesId = node.Attributes["QuesId"].Value;//试题编号
            string KnowRange = node.Attributes["KnowRange"].Value;//知识面
            // The student's material folder for this question, e.g. paperPath "D:\Ans", QuesId
            // "12", Image "Q12" gives "D:\Ans\12\Q12".
            string strPath = paperPath + "\\" + strQuesId + "\\" + node.Attributes["Image"].Value;//试卷路径
            string[] strOprateCode = null;
            // Column names of the eight per-step parameters read from each step row.
            string[] strStrPara = { "Param1", "Param2", "Param3", "Param4", "Param5", "Param6", "Param7", "Param8" };
            string[,] strParamValue = null;
            int[] iScore = null;
            try
            {
                // Step rows come back in the order DataTable.Select returns them, and checkers
                // pair row i of every array below.
                DataRow[] drs = getOprateStep(storeId, strQuesId);
                if (drs.Length > 0)
                {
                    // One row per step, one column per Param1..Param8 value, so checkers read
                    // parameter j of step i as [i, j].
                    strParamValue = new string[drs.Length, strStrPara.Length];
                    strOprateCode = new string[drs.Length];
                    iScore = new int[drs.Length];
                    for (int i = 0; i < drs.Length; i++)
                    {
                        strOprateCode[i] = drs[i]["OprateCode"].ToString();//操作步骤
                        // Per-step points are read into iScore and passed to every checker.
                        iScore[i] = Func.ConvertToInt32(drs[i]["HasScore"].ToString());//操作步骤分值
                        for (int j = 0; j < strStrPara.Length; j++)
                            strParamValue[i, j] = drs[i][strStrPara[j]].ToString(); //操命令参数

                    }

                    //根据XML里面的知识面选择不同的方法
                    if (KnowRange.Equals("1"))
                    {
                        WindowsAssist windowAssist = new WindowsAssist();
                        windowAssist.OperationWindows(node, strParamValue, strOprateCode, iScore, strPath);
                    }
                    else if (KnowRange.Equals("2"))
                    {
                        WordAssist wordAssist = new WordAssist();
                        wordAssist.OperationWord(node, strParamValue, strOprateCode, iScore, strPath);
                    }
                    else if (KnowRange.Equals("3"))//EXCEL
                    {
                        ExcelAssist excelAssist = new ExcelAssist();
                        excelAssist.OperationExcel(node, strParamValue, strOprateCode, iScore, strPath);
                    }
                    else if (KnowRange.Equals("5"))//Access
                    {
                        AccessAssist accessAssist = new AccessAssist();
                        accessAssist.OperationAccess(node, strParamValue, strOprateCode, iScore, strPath);
                    }
                    else if (KnowRange.Equals("4"))//POWERPPOINT
                    {
                        PowerPointAssist pptAssist = new PowerPointAssist();
                        pptAssist.OperationPPT(node, strParamValue, strOprateCode, iScore, strPath);
                    }
                    else if (KnowRange.Equals("6"))
                    {
                        InternetAssist internetAssist = new InternetAssist();
                        internetAssist.OperationInternet(node, strParamValue, strOprateCode, iScore, strPath);
                    }
                }
            }
            catch (Exception ex)
            {
                //评判出错：本题记 0 分，答案中记下出错原因
                node.Attributes["Result"].Value = "0";
                // Any failure, including a missing Image or KnowRange attribute or a checker
                // exception, scores the question 0. The exception message, prefixed by the error
                // label, is stored as the answer, so it reaches the log.
                node.Attributes["Answer"].Value = "错误:" + ex.Message;
            }
        }
        /// <summary>
        /// Returns the step rows of one question, loading and caching the store's whole step table
        /// on first use.
        /// </summary>
        private static DataRow[] getOprateStep(string storeId, string quesId)
        {
            DataTable dtOprate = null;
            // A key that exists with a null value is reloaded and replaced rather than added
            // again, because Hashtable.Add would throw on a duplicate key.
            if (pool.Contains(storeId))
            {
                dtOprate = (DataTable)pool[storeId];
                if (dtOprate == null)
                {
                    dtOprate = getOprateStep(storeId);
                    pool[storeId] = dtOprate;
                }
            }
            else
            {
                dtOprate = getOprateStep(storeId);
                pool.Add(storeId, dtOprate);
            }

            // The filter is unquoted, e.g. quesId "12" gives "QuesId=12", so quesId must be a
            // plain numeric value.
            return dtOprate.Select(string.Format("QuesId={0}", quesId));
        }
        private static DataTable getOprateStep(string storeId)
        {
            // Loads every row of Store_OprateStep for the store in one query; question filtering
            // happens in memory afterwards.
            QuesStoreHandler handler = new QuesStoreHandler(storeId);

            string strSql = string.Format("select * from {0}", "Store_OprateStep");
            DataSet ds = handler.ExecuteQuery(strSql, "Store_OprateStep");

            // The table named Store_OprateStep is the first and only table filled by the query.
            return ds.Tables[0];
        }
        #endregion




    }
}
