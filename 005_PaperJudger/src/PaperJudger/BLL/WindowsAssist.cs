/*
 * Grades a Windows file-management operation question by checking the file system under the
 * student's folder for each configured step. The score and a step report are written back onto the
 * question's XML node. OperationWindows reads step i's code from strOprateCode and its parameters
 * from row i of strParamValue, then tests existence or attributes of folders and files. Each step
 * passes or fails whole. The score is the passed fraction times the node's Score attribute, and
 * the report holds one entry per step, each ending in "|". The path helpers take the last segment
 * or the folder prefix of a stored parameter so moved, copied or renamed items can be located.
 */
using System;
using Lorririx.API.Common;
using System.IO;
using System.Xml;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.BLL
{
    public class WindowsAssist
    {
        public WindowsAssist()

        {
        }

        //Windows基本操作方法
        public void OperationWindows(XmlNode nodeQues, string[,] strParamValue, string[] strOprateCode, int[] iScore, string strPath)
        {
            //判定最后一个字符不为"\\"，加上
            if (!strPath.EndsWith("\\")) strPath += "\\";

            string strResult = null;
            int iAllScore = 0;
            for (int i = 0; i < strOprateCode.Length; i++)
            {
                // Drops the first character of the step code and compares the rest with "1" to
                // "12", e.g. a code "O7" becomes "7". An unmatched code adds nothing to the report
                // yet still counts in the step total.
                string strCode = strOprateCode[i].Substring(1, strOprateCode[i].Length - 1).Trim();


                if (strCode.Equals("1"))//打开文件夹O001
                {
                    string strPath1 = strParamValue[i, 0].ToString().Trim();
                    // A separator is added only when the first part is non-empty, so an empty
                    // first parameter checks strPath plus the second parameter.
                    if (strPath1 != string.Empty && !strPath1.EndsWith("\\")) strPath1 += "\\";
                    string strPath2 = strParamValue[i, 1].ToString().Trim();

                    string strFilePath = strPath + strPath1 + strPath2;
                    // Collapses doubled backslashes produced by joining. Codes 4 and 6 to 12 join
                    // without this step, so their stored parameters are used exactly as written.
                    strFilePath = strFilePath.Replace("\\\\", "\\");
                    if (Directory.Exists(strFilePath))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult = strResult + "错误:在" + strPath1 + "文件夹下面不存在" + strPath2 + "文件夹" + "|";
                }
                else if (strCode.Equals("2"))//文件夹改名O002
                {

                    string strPath1 = strPath + strParamValue[i, 0].ToString().Trim();
                    string strPath2 = strPath + strParamValue[i, 1].ToString().Trim();
                    strPath1 = strPath1.Replace("\\\\", "\\");
                    strPath2 = strPath2.Replace("\\\\", "\\");
                    // A rename passes only if the old folder is gone and the new one exists.
                    if (!Directory.Exists(strPath1) && Directory.Exists(strPath2))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult += "错误:文件夹改名名有误" + "|";
                }
                else if (strCode.Equals("3"))//删除文件夹0003
                {
                    string strPara = strParamValue[i, 0].ToString().Trim();
                    string strPath1 = strPath + strPara;
                    strPath1 = strPath1.Replace("\\\\", "\\");
                    if (!Directory.Exists(strPath1))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult = strResult + "错误:" + strPara + "文件夹未被删除" + "|";
                }
                else if (strCode.Equals("4"))//移动文件夹0004
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();

                    // The last segment of the source path is looked for under the destination,
                    // e.g. source "A\B" and destination "C\" check that strPath+"A\B" is gone and
                    // strPath+"C\B" exists. The destination therefore needs its own trailing
                    // backslash.
                    string strPara2 = GetFolderName(strParamValue[i, 0].ToString().Trim());

                    string strPara3 = strParamValue[i, 1].ToString().Trim();
                    if (!Directory.Exists(strPath + strPara1) && Directory.Exists(strPath + strPara3 + strPara2))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult = strResult + "错误:" + strPara2 + "文件夹未被移到" + strPara3 + "文件夹下" + "|";
                }
                else if (strCode.Equals("5"))//设置文件夹属性O005
                {
                    string strPara1 = strPath + strParamValue[i, 0].ToString().Trim();
                    strPara1 = strPara1.Replace("\\\\", "\\");
                    string strPara2 = strParamValue[i, 1].ToString().Trim();
                    // The second parameter is an attribute code checked by GetDireInfor; a missing
                    // folder fails the step with its own message.
                    if (Directory.Exists(strPara1))
                    {
                        bool blresult = false;
                        DirectoryInfo direInfor = new DirectoryInfo(strPara1);
                        blresult = GetDireInfor(strPara2, direInfor);
                        if (blresult)
                        {
                            strResult += "正确" + "|";
                            iAllScore++;
                        }
                        else
                            strResult += "错误：文件夹属性设置有误" + "|";
                    }
                    else
                        strResult += "错误:指定文件夹不存在" + "|";
                }
                else if (strCode.Equals("6"))//复制文件夹O006
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();

                    string strPara2 = GetFolderName(strParamValue[i, 0].ToString().Trim());

                    string strPara3 = strParamValue[i, 1].ToString().Trim();
                    // A copy passes only if the source still exists and the copy exists under the
                    // destination.
                    if (Directory.Exists(strPath + strPara1) && Directory.Exists(strPath + strPara3 + strPara2))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult = strResult + "错误:" + strPara2 + "文件夹未被复制到" + strPara3 + "文件夹下" + "|";
                }
                else if (strCode.Equals("7"))//新建文件O007
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();
                    string strPara2 = strParamValue[i, 1].ToString().Trim();

                    if (File.Exists(strPath + strPara1 + strPara2))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult += "错误:新建文件有误" + "|";
                }
                else if (strCode.Equals("8"))//文件更名O008
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();
                    // The renamed file is looked for in the source's own folder, e.g. source
                    // "A\x.txt" and new name "y.txt" check "A\y.txt".
                    string strPara2 = GetFilePath(strParamValue[i, 0].ToString().Trim());
                    string strPara3 = strParamValue[i, 1].ToString().Trim();

                    if (!File.Exists(strPath + strPara1) && File.Exists(strPath + strPara2 + strPara3))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult += "错误:文件改名不对" + "|";
                }
                else if (strCode.Equals("9"))//删除文件
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();
                    if (!File.Exists(strPath + strPara1))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult += "错误:删除文件有误" + "|";
                }
                else if (strCode.Equals("10"))//移动文件
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();
                    string strPara2 = GetFolderName(strParamValue[i, 0].ToString().Trim());
                    string strPara3 = strParamValue[i, 1].ToString().Trim();
                    // Like folder moves, the file name is taken from the last segment of the
                    // source path.
                    if (!File.Exists(strPath + strPara1) && File.Exists(strPath + strPara3 + strPara2))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult += "错误:移动文件有误" + "|";
                }
                else if (strCode.Equals("11"))//设置文件属性O011
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();
                    string strPara2 = strParamValue[i, 1].ToString().Trim();

                    if (File.Exists(strPath + strPara1))
                    {
                        FileInfo fileInfor = new FileInfo(strPath + strPara1);
                        bool blresult = false;
                        // The second parameter is an attribute code checked by GetAtrribute.
                        blresult = GetAtrribute(strPara2, fileInfor);
                        if (blresult)
                        {
                            strResult += "正确" + "|";
                            iAllScore++;
                        }
                        else
                            strResult += "错误:文件属性设置不对" + "|";
                    }
                    else
                        strResult += "错误:文件不存在" + "|";
                }
                else if (strCode.Equals("12"))//复制文件
                {
                    string strPara1 = strParamValue[i, 0].ToString().Trim();
                    string strPara2 = GetFolderName(strParamValue[i, 0].ToString().Trim());
                    string strPara3 = strParamValue[i, 1].ToString().Trim();
                    if (File.Exists(strPath + strPara1) && File.Exists(strPath + strPara3 + strPara2))
                    {
                        strResult += "正确" + "|";
                        iAllScore++;
                    }
                    else
                        strResult += "错误:复制文件操作有误" + "|";
                }
            }
            // OprateStepJudge calls this only with at least one step, so the divisor is non-zero.
            // E.g. 3 of 4 steps passed with Score "10" gives 0.75 * 10 = 7.5, stored as "7.50".
            if (iAllScore > 0)
            {
                float tmp = ((float)iAllScore / ((float)strOprateCode.Length)) * Func.ConvertToInt32(nodeQues.Attributes["Score"].Value);

                nodeQues.Attributes["Result"].Value = tmp.ToString("f2");
                nodeQues.Attributes["Answer"].Value = strResult;
            }
            else
            {
                nodeQues.Attributes["Result"].Value = "0.00";
                nodeQues.Attributes["Answer"].Value = strResult;
            }
        }

        //判定文件属性的方法
        public bool GetAtrribute(string strPara, FileInfo fileInfor)
        {
            // Compares the exact text of the FileAttributes flags, which lists set flags
            // comma-separated in declaration order. Any extra flag, such as NotContentIndexed,
            // makes the text differ and the check fail. Codes "0" to "7" map to fixed
            // combinations; any other code returns false.
            bool blresult = false;
            switch (strPara)
            {
                case "0":
                    if (fileInfor.Attributes.ToString().Trim() == "ReadOnly, Hidden, Archive") blresult = true;
                    break;
                case "1":
                    if (fileInfor.Attributes.ToString().Trim() == "Normal") blresult = true;
                    break;
                case "2":
                    if (fileInfor.Attributes.ToString().Trim() == "ReadOnly") blresult = true;
                    break;
                case "3":
                    if (fileInfor.Attributes.ToString().Trim() == "Hidden") blresult = true;
                    break;
                case "4":
                    if (fileInfor.Attributes.ToString().Trim() == "Archive") blresult = true;
                    break;
                case "5":
                    if (fileInfor.Attributes.ToString().Trim()== "ReadOnly, Archive") blresult = true;
                    break;
                case "6":
                    if (fileInfor.Attributes.ToString().Trim() == "Hidden, Archive") blresult = true;
                    break;
                case "7":
                    if (fileInfor.Attributes.ToString().Trim() == "ReadOnly, Hidden") blresult = true;
                    break;

            }
            return blresult;
        }
        //判定文件夹属性的方法
        public bool GetDireInfor(string strPara, DirectoryInfo direInfor)
        {
            // Same comparison for folders, whose flag text always includes Directory; e.g. code
            // "3" expects a hidden folder with no other flags.
            bool blresult = false;
            switch (strPara)
            {
                case "0":
                    if (direInfor.Attributes.ToString().Trim() == "ReadOnly, Hidden, Directory, Archive") blresult = true;
                    break;
                case "1":
                    if (direInfor.Attributes.ToString().Trim() == "Directory")
                    {
                        blresult = true;
                    }
                    break;
                case "2":
                    if (direInfor.Attributes.ToString().Trim() == "ReadOnly, Directory") blresult = true;
                    break;
                case "3":
                    if (direInfor.Attributes.ToString().Trim() == "Hidden, Directory") blresult = true;
                    break;
                case "4":
                    if (direInfor.Attributes.ToString().Trim() == "Directory, Archive") blresult = true;
                    break;
                case "5":
                    if (direInfor.Attributes.ToString().Trim()== "ReadOnly, Directory, Archive") blresult = true;
                    break;
                case "6":
                    if (direInfor.Attributes.ToString().Trim() == "Hidden, Directory, Archive") blresult = true;
                    break;
                case "7":
                    if (direInfor.Attributes.ToString().Trim() == "ReadOnly, Hidden, Directory") blresult = true;
                    break;

            }
            return blresult;
        }

        //从整个路径字符串中找到文件名
        public string GetFolderName(string strpara)
        {
            // Returns the part after the last backslash, e.g. "Docs\Old" gives "Old". A string
            // without a backslash is returned whole, and an empty string gives "". A trailing
            // backslash is skipped, so "Docs\Old\" gives "Old\".
            string destStrs = "";
            if (strpara.Length > 0)
            {
                if (strpara.IndexOf("\\") >= 0)
                {
                    for (int i = strpara.Length - 1; i > 0; i--)
                    {
                        if (strpara[i].ToString() == "\\")
                        {
                            if (i + 1 < strpara.Length)
                            {
                                destStrs = strpara.Substring(i + 1, strpara.Length - 1 - i);
                                break;
                            }
                        }
                    }
                }
                else
                    destStrs = strpara;
            }
            return destStrs;
        }

        //从整个路径字符串中找到文件路径
        public string GetFilePath(string strpara)
        {
            // Returns everything up to and including the last backslash, e.g. "Docs\a.txt" gives
            // "Docs\". A string without a backslash gives "".
            string destStrs = "";
            if (strpara.Length > 0)
            {
                if (strpara.IndexOf("\\") >= 0)
                {
                    //此处注意了，是单独做了一个GetFilePath命令
                    for (int i = strpara.Length - 1; i < strpara.Length; i--)
                    {
                        if (strpara[i].ToString() == "\\")
                        {
                            destStrs = strpara.Substring(0, i + 1);
                            break;
                        }
                    }
                }
                else
                    destStrs = "";
            }
            return destStrs;
        }
        //用于试卷更改名称使用
        public string GetFilePathModify(string strpara)
        {
            // Like GetFilePath but ignores a trailing backslash, so "Docs\Old\" gives "Docs\". A
            // string without a backslash is returned whole.
            string destStrs = "";
            if (strpara.Length > 0)
            {
                if (strpara.IndexOf("\\") >= 0)
                {
                    //此处注意了，是单独做了一个GetFilePath命令
                    for (int i = strpara.Length - 1; i < strpara.Length; i--)
                    {
                        if (strpara[i].ToString() == "\\")
                        {
                            if (i != strpara.Length - 1)
                            {
                                destStrs = strpara.Substring(0, i + 1);
                                break;
                            }
                        }
                    }
                }
                else
                    destStrs = strpara;
            }
            return destStrs;
        }
    }
}
