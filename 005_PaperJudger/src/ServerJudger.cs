/*
 * Scores an examinee's answered exam XML question by question, totals the points per question type
 * into a ResultEntity, and records the outcome. Each judging entry point reads a stub or paper
 * file through CryptoFile and takes the exam, examinee and store identifiers from the root
 * element. It then compares each Subject's Answer to its Key by QuesType and calls saveResult,
 * which deletes and re-inserts the Rslt_List row for that exam, student and judge time. Depending
 * on the entry point, the graded XML is also written back as Paper_{ExamneeId}({TimeStamp}).epp,
 * and wrong-answer SQL is run against the question store when SysEnv.ErrLogFlag is set. Operation
 * questions go through OprateStepJudge, which reads scoring steps from a static per-store cache;
 * BatchJudgeByPaper drives the stub and paper paths for a list of students.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Lorririx.API.Common;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 接受学生考试完成后的答卷情况，并根据答卷信息计算学生实际得分
    /// 同时对学生的答卷结果保存
    /// </summary>
    public class ServerJudger
    {



        /// <summary>
        /// Cache of Store_OprateStep tables keyed by store id, shared by every call in the process
        /// through getOprateStep. No shown code removes entries, so a store's step rows are queried
        /// once, and later changes to that table are not seen while the process runs. A key that
        /// maps to null is reloaded on its next use.
        /// </summary>
        private static Hashtable pool = new Hashtable();


        /// <summary>
        /// 批量评卷
        /// </summary>
        /// <param name="ExamId"></param>
         /// <param name="arrStdnts"></param>
         public static void BatchJudgeByPaper(string ExamId, string[] arrStdnts)
         {

             // Papers live under an ExamPage folder next to the running assembly, so the paths
             // depend on where the assembly is deployed rather than on the working directory. The
             // trailing backslash lets entry names be appended directly.
             string paperDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ExamPage\\";
           
             // Question bank rows for the exam's store are loaded once and shared by all students
             // in the batch. Only the two-part entries below use them; stub entries judge from the
             // stub's own keys.
             DataSet dsQues = ReadQuestionStore(ExamId);

            // Each entry is either a bare stub file name relative to paperDir or
            // "studentId|timeStamp". Exceptions from either judge call are not caught here, so one
            // failing student stops the batch for the remaining entries.
            foreach (string tb in arrStdnts)
            {
                // Splitting on '|' gives one part for "S9", two parts for "S9|T1", and two parts
                // with an empty second part for "S9|".
                string[] tbsKey = tb.Split('|');
                string paperFile = tbsKey[0];
                if (tbsKey.Length == 1)
                {
                    paperFile=tbsKey[0];
                    // A missing stub file is skipped silently. The returned score is discarded
                    // because JudgeByStub persists its own result.
                    if (File.Exists(paperDir + paperFile))
                        JudgeByStub(paperDir + paperFile);
                }
                else
                {
                    // An empty time stamp, as in "S9|", skips the student entirely without any
                    // message.
                    if (!string.IsNullOrEmpty(tbsKey[1]))
                    {
                        // Builds "{ExamId}\{studentId}\Paper_{studentId}({timeStamp}).epp". For
                        // ExamId "E1" and entry "S9|T1" this gives "E1\S9\Paper_S9(T1).epp", which
                        // is judged against the shared bank through the private JudgeByPaper
                        // overload.
                        paperFile = string.Format("{0}\\{1}\\Paper_{1}({2}).epp", ExamId, tbsKey[0], tbsKey[1]);
                        if (File.Exists(paperDir + paperFile))
                            JudgeByPaper(paperDir + paperFile, dsQues);
                    }
                }
            }
           
         }
        /// <summary>
        /// 判断客户单只考试的垫卷文件
        /// </summary>
        /// <param name="stubfile">垫卷文件全路径</param>
        /// <returns>学生成绩</returns>
        public static double JudgeByStub(string stubfile)
        {
            //学生单题成绩
            double fScore = 0.0;    
            //学生单题得分
            double fResult = 0.0;
            // The graded paper that gets saved. It stays null until a paper file is found or one
            // is synthesized from the stub.
            XmlDocument pdom = null;
            XmlDocument stubdom=new XmlDocument();
            //错题记录插入语句集
            List<string> errlogs = new List<string>();
            
            // Accumulates per-type subtotals across all subjects. saveResult later also fills its
            // SchoolId, name and exam name from the database.
            ResultEntity stdntResult = new ResultEntity();
            // The stub, the examinee's paper and the operation-question work files are all
            // expected in the stub's folder.
            string paperPath = Path.GetDirectoryName(stubfile);

            try
            {
                // CryptoFile.Read is tried first. Any exception from it falls back to parsing the
                // file as plain XML text, so stubs that CryptoFile cannot read still load. If that
                // parse also fails, the outer catch wraps the error.
                try
                {
                    stubdom = CryptoFile.Read(stubfile);
                }
                catch
                {
                    stubdom.LoadXml(File.ReadAllText(stubfile));
                }

                //获得垫卷文件中试题和答案信息
                XmlNodeList subjects = stubdom.SelectNodes("//Subject");
                // SchoolId starts as SysEnv.ProdID, but saveResult always overwrites it, either
                // from Stdnt_BaseInfo or with an empty string when no row matches.
                stdntResult.SchoolId = SysEnv.ProdID;
                //考试标识
                stdntResult.ExamId = stubdom.DocumentElement.Attributes["ExamId"].Value;
                //学生标识
                stdntResult.ExamneeId = stubdom.DocumentElement.Attributes["ExamneeId"].Value;
                //题库标识
                stdntResult.StoreId = stubdom.DocumentElement.Attributes["StoreId"].Value;
                // The time stamp uses the current time in "yyyy-MM-dd-HH-mm-ss". It becomes both
                // the Rslt_List JudgeDate key and part of the saved paper's name, so two judgings
                // of one student within the same second replace each other's score row.
                stdntResult.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

                //是否存在试卷文件，生成垫卷的时候，判断客户端是否存在试卷，
                //如果没有则用样卷代替
                string paperfile = paperPath + "\\Paper_" + stdntResult.ExamneeId + ".epp";
                // The examinee's paper is looked up as Paper_{ExamneeId}.epp beside the stub.
                if (File.Exists(paperfile))
                    pdom = CryptoFile.Read(paperfile);

                // When pdom is still null, a paper is built from the stub's summary, so the graded
                // answers still have a document to be copied into and saved.
                if (pdom == null)
                {
                    pdom = PaperProductor.CreatePaperBySummary(stubdom);
                }

                //按学生每题的答案进行单题评判
                foreach (XmlNode node in subjects)
                {
                    string fId = node.Attributes["QuesId"].Value;
                    // Both answers pass through Func.ToDBC, so the comparisons below see the same
                    // normalization on each side.
                    string sAnswer = Func.ToDBC(node.Attributes["Answer"].Value);    //学生答案
                    string cAnswer = Func.ToDBC(node.Attributes["Key"].Value);//正确答案
                    string stuScore = node.Attributes["Score"].Value.Trim();
                    string fType = node.Attributes["QuesType"].Value.Trim();

                    // fResult starts as the Result already recorded in the stub. For a QuesType
                    // outside "1"–"7", the default branch keeps that value and adds it to no
                    // subtotal, but it is still logged and copied into the paper.
                    fResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                    fScore = Func.ConvertToDouble(node.Attributes["Score"].Value);

                    // Dispatch on the trimmed QuesType string; each branch adds only to its own
                    // subtotal.
                    switch (fType)
                    {
                        case "1":
                            // A case-insensitive exact match earns the full Score; anything else
                            // earns 0. For example, answer "b", key "B" and Score "2" give 2.0,
                            // which is added to SingleScore.
                            fResult = sAnswer.ToUpper() == cAnswer.ToUpper() ? fScore : 0.0;
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.SingleScore += fResult;
                            break;
                        case "2": //多选题
                            // Scoring is all-or-nothing: a partial selection earns 0. What counts
                            // as a match is decided by CompareMultSelectAnswer.
                            fResult = JudgerEngine.CompareMultSelectAnswer(sAnswer, cAnswer) ? fScore : 0.0;
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.MultiScore += fResult;
                            break;
                        case "3": //判断题
                            // Only the student's answer is normalized with ConvertJudgeResult. The
                            // key is compared as stored, so it must already be in the normalized
                            // form for a correct answer to score.
                            sAnswer = Func.ConvertJudgeResult(sAnswer);
                            fResult = sAnswer == cAnswer ? fScore : 0.0;
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.JudgeScore += fResult;
                            break;
                        case "4": //填空题

                            // Blank questions can earn partial credit from JudgeBlank. The
                            // subject's Param attribute supplies the extra judging parameter, and
                            // the score is passed as the unparsed string.
                            fResult = JudgerEngine.JudgeBlank(cAnswer, sAnswer, stuScore, node.Attributes["Param"].Value);
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.FillScore += fResult;
                            break;
                        case "5": //操作题
                            //框架是基础，但界面和具体实现要根据界面和具体题型进行调整
                            OprateStepJudge(node, stdntResult.StoreId, paperPath);
                            // OprateStepJudge reports through the node itself, so Result and
                            // Answer are read back after it returns. On a judging error these hold
                            // "0" and the error text, which then flow into the log and the saved
                            // paper.
                            fResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                            sAnswer = node.Attributes["Answer"].Value;
                            stdntResult.OprateScore += fResult;
                            break;
                        case "6" :
                             // Reply and input scores come from JudgerEngine. In these two
                             // branches the subject node's own Result attribute is left as read,
                             // while the paper copy below receives fResult.
                             fResult = JudgerEngine.JudgeReply(cAnswer, sAnswer, stuScore);
                             stdntResult.ReplyScore += fResult;
                            break;
                        case "7" : //输入题
                            fResult = JudgerEngine.InputJudge(cAnswer, sAnswer, stuScore);
                            stdntResult.InputScore += fResult;
                            break; 
                        default:
                            break;
                    }

                    // One statement is built for every subject, whether the answer is right or
                    // wrong. genErrLogSql receives the full score and the earned score, and the
                    // statements run only later when ErrLogFlag is set.
                    errlogs.Add(JudgerEngine.genErrLogSql(stdntResult, fId, sAnswer, fScore, fResult));
                    // QuesId is inserted unquoted, so XPath compares @QuesId as a number. For
                    // example, fId "12" matches QuesId "12" and also "012". A non-numeric id may
                    // match nothing or make the expression invalid.
                    XmlNode sn = pdom.SelectSingleNode(string.Format("//Subject[@QuesId={0}]", fId));
                    if (sn != null)
                    {
                        // The paper node receives the full score, the answer as possibly
                        // normalized above, and the earned score, so the saved paper reflects this
                        // judging.
                        sn.Attributes["Score"].Value = fScore.ToString();
                        sn.Attributes["Answer"].Value = sAnswer;
                        sn.Attributes["Result"].Value = fResult.ToString();
                    }
                }
                //保存成绩
                saveResult(stdntResult);
                //学生状态设为考试结束
                UpdateStudentState(stdntResult.ExamneeId, stdntResult.ExamId);

                //提取垫卷附件，拷贝到答卷附件
                try
                {
                    // Photo attachments recorded in the stub are copied into the paper so the
                    // saved file keeps them.
                    XmlNodeList attachs = stubdom.SelectNodes("//Attachs/photo");
                    XmlNode paperattach = pdom.SelectSingleNode("//Attachs");
                    // Both nodes must exist, so a paper without an Attachs element gets no photos.
                    // Any error in this block is ignored so that grading still saves the paper.
                    if (paperattach != null && attachs != null)
                    {
                        foreach (XmlNode node in attachs)
                        {
                            // ImportNode is needed because the photo node belongs to stubdom, and
                            // appending a node owned by another XmlDocument throws. The imported
                            // deep copy is owned by pdom.
                            XmlNode v = pdom.ImportNode(node.CloneNode(true), true);
                            paperattach.AppendChild(v);
                        }
                    }
                }
                catch (Exception)
                {
                }
                //保存答卷文件
                CryptoFile.Write(ref pdom, paperPath + "\\Paper_" + stdntResult.ExamneeId + "(" + stdntResult.TimeStamp + ").epp");

                // Error-log failures are swallowed. By this point the score is saved and the paper
                // is written, so a failing question store does not fail the judging.
                try
                {
                    if (SysEnv.ErrLogFlag)
                    {
                        //保存学生的错题
                        QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(stdntResult.StoreId);
                        myQuestionStoreDAC.ExecCommand(errlogs.ToArray());
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Any failure above, such as a missing root attribute or a failed save, is
                // rethrown with a prefixed message and the original as the inner exception. Work
                // already done before the failure, such as the saved score or state update, is not
                // undone.
                string msg = String.Format("答卷处理逻辑错误,异常消息为:{0}", ex.Message);
                throw new Exception(msg, ex);
            }
            // The total is rounded to two decimals for the caller; for example, 87.456 becomes
            // 87.46. The stored columns use one decimal through "f1".
            return Math.Round(stdntResult.TotalScore, 2);
        }



        /// <summary>
        /// 判断单机考试的垫卷文件
        /// </summary>
        /// <param name="stubfile"></param>
        /// <returns></returns>
        public static double JudgeByStubOnly(string stubfile)
        {
            // Scores the same way as JudgeByStub, but loads and writes no paper document, leaves
            // the student's online state unchanged and ignores attachments. Only the score row and
            // the optional error log are persisted.
            double fScore = 0.0;        //学生单题成绩
            double fResult = 0.0;        //学生单题得分
            XmlDocument stubdom = new XmlDocument();
            List<string> errlogs = new List<string>();
            ResultEntity stdntResult = new ResultEntity();
            string paperPath = Path.GetDirectoryName(stubfile);

            try
            {
                // Uses the same two-step load as JudgeByStub: CryptoFile first, then plain XML on
                // any exception.
                try
                {
                    stubdom = CryptoFile.Read(stubfile);
                }
                catch
                {
                    stubdom.LoadXml(File.ReadAllText(stubfile));
                }

                //获得垫卷文件中试题和答案信息
                XmlNodeList subjects = stubdom.SelectNodes("//Subject");
                stdntResult.SchoolId = SysEnv.ProdID;
                stdntResult.ExamId = stubdom.DocumentElement.Attributes["ExamId"].Value;               //考试标识
                stdntResult.ExamneeId = stubdom.DocumentElement.Attributes["ExamneeId"].Value;             //学生标识
                stdntResult.StoreId = stubdom.DocumentElement.Attributes["StoreId"].Value;               //题库标识
                // Each call takes a fresh time stamp. Judging one stub twice in different seconds
                // therefore leaves two Rslt_List rows rather than replacing one.
                stdntResult.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

                //按学生每题的答案进行单题评判
                foreach (XmlNode node in subjects)
                {
                    string fId = node.Attributes["QuesId"].Value;
                    string sAnswer = Func.ToDBC(node.Attributes["Answer"].Value);    //学生答案
                    string cAnswer = Func.ToDBC(node.Attributes["Key"].Value);//正确答案
                    string stuScore = node.Attributes["Score"].Value.Trim();
                    string fType = node.Attributes["QuesType"].Value.Trim();

                    // As in JudgeByStub, fResult starts from the stub's recorded Result. An
                    // unrecognised QuesType is logged with that value.
                    fResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                    fScore = Func.ConvertToDouble(node.Attributes["Score"].Value);

                    switch (fType)
                    {
                        case "1":
                            fResult = sAnswer.ToUpper() == cAnswer.ToUpper() ? fScore : 0.0;
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.SingleScore += fResult;
                            break;
                        case "2": //多选题
                            fResult = JudgerEngine.CompareMultSelectAnswer(sAnswer, cAnswer) ? fScore : 0.0;
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.MultiScore += fResult;
                            break;
                        case "3": //判断题
                            // The key is compared as stored, so only the student side goes through
                            // ConvertJudgeResult.
                            sAnswer = Func.ConvertJudgeResult(sAnswer);
                            fResult = sAnswer == cAnswer ? fScore : 0.0;
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.JudgeScore += fResult;
                            break;
                        case "4": //填空题

                            fResult = JudgerEngine.JudgeBlank(cAnswer, sAnswer, stuScore, node.Attributes["Param"].Value);
                            node.Attributes["Result"].Value = fResult.ToString();
                            stdntResult.FillScore += fResult;
                            break;
                        case "5": //操作题
                            //框架是基础，但界面和具体实现要根据界面和具体题型进行调整
                            OprateStepJudge(node, stdntResult.StoreId, paperPath);
                            // Result and Answer are read back from the node that OprateStepJudge
                            // updated; an error message in Answer is what gets logged.
                            fResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                            sAnswer = node.Attributes["Answer"].Value;
                            stdntResult.OprateScore += fResult;
                            break;
                        case "6" :
                            fResult = JudgerEngine.JudgeReply(cAnswer, sAnswer, stuScore);
                            stdntResult.ReplyScore += fResult;
                            break;
                        case "7": //输入题
                            fResult = JudgerEngine.InputJudge(cAnswer, sAnswer, stuScore);
                            stdntResult.InputScore += fResult;
                            break; 
                        default:
                            break;
                    }
                    // A statement is queued for every subject; none run unless ErrLogFlag is set
                    // after the score is saved.
                    errlogs.Add(JudgerEngine.genErrLogSql(stdntResult, fId, sAnswer, fScore, fResult));
                }
                //保存成绩
                saveResult(stdntResult);

                try
                {
                    if (SysEnv.ErrLogFlag)
                    {
                        //把错题保存到库
                        QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(stdntResult.StoreId);
                        myQuestionStoreDAC.ExecCommand(errlogs.ToArray());
                    }
                }
                catch
                {
                }


            }
            catch (Exception ex)
            {
                string msg = String.Format("答卷处理逻辑错误,异常消息为:{0}", ex.Message);
                throw new Exception(msg, ex);
            }
            // The total is rounded to two decimals; persisted columns hold one decimal.
            return Math.Round(stdntResult.TotalScore, 2);
        }



        /// <summary>
        /// 客户端在考试完成之后，将答卷文件发给服务端，服务端
        /// 根据客户端的答卷文件，进行计算然后保存然后更新客户端
        /// 的答卷文件
        /// FromPaper是对客户的提交的答卷xml进行评判审核
        /// </summary>
        /// <returns></returns>
        public static double JudgeByPaper(string paperFile)
        {
            // Judges a paper file submitted by a client, writes Result attributes into it, saves
            // the score and writes the graded copy. Unlike the stub paths, this method has no
            // outer catch, so exceptions reach the caller unwrapped.
            ResultEntity stdntResult = new ResultEntity();

            double fScore = 0d;
            string paperPath = Path.GetDirectoryName(paperFile);

            // If ReadPaper yields null, the method returns 0 without touching the database or
            // writing any file.
            XmlDocument paper = CryptoFile.ReadPaper(paperFile);
            if (paper == null) return 0d;

            XmlNamespaceManager nsm = new XmlNamespaceManager(paper.NameTable);
            nsm.AddNamespace("mxh", ExamProductor.PAPER_NAMESPACE);

            XmlNodeList subjects = paper.SelectNodes("//Subject");
            stdntResult.SchoolId = SysEnv.ProdID;
            stdntResult.ExamId = paper.DocumentElement.Attributes["ExamId"].Value;         //考试标识
            stdntResult.ExamneeId = paper.DocumentElement.Attributes["ExamneeId"].Value;       //学生标识
            stdntResult.StoreId = paper.DocumentElement.Attributes["StoreId"].Value;   //题库标识

            //从文件名提取评卷时间标识
            stdntResult.TimeStamp = JudgerEngine.getTimeStamp(Path.GetFileName(paperFile));
            // The judge time comes from the file name through getTimeStamp, and an empty result
            // falls back to the current time. If the returned stamp equals the one this method
            // puts into the output name, re-judging that output writes the same file name and
            // JudgeDate, which replaces the earlier row instead of adding one.
            if (stdntResult.TimeStamp == string.Empty)
                stdntResult.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

            List<string> errlogs = new List<string>();
            foreach (XmlNode node in subjects)
            {
                string cAnswer = Func.ToDBC(node.Attributes["Key"].Value); //在Key属性中保存了正确答案
                string sAnswer = Func.ToDBC(node.Attributes["Answer"].Value);    //学生答案
                string fId = node.Attributes["QuesId"].Value.Trim();
                string stuScore = node.Attributes["Score"].Value.Trim();
                string fType = node.Attributes["QuesType"].Value.Trim();

                //单选题、判断题只需要比较字符即可得出最后的得分
                if (fType == "1")
                {
                    // Result is set to the trimmed Score string as given, not a reformatted
                    // number. For example, Score " 2 " becomes "2", and the subtotal reparses it.
                    node.Attributes["Result"].Value = sAnswer.ToUpper() == cAnswer.ToUpper() ? stuScore : "0";
                    stdntResult.SingleScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "2")
                {
                    if (JudgerEngine.CompareMultSelectAnswer(sAnswer, cAnswer))
                    {
                        node.Attributes["Result"].Value = stuScore;
                    }
                    else
                    {
                        node.Attributes["Result"].Value = "0";
                    }
                    stdntResult.MultiScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "3")
                {
                    // Here both the key and the answer go through ConvertJudgeResult, so either
                    // form of the key compares correctly.
                    cAnswer = Func.ConvertJudgeResult(cAnswer);
                    if (cAnswer == Func.ConvertJudgeResult(sAnswer))
                    {
                        node.Attributes["Result"].Value = stuScore;
                    }
                    else node.Attributes["Result"].Value = "0";
                    stdntResult.JudgeScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "4")  //填空题
                {
                    fScore = JudgerEngine.JudgeBlank(cAnswer, sAnswer, stuScore, node.Attributes["Param"].Value);
                    stdntResult.FillScore += fScore;
                    // Computed scores are written with one decimal, so 2.5 becomes "2.5" and 2
                    // becomes "2.0". Types 1–3 keep the Score text as given.
                    node.Attributes["Result"].Value = fScore.ToString("f1");
                }
                else if (fType == "5") //操作题
                {
                    //框架是基础，但界面和具体实现要根据界面和具体题型进行调整
                    OprateStepJudge(node, stdntResult.StoreId, paperPath);
                    // After operation judging, Answer may have been replaced with an error
                    // message, and that is what gets logged.
                    sAnswer = node.Attributes["Answer"].Value;
                    stdntResult.OprateScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "6") //询问题
                {
                    fScore = JudgerEngine.JudgeReply(cAnswer, sAnswer, stuScore);
                    stdntResult.ReplyScore += fScore;
                    node.Attributes["Result"].Value = fScore.ToString("f1");
                }
                else if (fType == "7") //输入题
                {
                    fScore = JudgerEngine.InputJudge(cAnswer, sAnswer, stuScore);
                    stdntResult.InputScore += fScore;
                    node.Attributes["Result"].Value = fScore.ToString("f1");
                }
                // The log uses the parsed full score and whatever Result the node now holds. For a
                // QuesType outside "1"–"7", that is the Result already in the file, and no
                // subtotal changes.
                errlogs.Add(JudgerEngine.genErrLogSql(stdntResult, fId,sAnswer ,
                    Func.ConvertToDouble(stuScore), Func.ConvertToDouble(node.Attributes["Result"].Value)));
            }

            //保存成绩
            //保存到指定文件
            saveResult(stdntResult);

            // The graded paper is written beside the input as Paper_{ExamneeId}({TimeStamp}).epp
            // only after the score is saved, so a save that throws leaves no file written.
            CryptoFile.Write(ref paper, paperPath + "\\Paper_" + stdntResult.ExamneeId + "(" + stdntResult.TimeStamp + ").epp");

            // Error-log failures are ignored; the score and the file are already stored.
            try
            {
                if (SysEnv.ErrLogFlag)
                {
                    //保存学生的错题
                    QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(stdntResult.StoreId);
                    myQuestionStoreDAC.ExecCommand(errlogs.ToArray());
                }
            }
            catch
            {
            }
            // The total is rounded to two decimals for the caller.
            return Math.Round(stdntResult.TotalScore, 2);
        }


        /// <summary>
        /// 客户端在考试完成之后，将答卷文件发给服务端，服务端
        /// 根据客户端的答卷文件，进行计算然后保存然后更新客户端
        /// 的答卷文件
        /// FromPaper是对客户的提交的答卷xml进行评判审核
        /// </summary>
        /// <returns></returns>
        public static double JudgeByPaperOnly(string paperFile)
        {
            // Loads a submitted paper like JudgeByPaper but scores it with the numeric switch used
            // by the stub paths. It does not write the graded paper back, so Result changes stay
            // in memory.
            ResultEntity stdntResult = new ResultEntity();
            double fScore = 0.0;        //学生单题成绩
            double fResult = 0.0;        //学生单题得分
            string paperPath = Path.GetDirectoryName(paperFile);

            XmlDocument paper = CryptoFile.ReadPaper(paperFile);
            // A null read returns 0 with nothing saved.
            if (paper == null) return 0d;

            XmlNamespaceManager nsm = new XmlNamespaceManager(paper.NameTable);
            nsm.AddNamespace("mxh", ExamProductor.PAPER_NAMESPACE);

            XmlNodeList subjects = paper.SelectNodes("//Subject");
            stdntResult.SchoolId = SysEnv.ProdID;
            stdntResult.ExamId = paper.DocumentElement.Attributes["ExamId"].Value;         //考试标识
            stdntResult.ExamneeId = paper.DocumentElement.Attributes["ExamneeId"].Value;       //学生标识
            stdntResult.StoreId = paper.DocumentElement.Attributes["StoreId"].Value;   //题库标识


            //从文件名提取评卷时间标识
            stdntResult.TimeStamp = JudgerEngine.getTimeStamp(Path.GetFileName(paperFile));
            if (stdntResult.TimeStamp == string.Empty)
                stdntResult.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

            List<string> errlogs = new List<string>();
            foreach (XmlNode node in subjects)
            {
                string fId = node.Attributes["QuesId"].Value;
                string sAnswer = Func.ToDBC(node.Attributes["Answer"].Value);    //学生答案
                string cAnswer = Func.ToDBC(node.Attributes["Key"].Value);//正确答案
                string stuScore = node.Attributes["Score"].Value.Trim();
                string fType = node.Attributes["QuesType"].Value.Trim();


                // The file's existing Result is the starting fResult, which an unknown QuesType
                // keeps for the log.
                fResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                fScore = Func.ConvertToDouble(node.Attributes["Score"].Value);

                switch (fType)
                {
                    case "1":
                        fResult = sAnswer.ToUpper() == cAnswer.ToUpper() ? fScore : 0.0;
                        node.Attributes["Result"].Value = fResult.ToString();
                        stdntResult.SingleScore += fResult;
                        break;
                    case "2": //多选题
                        fResult = JudgerEngine.CompareMultSelectAnswer(sAnswer, cAnswer) ? fScore : 0.0;
                        node.Attributes["Result"].Value = fResult.ToString();
                        stdntResult.MultiScore += fResult;
                        break;
                    case "3": //判断题
                        // Only the student's answer is normalized; the key must already match that
                        // form.
                        sAnswer = Func.ConvertJudgeResult(sAnswer);
                        fResult = sAnswer == cAnswer ? fScore : 0.0;
                        node.Attributes["Result"].Value = fResult.ToString();
                        stdntResult.JudgeScore += fResult;
                        break;
                    case "4": //填空题

                        fResult = JudgerEngine.JudgeBlank(cAnswer, sAnswer, stuScore, node.Attributes["Param"].Value);
                        node.Attributes["Result"].Value = fResult.ToString();
                        stdntResult.FillScore += fResult;
                        break;
                    case "5": //操作题
                        //框架是基础，但界面和具体实现要根据界面和具体题型进行调整
                        OprateStepJudge(node, stdntResult.StoreId, paperPath);
                        fResult = Func.ConvertToDouble(node.Attributes["Result"].Value);
                        sAnswer = node.Attributes["Answer"].Value;
                        stdntResult.OprateScore += fResult;
                        break;
                    case "6":
                        fResult = JudgerEngine.JudgeReply(cAnswer, sAnswer, stuScore);
                        stdntResult.ReplyScore += fResult;
                        break;
                    case "7": //输入题
                        fResult = JudgerEngine.InputJudge(cAnswer, sAnswer, stuScore);
                        stdntResult.InputScore += fResult;
                        break; 
                    default:
                        break;
                }
                // One statement per subject is queued for the optional error log.
                errlogs.Add(JudgerEngine.genErrLogSql(stdntResult, fId, sAnswer, fScore, fResult));
            }
            //保存成绩
            saveResult(stdntResult);

            try
            {
                if (SysEnv.ErrLogFlag)
                {
                    //保存学生的错题
                    QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(stdntResult.StoreId);
                    myQuestionStoreDAC.ExecCommand(errlogs.ToArray());
                }
            }
            catch
            {
            }
            // The total is rounded to two decimals.
            return Math.Round(stdntResult.TotalScore, 2);
        }

        /// <summary>
        /// 根据PNumber 获得试卷文件然后计算成绩
        /// </summary>
        /// <param name="paperFile"></param>
        /// <param name="dsQues"></param>
        /// <returns></returns>
        private static double JudgeByPaper(string paperFile,DataSet dsQues)
        {
            // Judges a paper against question-bank rows from ReadQuestionStore instead of trusting
            // the key stored in the paper. BatchJudgeByPaper calls it for each
            // "studentId|timeStamp" entry.
            double fScore;			//学生单题成绩
            string quesId;


            ResultEntity stdntResult = new ResultEntity();

            string paperPath = Path.GetDirectoryName(paperFile);
            XmlDocument paper = CryptoFile.ReadPaper(paperFile);
            // A paper that reads as null scores 0 with nothing saved.
            if (paper == null) return 0d;

            XmlNamespaceManager nsm = new XmlNamespaceManager(paper.NameTable);
            nsm.AddNamespace("mxh", ExamProductor.PAPER_NAMESPACE);
            
            XmlNodeList subjects = paper.SelectNodes("//Subject");
            stdntResult.SchoolId = SysEnv.ProdID;
            stdntResult.ExamId = paper.DocumentElement.Attributes["ExamId"].Value;         //考试标识
            stdntResult.ExamneeId = paper.DocumentElement.Attributes["ExamneeId"].Value;       //学生标识
            stdntResult.StoreId = paper.DocumentElement.Attributes["StoreId"].Value;   //题库标识

            //从文件名提取评卷时间标识
            stdntResult.TimeStamp = JudgerEngine.getTimeStamp(Path.GetFileName(paperFile));
            // The time stamp is taken from the file name, falling back to the current time, as in
            // JudgeByPaper.
            if (stdntResult.TimeStamp == string.Empty)
                stdntResult.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");


            List<string> errlogs = new List<string>();
            foreach (XmlNode node in subjects)
            {
                string cAnswer = Func.ToDBC(node.Attributes["Key"].Value); //在Key属性中保存了正确答案
                
                string sAnswer = Func.ToDBC(node.Attributes["Answer"].Value);    //学生答案
                quesId = node.Attributes["QuesId"].Value.Trim();
                string stuScore = node.Attributes["Score"].Value.Trim();
                string fType = node.Attributes["QuesType"].Value.Trim();

                // Finds this question's bank row in the first table, which is expected to hold the
                // "question" query. The id is inserted unquoted into the filter expression, so a
                // non-numeric id can fail to parse or match.
                DataRow[] drs = dsQues.Tables[0].Select(string.Format("QuesId={0}", quesId));
                // A question missing from the bank is skipped entirely: it earns nothing, is not
                // logged, and keeps its old Result in the saved paper.
                if (drs.Length == 0) continue;

                //解决英语考试中选择题的判题问题
                //原因是选择题有可能保存的是文本
                //现在统一使用关键字属性中保存的内容
                //但产生问题，是改变了试卷中的原有key
                //在阅卷情况下，展现的关键字和实际的试题的关键字不符
                //需要进行重新赋值
                cAnswer = drs[0]["QuesKey"].ToString().Trim();
                // The bank key overwrites the node's Key so that the saved paper shows the key
                // actually used for judging.
                node.Attributes["Key"].Value = cAnswer;
                
                
                //单选题、判断题只需要比较字符即可得出最后的得分
                if (fType == "1")
                {
                    // A match copies the Score text verbatim into Result; the subtotal reparses
                    // it.
                    node.Attributes["Result"].Value = sAnswer.ToUpper() == cAnswer.ToUpper() ? stuScore : "0";
                    stdntResult.SingleScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "2") //多选题
                {
                    if (JudgerEngine.CompareMultSelectAnswer(sAnswer, cAnswer))
                    {
                        node.Attributes["Result"].Value = stuScore;
                    }
                    else
                    {
                        node.Attributes["Result"].Value = "0";
                    }
                    stdntResult.MultiScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                //判断题
                else if (fType == "3")
                {
                    cAnswer = Func.ConvertJudgeResult(cAnswer);
                    if (cAnswer == Func.ConvertJudgeResult(sAnswer))
                    {
                        node.Attributes["Result"].Value = stuScore;
                    }
                    else node.Attributes["Result"].Value = "0";
                    stdntResult.JudgeScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "4") //填空题
                {
                    // The blank's judging parameter comes from the bank's Option1 column rather
                    // than the paper's Param attribute.
                    fScore = JudgerEngine.JudgeBlank(cAnswer, sAnswer, stuScore, drs[0]["Option1"].ToString().Trim());
                    stdntResult.FillScore += fScore;
                    node.Attributes["Result"].Value = fScore.ToString("f1");
                }
                else if (fType == "5") //操作题
                {
                    //框架是基础，但界面和具体实现要根据界面和具体题型进行调整
                    JudgerEngine.OprateStepJudge(node, drs[0]["Option1"].ToString().Trim(), paperPath + "\\" + quesId + "\\" + drs[0]["ImagePath"].ToString().Trim(),dsQues.Tables["oprateQuestion"]);
                    // The call above passes the bank's Option1, the work file
                    // paperPath\quesId\ImagePath and the oprateQuestion table, instead of the
                    // cached per-store steps used by the other paths. The node's Result is read
                    // back afterwards.
                    stdntResult.OprateScore += Func.ConvertToDouble(node.Attributes["Result"].Value);
                }
                else if (fType == "6") //询问题
                {
                    // Reply questions are not re-judged here. The score is whatever Result the
                    // paper already holds, so a value entered earlier is kept.
                    fScore = Func.ConvertToDouble( node.Attributes["Result"].Value); 
                    stdntResult.ReplyScore += fScore ;
                }
                else if (fType == "7") //输入题
                {
                    // Input questions are judged again from the bank key, and the result is
                    // written with one decimal.
                    fScore = JudgerEngine.InputJudge(cAnswer, sAnswer, stuScore);
                    stdntResult.InputScore +=fScore;
                    node.Attributes["Result"].Value = fScore.ToString("f1");
                }
                // Logs with the parsed full score and the Result now on the node.
                errlogs.Add(JudgerEngine.genErrLogSql(stdntResult, quesId, sAnswer,
                    Func.ConvertToDouble(stuScore), Func.ConvertToDouble(node.Attributes["Result"].Value)));
            }

            //保存成绩

            saveResult(stdntResult);
            //保存到原来的文件
            CryptoFile.Write(ref paper, paperPath + "\\Paper_" + stdntResult.ExamneeId + "(" + stdntResult.TimeStamp + ").epp");

            try
            {
                if (SysEnv.ErrLogFlag)
                {
                    //保存学生的错题
                    QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(stdntResult.StoreId);
                    myQuestionStoreDAC.ExecCommand(errlogs.ToArray());
                }
            }
            catch
            {
            }
            // The total is rounded to two decimals and returned to BatchJudgeByPaper, which
            // discards it.
            return Math.Round(stdntResult.TotalScore, 2);
        }



        /// <summary>
        /// 根据ExamId 得到storeId
        /// </summary>
        /// <param name="examId"></param>
        /// <returns></returns>
        private static string getStoreIdByExamId(string examId)
        {
            // Resolves the store through the exam's mode: Exam_List.ModeId is joined to Mode_List
            // to read StoreId.
            string cmdsql = "select b.StoreId from Exam_List as a inner join Mode_List as b on a.ModeId = b.ModeId where a.ExamId =@examId";
            object ret = DbMapper.ExecuteScalar(cmdsql, new SerialParameter[] { new SerialParameter("@examId", examId) });
            // When the query yields null, the exam id itself is used as the store id, and
            // QuestionStoreDac is then built with that value.
            if (ret == null) return examId; else return ret.ToString();
        }

        /// <summary>
        /// 查询试题库中的问题列表和操作题题目
        /// </summary>
        /// <returns></returns>
        private static DataSet ReadQuestionStore(string ExamId)
        {
            // The store id may fall back to the exam id when the exam has no mode row.
            string StoreId = getStoreIdByExamId(ExamId);


            QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(StoreId);
            // Both queries are loaded into one DataSet. Table order matters because JudgeByPaper
            // reads Tables[0] for questions and Tables["oprateQuestion"] for operation steps.
            string[] selSql = new string[]{ "select * from Store_Questions", 
            "select * from Store_OprateStep"};	//题库库中的选择题、计算题，操作题查询语句
            string[] tbNames = new string[]{"question","oprateQuestion"};

            //从题库库中查询试题
            return myQuestionStoreDAC.ExecuteQuery(selSql, tbNames);
        }


        /// <summary>
        /// 把学生的考试成绩保存
        /// </summary>
        /// <returns></returns>
        private static bool saveResult(string studentId, string examId, string timestamp, double scoreSingle, double scoreMany, double scoreJudge, double scoreCalking, double scoreOprate, double scoreApply, double scoreInput)
        {
            // Saves a score row from separate subtotals. Any exception is caught and reported only
            // as a false return, never rethrown.
            try
            {
                //计算总评分
                double scoreTotal = scoreSingle + scoreMany + scoreCalking + scoreJudge + scoreApply + scoreOprate;

                //返回标志
                bool flag = false;
                DataSet DS;
                //学号
                string schoolNumber;
                string name;
                string ename;
                string loginTime;
                int utime;

                // Student name, school number, login time, used time and exam name are looked up
                // by exam and student. With no matching Stdnt_ExamInfo row, nothing is written and
                // false is returned.
                DS = DbMapper.ExecuteQuery(new string[] { "select a.SchoolId,a.Name,b.LoginTime,b.UsedTime,c.ExamName from Stdnt_BaseInfo a inner join Stdnt_ExamInfo b on a.StudentId=b.StudentId inner join Exam_List c on b.ExamId=c.ExamId where b.ExamId=@examId and b.StudentId=@studentId" },
                    new string[] { "Stdnt_ExamInfo" }, new SerialParameter[] { new SerialParameter("@examId", examId), new SerialParameter("@studentId", studentId) });
                if (DS.Tables[0].Rows.Count > 0)
                {
                    schoolNumber = DS.Tables[0].Rows[0]["SchoolId"].ToString();
                    name = DS.Tables[0].Rows[0]["Name"].ToString();
                    ename = DS.Tables[0].Rows[0]["ExamName"].ToString();
                    loginTime = DS.Tables[0].Rows[0]["LoginTime"].ToString();
                    // UsedTime is converted to int before binding to UseTime.
                    utime = Func.ConvertToInt32(DS.Tables[0].Rows[0]["UsedTime"].ToString());


                    //在本地题库中保存学生的得分情况
                    SerialParameter[] myParams = new SerialParameter[]
                    {
                        new SerialParameter("@p0",schoolNumber), 
                        new SerialParameter("@p1",studentId), 
                        new SerialParameter("@p20",name),
                        new SerialParameter("@p21",examId),
                        new SerialParameter("@p22", ename),
                        new SerialParameter("@p23",loginTime),
                        new SerialParameter("@p24", utime),
                        new SerialParameter("@date",timestamp),
                        new SerialParameter("@p3",scoreSingle.ToString("f1")),
                        new SerialParameter("@p4",scoreMany.ToString("f1")),
                        new SerialParameter("@p5",scoreCalking.ToString("f1")),
                        new SerialParameter("@p6",scoreJudge.ToString("f1")),
                        new SerialParameter("@p7",scoreOprate.ToString("f1")),
                        new SerialParameter("@p8", scoreApply.ToString("f1")), 
                        new SerialParameter("@p9",scoreTotal.ToString("f1")),
                        new SerialParameter("@p10",scoreInput.ToString("f1"))
                    };
                    // The parameters map scoreCalking to Calking and scoreApply to Apply. @p10
                    // (input) goes to Input and @p9 (total) goes to TotalScore, so the values list
                    // order differs from the parameter numbering.
                    string sql = "insert into Rslt_List(SchoolId,StudentId,Name,ExamId,ExamName,LoginTime,UseTime,JudgeDate,Single,Multi,Calking,Judge,Oprate,Apply,Input,TotalScore)  values(@p0,@p1,@p20,@p21,@p22,@p23,@p24,@date,@p3,@p4,@p5,@p6,@p7,@p8,@p10,@p9)";

                    //先删除原来的成绩数据
                    DbMapper.ExecCommand("delete from Rslt_List where ExamId = @examId and StudentId = @studentId and JudgeDate = @judgeDate",
                        new SerialParameter[]
                        {
                            new SerialParameter("@examId", examId),
                            new SerialParameter("@studentId", studentId),
                            new SerialParameter("@judgeDate", timestamp)
                        });
                    // Returns true only if the insert reports an affected row. The preceding
                    // delete removes any row with the same exam, student and JudgeDate, so saving
                    // again with the same time stamp replaces the row instead of duplicating it.
                    flag = DbMapper.ExecCommand(sql, myParams) > 0;
                
                }

                return flag;

            }
            catch (Exception ex)
            {
                String msg = String.Format("保存成绩出错,异常消息为:{0}", ex.Message);

                // The formatted message is built but the caller only sees false.
                return false;
            }
        }

        /// <summary>
        /// 保存学生考试成绩
        /// </summary>
        /// <param name="result">学生评卷结果实体</param>
        /// <returns></returns>
        public static bool saveResult(ResultEntity result)
        {
            // Persists a judged ResultEntity and also fills its SchoolId, ExaneeName and ExamName,
            // so the caller's entity changes. Errors are rethrown wrapped, unlike the overload
            // above.
            try
            {

                bool flag = false;
                DataSet DS;
             
                DS = DbMapper.ExecuteQuery(new string[] { "select a.SchoolId,a.Name,c.ExamName from Stdnt_BaseInfo a inner join Stdnt_ExamInfo b on a.StudentId=b.StudentId inner join Exam_List c on b.ExamId=c.ExamId where b.ExamId=@examId and b.StudentId=@studentId" },
                    new string[] { "Stdnt_ExamInfo" }, new SerialParameter[] { new SerialParameter("@examId", result.ExamId), new SerialParameter("@studentId", result.ExamneeId) });
                // Only the first matching row is used if the join returns several.
                if (DS.Tables[0].Rows.Count > 0)
                {
                    result.SchoolId = DS.Tables[0].Rows[0]["SchoolId"].ToString();
                    result.ExaneeName = DS.Tables[0].Rows[0]["Name"].ToString();
                    result.ExamName = DS.Tables[0].Rows[0]["ExamName"].ToString();
                }
                else
                {
                    // With no matching student and exam row, the names become empty strings and
                    // the row is still inserted, so an unregistered examinee still gets a score
                    // record.
                    result.SchoolId = "";
                    result.ExaneeName = "";
                    result.ExamName = "";
                }
                // FillScore is stored in the Calking column and ReplyScore in Apply. All scores
                // are sent as one-decimal strings; for example, 7.26 becomes "7.3".
                SerialParameter[] myParams = new SerialParameter[]
                    {
                        new SerialParameter("@p0",result.SchoolId), 
                        new SerialParameter("@p1",result.ExamneeId), 
                        new SerialParameter("@p20",result.ExaneeName),
                        new SerialParameter("@p21",result.ExamId),
                        new SerialParameter("@p22", result.ExamName),
                        new SerialParameter("@date",result.TimeStamp),
                        new SerialParameter("@p3",result.SingleScore.ToString("f1")),
                        new SerialParameter("@p4",result.MultiScore.ToString("f1")),
                        new SerialParameter("@p5",result.FillScore.ToString("f1")),
                        new SerialParameter("@p6",result.JudgeScore.ToString("f1")),
                        new SerialParameter("@p7",result.OprateScore.ToString("f1")),
                        new SerialParameter("@p8", result.ReplyScore.ToString("f1")), 
                        new SerialParameter("@p9",result.TotalScore.ToString("f1")),
                        new SerialParameter("@p10",result.InputScore.ToString("f1"))
                    };

                // This insert omits LoginTime and UseTime, which the other overload fills.
                string sql = "insert into Rslt_List(SchoolId,StudentId,Name,ExamId,ExamName,JudgeDate,Single,Multi,Calking,Judge,Oprate,Apply,Input,TotalScore)  values(@p0,@p1,@p20,@p21,@p22,@date,@p3,@p4,@p5,@p6,@p7,@p8,@p10,@p9)";

                //先删除原来的成绩数据
                DbMapper.ExecCommand("delete from Rslt_List where ExamId = @examId and StudentId = @studentId and JudgeDate = @judgeDate",
                    new SerialParameter[]
                    {
                        new SerialParameter("@examId", result.ExamId),
                        new SerialParameter("@studentId", result.ExamneeId),
                        new SerialParameter("@judgeDate", result.TimeStamp)
                    });
                // The row is deleted and then inserted, keyed by ExamId, StudentId and JudgeDate.
                // The same TimeStamp replaces the earlier row, and a new TimeStamp adds another.
                flag = DbMapper.ExecCommand(sql, myParams) > 0;

                return flag;
            }
            catch (Exception ex)
            {
                // Wraps the failure with a prefixed message and keeps the original as the inner
                // exception.
                throw new Exception(String.Format("保存成绩出错,异常消息为:{0}", ex.Message), ex);
            }
        }
        /// <summary>
        /// 更改考试人的状态
        /// </summary>
        /// <param name="studentId"></param>
        /// <param name="examId"></param>
        private static void UpdateStudentState(string studentId, string examId)
        {
            string sql;
            // The SQL dialect comes from SysEnv.DataSourse. "MYSQL", compared case-sensitively,
            // uses now(); any other value uses SQLite's datetime('now','localtime'). Both set
            // LeaveTime and OnlineState for this student in this exam.
            if (SysEnv.DataSourse == "MYSQL")
            {
                sql = "update Stdnt_ExamInfo set LeaveTime=now(),OnlineState='9' where StudentId=@studentId and ExamId = @examId";
            }
            else
            {
                 sql = "update Stdnt_ExamInfo set LeaveTime=datetime('now','localtime'),OnlineState='9' where StudentId=@studentId and ExamId = @examId";
            }
            // The affected-row count is ignored, so an unknown student or exam passes silently.
            DbMapper.ExecCommand(sql, new SerialParameter[]
                {
                    new SerialParameter("@studentId", studentId),
                    new SerialParameter("@examId", examId)
                });
        }

        /// <summary>
        /// 操作题判题流程
        /// quesId---学生考试的题目ID
        /// knowRange--操作题题目类型 ，Window、WORD.......
        /// fName---学生操作的题目ID文件
        /// </summary>
        /// <param name="node">学生答卷</param>
        /// <param name="storeId">题库编号</param>
        /// <param name="paperPath">学生路径</param>
        private static void OprateStepJudge(XmlNode node, string storeId, string paperPath)
        {
            // These attribute reads sit outside the try, so a subject missing QuesId, KnowRange or
            // Image throws to the caller instead of scoring 0.
            string quesId = node.Attributes["QuesId"].Value;
            string knowRange = node.Attributes["KnowRange"].Value;
            // The student's work file is expected at paperPath\QuesId\Image.
            string fName = paperPath + "\\" + quesId + "\\" + node.Attributes["Image"].Value;
            string[] answerCode;
            // Param1 to Param8 fix the second dimension of paramValues; a further parameter column
            // would have to be added here.
            string[] paramNames = new string[] { "Param1", "Param2", "Param3", "Param4", "Param5", "Param6", "Param7", "Param8" };
            string[,] paramValues;
            int[] scores;

            try
            {
                //OprateCode--评分点编号
                //Param1--评分点参数
                //Param2--评分点参考值
                //Param3--评分点二级参考值
                //Param4--评分点参考值类型 
                //Param5--关系
                //Param6--关系参考类型
                //Param7--二级关系
                //Param8--对话框参考值
                DataRow[] drs = getOprateStep(storeId, quesId);
                // With no step rows, the node is left as it was, so the caller reads back the
                // Result already in the file.
                if (drs.Length != 0)
                {
                    // There is one row per scoring step, and index i is shared across all three
                    // arrays. For three steps, paramValues is 3×8, and answerCode and scores each
                    // hold three entries.
                    paramValues = new string[drs.Length, paramNames.Length];
                    answerCode = new string[drs.Length];
                    scores = new int[drs.Length];

                    for (int i = 0; i < drs.Length; i++)
                    {
                        answerCode[i] = drs[i]["OprateCode"].ToString();
                        // Step scores are held as int values converted from the HasScore column.
                        scores[i] = Func.ConvertToInt32(drs[i]["HasScore"].ToString());
                        for (int j = 0; j < paramNames.Length; j++)
                            paramValues[i, j] = drs[i][paramNames[j]].ToString();
                    }
                    // KnowRange picks the helper: "1" Windows, "2" Word, "3" Excel, "4"
                    // PowerPoint, "5" Access and "6" Internet. Any other value leaves the node
                    // unchanged. Callers read the node's Result and Answer after this returns.
                    if (knowRange.Equals("1"))
                    {
                        WindowsAssist windowsAssist = new WindowsAssist();
                        windowsAssist.OperationWindows(node, paramValues, answerCode, scores, fName);

                    }
                    else if (knowRange.Equals("2"))
                    {
                        WordAssist wordAssist = new WordAssist();
                        wordAssist.OperationWord(node, paramValues, answerCode, scores, fName);

                    }
                    else if (knowRange.Equals("3"))
                    {
                        ExcelAssist excelAssist = new ExcelAssist();
                        excelAssist.OperationExcel(node, paramValues, answerCode, scores, fName);
                    }
                    else if (knowRange.Equals("5"))
                    {
                        AccessAssist accessAssist = new AccessAssist();
                        accessAssist.OperationAccess(node, paramValues, answerCode, scores, fName);
                    }
                    else if (knowRange.Equals("4"))
                    {
                        PowerPointAssist pptAssist = new PowerPointAssist();
                        pptAssist.OperationPPT(node, paramValues, answerCode, scores, fName);

                    }
                    else if (knowRange.Equals("6"))
                    {
                        InternetAssist internetAssist = new InternetAssist();
                        internetAssist.OperationInternet(node, paramValues, answerCode, scores, fName);
                    }
                }
            }
            catch (Exception ex)
            {
                //评判出错：本题记 0 分，答案中记下出错原因
                node.Attributes["Result"].Value = "0";
                // The error text goes into Answer, so it appears in the saved paper and the error
                // log.
                node.Attributes["Answer"].Value = "错误:" + ex.Message;
            }
        }

        /// <summary>
        /// 从缓冲池获得垫卷的操作题题库底稿
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="quesId"></param>
        /// <returns></returns>
        private static System.Data.DataRow[] getOprateStep(string storeId, string quesId)
        {
            DataTable table = null;
            //从DataSet池查询
            if (pool.Contains(storeId))
            {
                // The cast matches what this method stores in the pool.
                table = (DataTable)pool[storeId];
                // A key that maps to null is reloaded and its entry replaced.
                if (table == null)
                {
                    table = getOprateStep(storeId);
                    pool[storeId] = table;
                }
            }
            else
            {
                table = getOprateStep( storeId);
                // Add is reached only after Contains returned false, so the key is new at that
                // point.
                pool.Add(storeId, table);
            }

            // The filter inserts quesId unquoted; for example, "12" selects the step rows whose
            // QuesId equals 12, in table order.
            return table.Select(string.Format("QuesId={0}", quesId));

        }

        /// <summary>
        /// 查询试题库中的问题列表和操作题题目
        /// </summary>
        /// <returns></returns>
        private static DataTable getOprateStep(string storeId)
        {
            // Loads every operation step of the store in one query; filtering by question happens
            // later on the cached table.
            QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(storeId);
            string sql = string.Format("select * from Store_OprateStep");	//题库库中的选择题、计算题，操作题查询语句

            //从题库库中查询试题
            DataSet myDataSet = myQuestionStoreDAC.ExecuteQuery(sql, "Store_OprateStep");

            // The first table is the one just named Store_OprateStep.
            return myDataSet.Tables[0];

        }

        /// <summary>
        /// 扫描学生目录下的所有客观题答卷记录
        /// 然后进行解析统计考试结果
        /// 直接提交到服务器
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="examId"></param>
        /// <param name="studentId"></param>
        /// <returns></returns>
        public static int EvalPaper(string storeId, string examId, string studentId)
        {
            // Rebuilds Rslt_Questions entries from saved papers in the student's folder. It
            // returns the value from the last successful ExecCommand, or 0 when there are no files
            // or every execution fails.
            int flag = 0;

            // The folder is SysEnv.AppPath\ExamPage\{examId}\{studentId}; Directory.GetFiles
            // throws if it does not exist.
            string quesLogPath = SysEnv.AppPath + string.Format("\\ExamPage\\{0}\\{1}", examId, studentId);
            // The pattern Paper*.epp matches both Paper_{id}.epp and time-stamped
            // Paper_{id}({stamp}).epp files, so every saved judging contributes statements.
            string[] subjectFiles = Directory.GetFiles(quesLogPath, "Paper*.epp");

            List<string> errlogs = new List<string>();
            // The list starts with a delete of this student's earlier rows for the exam, so a
            // rerun rebuilds them rather than adding to them.
            errlogs.Add(string.Format("delete from Rslt_Questions where examId='{0}' and StudentId='{1}'",examId,studentId));

            QuestionStoreDac myQuestionStoreDAC = new QuestionStoreDac(storeId);
            foreach (string sf in subjectFiles)
            {
                XmlDocument doc = CryptoFile.ReadPaper(sf);
                
                // A paper that reads as null ends the loop, so later files are not processed.
                if (doc == null) break;

                XmlNodeList quesNodeList = doc.SelectNodes("//Subject");
                foreach (XmlNode quesNode in quesNodeList)
                {
                    string quesId = quesNode.Attributes["QuesId"].Value.Trim();
                    string quesAnswer = Func.ToDBC(quesNode.Attributes["Answer"].Value);
                    string score = quesNode.Attributes["Score"].Value.Trim();
                    string result = quesNode.Attributes["Result"].Value;

                    // One statement per subject, built from the trimmed id, the normalized answer,
                    // and the full score and recorded Result parsed to double.
                    errlogs.Add(JudgerEngine.genExamLogSql(examId, studentId, quesId,
                        quesAnswer,
                        Func.ConvertToDouble(score), 
                        Func.ConvertToDouble(quesNode.Attributes["Result"].Value)));
                }
                try
                {
                    // The list is not cleared between files, so each execution repeats the delete
                    // and every statement gathered so far. Exceptions are swallowed and leave flag
                    // at its previous value.
                    flag = myQuestionStoreDAC.ExecCommand(errlogs.ToArray());
                }
                catch
                {
                }
            }
            // Only the outcome of the last execution is reported.
            return flag;
        }
    }
}
