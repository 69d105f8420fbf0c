/*
 * Grades browser operation questions by checking flags on a question's XML item nodes and, for
 * save operations, by looking for the candidate's files in a given folder. OperationInternet is
 * the entry point: it sets the folder path, clears the shared verdict text, then calls
 * JudgeInternet once per operation code and adds that code's weight when it passes. JudgeInternet
 * reads the strPath set beforehand and appends to strResult, so OperationInternet must set both
 * first for each question. The weighted sum is scaled to the question's Score attribute and
 * written, with the verdict text, into the node's Result and Answer attributes.
 */
using System;
using System.Xml;
using System.IO;
using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 浏览器操作
    /// </summary>
    public class InternetAssist
    {
        /// <summary>
        /// Verdict text built up over one grading pass: each JudgeInternet call appends '正确|' per
        /// matching item, or one error message ending in '|', and OperationInternet writes the
        /// whole string to the Answer attribute.
        /// </summary>
        private string strResult;
        /// <summary>
        /// Candidate folder, ending in a backslash once OperationInternet has set it, so cases 6 to
        /// 9 can append a file name directly.
        /// </summary>
        private string strPath;

        public InternetAssist()
        {
        }

        /// <summary>
        /// 浏览器操作评分
        /// </summary>
        /// <param name="nodeQues">Xml结点</param>
        /// <param name="strParamValue">试题中的参数数组</param>
        /// <param name="strOprateCode">操作码</param>
        /// <param name="iScore">分值</param>
        /// <param name="strPat">考生保存文件的路径</param>
        public void OperationInternet(XmlNode nodeQues,string [,]strParamValue,string []strOprateCode,int []iScore,string strPat)
        {
            try
            {
                strPath = strPat;
                // Without the trailing backslash, strPath + para2 would join the file name onto
                // the folder name itself.
                if (!strPath.EndsWith("\\")) strPath = strPath + "\\";  
                // Cleared for each question; C# string concatenation treats null as empty, so the
                // first append needs no special case.
                strResult = null;   //记评分结果

                decimal decSum=0m;  //记总分
                decimal decFullScore=0m; //记试题的满分
                bool blJudge=false;

                // Index i lines up strOprateCode, iScore and the rows of strParamValue;
                // strParamValue needs at least eight columns and iScore at least as many entries
                // as there are codes, or indexing throws.
                for (int i = 0; i < strOprateCode.Length; i++)
                {
                    // The first character is dropped before the switch is matched, e.g. a code
                    // 'X6' becomes '6'; an empty code makes Substring throw, and that exception is
                    // rethrown below.
                    string strOperateCode = strOprateCode[i].Substring(1,strOprateCode[i].Length-1).Trim();
                    decFullScore = decFullScore + iScore[i];  //累加满分
                    blJudge=JudgeInternet(nodeQues,strOperateCode,strParamValue[i,0],strParamValue[i,1],strParamValue[i,2],
                        strParamValue[i,3],strParamValue[i,4],strParamValue[i,5],strParamValue[i,6],strParamValue[i,7]);
                    if (blJudge) decSum = decSum + iScore[i]; //累加得分
                }
                
                // The division is reached only with a positive sum. Example: weights {2,3}, only
                // the first passes, Score attribute 10: 2/5*10 = 4, saved as "4.00".
                if (decSum > 0m)
                {
                    //计算得分
                    decimal decResult = decSum / decFullScore * Func.ConvertToInt32(nodeQues.Attributes["Score"].Value);
                    //将分数换成标准两位小数的形式。
                    string strScoreConvert = decResult.ToString("f2");
                    //保存得分
                    nodeQues.Attributes["Result"].Value = strScoreConvert;
                    // Answer keeps the verdict text even with partial credit; Result and Answer
                    // must already exist on the node, because the attribute indexer yields null
                    // for a missing name.
                    nodeQues.Attributes["Answer"].Value = strResult;  
                }
                else
                {
                    // When nothing passes, or only zero weights pass, the score is a fixed "0.00"
                    // and no division is done.
                    nodeQues.Attributes["Result"].Value = "0.00";
                    nodeQues.Attributes["Answer"].Value = strResult;
                }
            }
            catch
            {
                // Any exception reaches the caller unchanged; nothing here turns a failure into a
                // zero score.
                throw;
            }
        }

        /// <summary>
        /// 浏览器操作的判定
        /// </summary>
        /// <param name="nodeQues">Xml结点</param>
        /// <param name="strOprateCode">操作码</param>
        /// <param name="para1">参数1</param>
        /// <param name="para2">参数2</param>
        /// <param name="para3">参数3</param>
        /// <param name="para4">参数4</param>
        /// <param name="para5">参数5</param>
        /// <param name="para6">参数6</param>
        /// <param name="para7">参数7</param>
        /// <param name="para8">参数8</param>
        /// <returns></returns>
        public bool JudgeInternet(XmlNode nodeQues, string strOprateCode, string para1, string para2, string para3, string para4, string para5, string para6, string para7, string para8)
        {
            bool blReturn=false;  //记返回结果
            // Every case scans these same Items/Item children; an item counts for code N when its
            // trimmed text has N as its second character and its first attribute equals "1".
            XmlNodeList xmlnodelist=nodeQues.SelectNodes("Items/Item");    
            string strVale;

            // Only codes 1, 2, 4, 5, 6, 7, 8 and 9 are handled; any other code leaves the switch,
            // returns false and adds nothing to strResult, while the caller still counts its
            // weight in the full score.
            switch (strOprateCode)
            {
                case "1":   //浏览网页
                    //循环查找结点
                    for (int i = 0; i < xmlnodelist.Count; i++)
                    {
                        strVale = xmlnodelist[i].InnerText.Trim();
                        // Together the two tests skip text shorter than two characters, which
                        // Substring(1, 1) needs.
                        if (strVale.Length < 1 || strVale.Length < 2) continue;

                        if (strVale.Substring(1, 1).ToString() != "1") continue;
                        if (xmlnodelist[i].Attributes.Count == 0) continue;

                        // Each matching item appends another '正确|', so two flagged items for one
                        // code put the word in twice.
                        if (xmlnodelist[i].Attributes[0].Value.ToString().Trim() == "1")
                        {
                            //结点值判断
                            blReturn=true;
                            strResult=strResult+"正确|";
                        }
                    }
                    // The error text is added once per code, only when no item matched.
                    if (!blReturn) strResult = strResult + "错误：没有浏览指定的网页|";
                    break;

                case "2":   //添加到收藏夹    
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length <1 || strVale.Length <2) continue;

                        // Same selection as case 1, keyed on the digit 2.
                        if (strVale.Substring(1,1).ToString() !=  "2") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;

                        if (xmlnodelist[i].Attributes[0].Value.Trim()=="1")
                        {
                            //结点值判断
                            blReturn=true;
                            strResult=strResult+"正确|";
                        }
                    }
                    if (!blReturn) strResult = strResult + "错误：没有把浏览过的网页保存到收藏夹|";
                    break;

                case "4":   //查看收藏夹
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length <1 || strVale.Length <2) continue;

                        if (strVale.Substring(1,1).ToString() !=  "4") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;

                        // Unlike cases 1, 2 and 5, the attribute is compared without Trim, so a
                        // value with surrounding spaces does not count.
                        if (xmlnodelist[i].Attributes[0].Value=="1")
                        {
                            //结点值判断
                            blReturn=true;
                            strResult=strResult+"正确|";
                        }
                    }
                    if (!blReturn) strResult = strResult + "错误：没有浏览收藏夹内的网页|";
                    break;

                case "5":   //删除浏览历史记录
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length < 1 || strVale.Length < 2) continue;

                        // Same selection as case 1, keyed on the digit 5.
                        if (strVale.Substring(1, 1).ToString() != "5") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;

                        if (xmlnodelist[i].Attributes[0].Value.Trim()=="1")
                        {
                            //结点值判断
                            blReturn=true;
                            strResult=strResult+"正确|";
                        }
                    }
                    if (!blReturn) { strResult = strResult + "错误：没有删除浏览网页的历史记录|"; }
                    break;

                case "6":   //保存文本文件
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length <1 || strVale.Length <2) continue;

                        if (strVale.Substring(1,1).ToString() != "6") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;

                        // As in case 4, the attribute is compared untrimmed.
                        if (xmlnodelist[i].Attributes[0].Value=="1")
                        {
                            //结点值判断
                            if (para2.IndexOf(".") < 0)
                            {
                                // A name without a dot gets '.txt' added, e.g. para2 'news' checks
                                // the folder's news.txt; a name with a dot is checked exactly as
                                // given. para2 must not be null, since IndexOf is called on it.
                                if (File.Exists(strPath + para2 + ".txt"))
                                {
                                    blReturn=true;
                                    strResult=strResult+"正确|";
                                }                                                                 
                            }
                            else
                            {
                                if (File.Exists(strPath + para2))
                                {
                                    blReturn=true;
                                    strResult=strResult+"正确|";
                                }
                            }
                        }
                    }
                    if (!blReturn) strResult = strResult + "错误：没有将浏览过的网页保存为指定的文本文件|";
                    break;

                case "7":   //保存Web档案
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length <1 || strVale.Length <2) continue;

                        // Of the eight parameters, cases 6 to 9 read only para2, as the expected
                        // file name.
                        if (strVale.Substring(1,1).ToString() != "7") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;
                        if (xmlnodelist[i].Attributes[0].Value.Trim()=="1")
                        {
                            //结点值判断
                            if (para2.IndexOf(".") < 0)
                            {
                                // A name without a dot accepts any extension: GetFiles(para2 +
                                // ".*") finds e.g. news.htm or news.mht in the folder itself, not
                                // in its subfolders.
                                DirectoryInfo dirStartup = new DirectoryInfo(strPath);
                                // A missing folder leaves the check failed instead of throwing.
                                if (dirStartup.Exists)
                                {
                                    FileInfo[] files = dirStartup.GetFiles(para2 + ".*");
                                    if (files.Length != 0)
                                    {
                                        blReturn = true;
                                        strResult=strResult+"正确|";
                                    }        
                                }                               
                            }
                            else
                            {
                                // A name with a dot must match one file exactly.
                                if (File.Exists(strPath + para2))
                                {
                                    blReturn=true;
                                    strResult=strResult+"正确|";
                                }
                            }
                        }
                    }
                    if (!blReturn) strResult = strResult + "错误：没有将浏览过的网页保存为Web网页全部|";
                    break;

                case "8":   //保存图片格式
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length <1 || strVale.Length <2) continue;

                        if (strVale.Substring(1,1).ToString() != "8") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;

                        if (xmlnodelist[i].Attributes[0].Value.Trim()=="1")
                        {
                            //结点值判断
                            if (para2.IndexOf(".") < 0)
                            {
                                // Same file rule as case 7: a name without a dot matches any
                                // extension in the candidate folder.
                                DirectoryInfo dirStartup = new DirectoryInfo(strPath);
                                if (dirStartup.Exists)
                                {
                                    FileInfo[] files = dirStartup.GetFiles(para2 + ".*");
                                    if (files.Length != 0)
                                    {
                                        blReturn = true;
                                        strResult=strResult+"正确|";
                                    }        
                                }                               
                            }
                            else
                            {
                                // A name with a dot must exist exactly as given.
                                if (File.Exists(strPath + para2))
                                {
                                    blReturn=true;
                                    strResult=strResult+"正确|";
                                }
                            }
                        }
                    }
                    if (!blReturn) strResult = strResult + "错误：没有将网页保存为指定的图片格式|";
                    break;

                case "9":   //保存教师提供的网页
                    for (int i=0;i<xmlnodelist.Count;i++)
                    {
                        strVale=xmlnodelist[i].InnerText.Trim();
                        if (strVale.Length <1 || strVale.Length <2) continue;

                        if (strVale.Substring(1,1).ToString() != "9") continue;
                        if (xmlnodelist[i].Attributes.Count==0) continue;

                        // As in cases 4 and 6, the attribute is compared untrimmed.
                        if (xmlnodelist[i].Attributes[0].Value=="1")
                        {
                            //结点值判断
                            if (para2.IndexOf(".") < 0)
                            {
                                // Same file rule as cases 7 and 8.
                                DirectoryInfo dirStartup = new DirectoryInfo(strPath);
                                if (dirStartup.Exists)
                                {
                                    FileInfo[] files = dirStartup.GetFiles(para2 + ".*");
                                    if (files.Length != 0)
                                    {
                                        blReturn = true;
                                        strResult=strResult+"正确|";
                                    }        
                                }                               
                            }
                            else
                            {
                                if (File.Exists(strPath + para2))
                                {
                                    blReturn=true;
                                    strResult=strResult+"正确|";
                                }
                            }
                        }
                    }
                    // Only this case's error message names a download rather than a save.
                    if (!blReturn) strResult = strResult + "错误：下载操作有误|";
                    break;
            }

            // Callers get only pass or fail; the reason travels through strResult, which
            // OperationInternet copies to the node.
            return blReturn;
        }
   }
}
