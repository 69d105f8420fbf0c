/*
 * Opens an Excel workbook read-only through COM interop and checks formatting and content of its
 * first worksheet against expected values, one operation code per step. OperationExcel runs the
 * steps in order: the first step opens the file and selects the first sheet through OpenFile,
 * GetExcelSheets and OpenFirstSheet, and every later step relies on the excelWorksheet field those
 * calls set. JudgeExcel dispatches each code to one Get/Judge helper and appends either "正确|" or
 * an error message to the shared strResult field. When the steps finish, the weighted score and
 * strResult are written onto the question's XML node and Excel is shut down, also when an
 * exception escapes.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Xml;

using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    public class ExcelAssist
    {
        /// <summary>
        /// Missing.Value fills the optional COM parameters that are not supplied.
        /// </summary>
        private static object vk_missing = Missing.Value;
        private static object vk_visible = true;
        private static object vk_false = false;
        private static object vk_true = true;

        private object vk_filename;
        /// <summary>
        /// Created by startExcel and set back to null by stopExcel; every other method assumes it
        /// is live.
        /// </summary>
        private Application excelApp = null;

        private Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
        private Microsoft.Office.Interop.Excel.Sheets excelSheets = null;
        private Worksheet excelWorksheet = null;

        private bool vk_app_visible = false;

        /// <summary>
        /// Shared between OperationExcel and JudgeExcel; reset at the start of each OperationExcel
        /// call.
        /// </summary>
        private string strResult = null;



        private object vk_update_links = 0;
        /// <summary>
        /// The workbook is opened read-only and, with vk_save_changes false, closed without saving,
        /// so checks never alter the student's file.
        /// </summary>
        private object vk_read_only = vk_true;
        private object vk_format = 1;
        /// <summary>
        /// Replaced by OpenFile when a non-empty password is given and kept for later opens on the
        /// same instance.
        /// </summary>
        private object vk_password = vk_missing;
        private object vk_write_res_password = vk_missing;
        private object vk_ignore_read_only_recommend = vk_true;
        private object vk_origin = vk_missing;
        private object vk_delimiter = vk_missing;
        private object vk_editable = vk_false;
        private object vk_notify = vk_false;
        private object vk_converter = vk_missing;
        private object vk_add_to_mru = vk_false;
        private object vk_local = vk_false;
        private object vk_corrupt_load = vk_false;


        private object vk_save_changes = vk_false;
        private object vk_route_workbook = vk_false;


        public ExcelAssist()
        {
            startExcel();
        }

        public ExcelAssist(bool visible)
        {
            this.vk_app_visible = visible;
            startExcel();
        }

        #region 打开和关闭Excel

        private void startExcel()
        {
            // An Application already held by this instance is reused rather than started again.
            if (excelApp == null)
            {
                excelApp = new Application();
            }
            excelApp.Visible = this.vk_app_visible;
        }

        private void stopExcel()
        {
            if (excelApp != null)
            {
                // All workbooks are closed before Quit so Excel does not keep the process alive
                // waiting on open files.
                excelApp.Workbooks.Close();
                excelApp.Quit();
                excelApp = null;
            }
        }

        public void exitExcel()
        {
            this.stopExcel();
            // Forcing a collection lets the released COM references free the Excel process.
            GC.Collect();
        }


        #endregion

        #region 打开关闭文件

        public string OpenFile(string fileName, string password)
        {
            vk_filename = fileName;

            if (password.Length > 0) { vk_password = password; }

            try
            {
                // Excel reports version "9.0" for the 2000 release, whose Workbooks._Open takes 13
                // arguments; newer versions use Open with two more (local and corrupt-load).
                if (excelApp.Version.Equals("9.0")) //EXCEL 2000
                {
                    excelWorkbook = excelApp.Workbooks._Open(fileName, vk_update_links, vk_read_only, vk_format, vk_password, vk_write_res_password, vk_ignore_read_only_recommend, vk_origin, vk_delimiter, vk_editable, vk_notify, vk_converter, vk_add_to_mru);
                }
                else //EXCEL 2003 or higher
                {
                    excelWorkbook = excelApp.Workbooks.Open(fileName, vk_update_links, vk_read_only, vk_format, vk_password, vk_write_res_password, vk_ignore_read_only_recommend, vk_origin, vk_delimiter, vk_editable, vk_notify, vk_converter, vk_add_to_mru, vk_local, vk_corrupt_load);
                }
                return "OK";
            }
            catch (Exception e)
            {
                // On failure any workbook already held is closed and the exception text is
                // returned instead of "OK".
                CloseFile();
                return e.Message;
            }

        }

        public void CloseFile()
        {
            // Does nothing when no workbook has been opened.
            if (excelWorkbook != null) excelWorkbook.Close(vk_save_changes, vk_filename, vk_route_workbook);
        }
        #endregion

        public void GetExcelSheets()
        {
            if (excelWorkbook != null)
            {
                excelSheets = excelWorkbook.Worksheets;
            }
        }

        public void OpenFirstSheet()
        {
            if (excelSheets != null)
            {
                // Worksheet indexes in Excel start at 1.
                excelWorksheet = (Worksheet)excelSheets[1];
                excelWorksheet.Activate();
            }
        }

        #region 总操作

        public void OperationExcel(System.Xml.XmlNode nodeQues, string[,] strParamValue, string[] strOprateCode, int[] iScore, string strPat)
        {
            try
            {
                // Cleared here because JudgeExcel only appends to it.
                strResult = "";

                decimal iStudentScore;
                iStudentScore = 0;
                decimal iStandardScore;
                iStandardScore = 0;

                //操作Excel文档
                string strPathFile = strPat;

                //判断操作
                for (int i = 0; i < strOprateCode.Length; i++)
                {
                    // 根据操作码操作Excel

                    //取得操作代码
                    string strSubOpCode = strOprateCode[i].Substring(1, strOprateCode[i].Length - 1).Trim();

                    // The total counts only steps that are reached, so an early break leaves later
                    // scores out of the divisor.
                    iStandardScore = iStandardScore + (decimal)iScore[i];

                    //创建文件
                    if (i == 0)
                    {
                        string strCreateName = strParamValue[i, 0].ToString();
                        string strFile = strPathFile;  //创建过程
                        if (File.Exists(strFile))
                        {
                            // If opening fails the worksheet stays unset; most checks then catch
                            // the error and fail, but those without a try block throw, which the
                            // outer catch handles.
                            if (this.OpenFile(strFile, "").Equals("OK"))
                            {
                                this.GetExcelSheets();
                                this.OpenFirstSheet();
                            }
                            // Every row of strParamValue must have at least eight columns, because
                            // all eight are read even for codes that use fewer.
                            bool B = this.JudgeExcel(strSubOpCode, strParamValue[i, 0].Trim(), strParamValue[i, 1].Trim(), strParamValue[i, 2].Trim(), strParamValue[i, 3], strParamValue[i, 4], strParamValue[i, 5], strParamValue[i, 6], strParamValue[i, 7]);
                            if (B) iStudentScore = iStudentScore + (decimal)iScore[i];
                        }
                        else
                        {
                            // A missing file adds "<code>未创建文件|" and ends the loop; since the
                            // student score is still zero the result becomes "0.00".
                            strResult = strResult + strSubOpCode + "未创建文件|";
                            // exitExcel runs again at the end; stopExcel's null check makes the
                            // second call a no-op.
                            this.exitExcel();
                            break;
                        }
                    }
                    else
                    {
                        bool B = this.JudgeExcel(strSubOpCode, strParamValue[i, 0].Trim(), strParamValue[i, 1].Trim(), strParamValue[i, 2].Trim(), strParamValue[i, 3], strParamValue[i, 4], strParamValue[i, 5], strParamValue[i, 6], strParamValue[i, 7]);
                        if (B) iStudentScore = iStudentScore + (decimal)iScore[i];
                    }
                }

                //计算得分
                if (iStudentScore > 0)
                {
                    // With step scores 2, 2 and 1, the first two passing and a Score attribute of
                    // 10, this gives 4 / 5 * 10 = "8.0"; note the "f1" format here versus "0.00"
                    // below.
                    decimal dTemp = iStudentScore / iStandardScore * Func.ConvertToDecimal(nodeQues.Attributes["Score"].Value);
                    nodeQues.Attributes["Result"].Value = dTemp.ToString("f1");
                    nodeQues.Attributes["Answer"].Value = strResult;
                }
                else
                {
                    nodeQues.Attributes["Result"].Value = "0.00";
                    nodeQues.Attributes["Answer"].Value = strResult;
                }

                this.exitExcel();
            }
            catch
            {
                this.exitExcel();
                // Excel is shut down before the exception is passed on, so no orphan Excel process
                // is left.
                throw;
            }
        }

        public bool JudgeExcel(string strOpCode, string para1, string para2, string para3, string para4, string para5, string para6, string para7, string para8)
        {

            // An unknown code returns false without appending anything, so the answer string then
            // has fewer entries than steps.
            bool B = false;
            switch (strOpCode)
            {
                case "1":
                    B = this.GetNumberFormat(para1, para2, para3);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + ":" + para2 + "的数字格式的小数位数不是" + para3 + "|";
                    break;
                case "2":
                    B = this.GetCoin(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:货币格式设置有误|";
                    break;
                case "3":
                    B = this.Alignment(para1, para2, para3, para4);
                    if (B) { strResult = strResult + "正确|"; }
                    else { strResult = strResult + "错误:文本对齐方式设置有误|"; }
                    break;
                case "4":
                    string strFontName = this.GetFontName(para1, para2);
                    // GetFontName returns "" when the range cannot be read, so the step fails
                    // unless para3 is empty.
                    if (strFontName.Equals(para3))
                    {
                        strResult = strResult + "正确|";
                        B = true;
                    }
                    else
                    {
                        strResult = strResult + "错误:" + para1 + ":" + para2 + "的字体名称不是" + para3 + "|";
                    }
                    break;
                case "5":
                    B = this.GetBorderColor(para1, para2, para3);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + ":" + para2 + "的边框颜色不是" + para3 + "|";
                    break;
                case "6":
                    B = this.Shading(para1, para2, para3);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:底纹设置不正确|";
                    break;
                case "7":
                    B = this.JudgeColoumWidth(para1, para2, para3);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + ":" + para2 + "的列宽不是" + para3 + "|";
                    break;
                case "8":
                    B = this.JudgeRowHight(para1, para2, para3);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + ":" + para2 + "的行高不是" + para3 + "|";
                    break;
                case "9":
                    string GetStr = this.GetValue(para1);
                    // GetValue returns null on failure, and Equals(null) is false, so the step
                    // fails.
                    if (para2.Equals(GetStr))
                    {
                        strResult = strResult + "正确|";
                        B = true;
                    }
                    else
                    {
                        strResult = strResult + "错误:" + para1 + "的值不是" + para2 + "|";
                    }
                    break;
                case "10":
                    B = this.GetFormula(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + "的公式不是" + para2 + "|";
                    break;
                case "11":
                    string strComment = this.GetComment(para1);
                    // Passes when the comment contains para2 anywhere; an empty para2 gives index
                    // 0 and passes even when the cell has no comment.
                    int iIndex = strComment.IndexOf(para2);
                    if (iIndex >= 0)
                    {
                        strResult = strResult + "正确|";
                        B = true;
                    }
                    else strResult = strResult + "错误:" + para1 + "批注不是" + para2 + "|";
                    break;
                case "12":
                    // Uppercased because GetCellName compares against uppercased workbook names.
                    B = this.GetCellName(para1, para2.ToUpper());
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + "的名字不是" + para2 + "|";
                    break;
                case "13":
                    B = this.GetSort(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:数据排序错误|";
                    break;
                case "14":
                    B = this.DataSelect(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:数据筛选错误|";
                    break;
                case "15":
                    // para1 is the 1-based sheet number; text that int.Parse cannot read throws
                    // out of JudgeExcel.
                    B = this.Rename(int.Parse(para1), para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else { strResult = strResult + "错误:" + para1 + "工作表名不是" + para2 + "|"; }
                    break;
                case "16":
                    B = this.GetGridLine();
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:没有取消网格线|";
                    break;
                case "17":
                    B = this.GetShapeType(para1);
                    // This success text differs from the usual "正确|".
                    if (B) { strResult = strResult + "插入图表正确|"; }
                    else strResult = strResult + "错误:插入图表不是" + para1 + "|";
                    break;
                case "18":
                    string strFontSize = this.GetFontSize(para1, para2);
                    if (strFontSize.Equals(para3))
                    {
                        strResult = strResult + "正确|";
                        B = true;
                    }
                    else
                    {
                        strResult = strResult + "错误:" + para1 + ":" + para2 + "的字体大小不是" + para3 + "|";
                    }
                    break;
                case "19":
                    B = this.GetFontStyle(para1, para2, para3);
                    if (B) strResult = strResult + "正确|";
                    else strResult = strResult + "错误：没有设置或取粗体|";
                    break;
                case "20":
                    B = this.GetStrikethrough(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + ":" + para2 + "没有删除线|";
                    break;
                case "21":
                    B = this.GetSuperscript(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else strResult = strResult + "错误:" + para1 + ":" + para2 + "没有上标|";
                    break;
                case "22":
                    B = this.GetSubscript(para1, para2);
                    if (B) { strResult = strResult + "正确|"; }
                    else { strResult = strResult + "错误:" + para1 + ":" + para2 + "没有下标|"; }
                    break;
                case "23":
                    string strUnderline = this.GetUnderline(para1, para2);
                    // The Underline value is compared through its string form, which must be
                    // exactly "2".
                    if (strUnderline.Equals("2"))
                    {
                        strResult = strResult + "正确|";
                        B = true;
                    }
                    else
                    {
                        strResult = strResult + "错误:" + para1 + ":" + para2 + "的没有下划线|";
                    }
                    break;
                case "24":
                    string strFontColor = this.GetColor(para1, para2);
                    // SetColor returns "" for a colour name it does not know, so such a step never
                    // passes.
                    if (this.SetColor(para3).Trim().Equals(strFontColor))
                    {
                        strResult = strResult + "正确|";
                        B = true;
                    }
                    else
                    {
                        strResult = strResult + "错误:" + para1 + ":" + para2 + "的字体颜色不是" + para3 + "|";
                    }
                    break;
            }
            return B;
        }

        #endregion



        //批注
        public string GetComment(string strCell)
        {
            // Stays "" when the cell has no comment or the range cannot be read.
            string strComment = "";
            try
            {
                object strText = "";
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(strCell, System.Type.Missing);
                if (this.isHasComment(rang))
                {
                    // Comment.Text with Start 1 and Overwrite false reads the text instead of
                    // changing it.
                    strComment = rang.Comment.Text(strText, 1, false).Trim();
                }
                return strComment;
            }
            catch
            {
                return strComment;
            }
        }

        //文本格式

        //字体大小
        public string GetFontSize(string cell1, string cell2)
        {
            string strFontSize = "";
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                // Compared as text by JudgeExcel, so a size of 12 reads "12" and an expected
                // "12.0" does not match.
                strFontSize = rang.Font.Size.ToString();
                return strFontSize;
            }
            catch
            {
                return strFontSize;
            }
        }

        //字体颜色
        public string GetColor(string cell1, string cell2)
        {
            // Not wrapped in try, so an unreadable range throws to the caller and through
            // OperationExcel.
            Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
            return rang.Font.Color.ToString();
        }

        //设置颜色
        public string SetColor(string strColor)
        {
            // Maps the four supported colour names to the text of the numeric colour value Excel
            // reports; any other name returns "".
            string strPara = "";
            if (strColor.Equals("红"))
            {
                strPara = "255";
            }
            else if (strColor.Equals("绿"))
            {
                strPara = "32768";
            }
            else if (strColor.Equals("蓝"))
            {
                strPara = "16711680";
            }
            else if (strColor.Equals("黄"))
            {
                strPara = "65535";
            }
            return strPara;
        }

        //下划线
        public string GetUnderline(string cell1, string cell2)
        {
            string underline = "";
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                underline = rang.Font.Underline.ToString();
                return underline;
            }
            catch
            {
                return underline;
            }
        }

        //字体名称
        public string GetFontName(string cell1, string cell2)
        {
            string sFontName = "";
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                sFontName = rang.Font.Name.ToString();
                return sFontName;
            }
            catch
            {
                return sFontName;
            }
        }

        //字体样式
        public bool GetFontStyle(string cell1, string cell2, string strFontStyle)
        {
            // Unknown style labels leave the result false; a value that cannot be cast to bool is
            // caught and also gives false.
            bool sFontStyle = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                if (strFontStyle.Equals("倾斜")) sFontStyle = (bool)rang.Font.Italic;
                else if (strFontStyle.Equals("加粗")) sFontStyle = (bool)rang.Font.Bold;
                else if (strFontStyle.Equals("加粗倾斜"))
                {
                    // "加粗倾斜" needs both italic and bold; "常规" below needs neither.
                    if ((bool)rang.Font.Italic && (bool)rang.Font.Bold) sFontStyle = true;
                }
                else if (strFontStyle.Equals("常规"))
                {
                    if (!(bool)rang.Font.Italic && !(bool)rang.Font.Bold) sFontStyle = true;
                }
                return sFontStyle;
            }
            catch
            {
                return sFontStyle;
            }
        }

        //下标
        public bool GetSubscript(string cell1, string cell2)
        {
            bool sFontStyle = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                // Only a true Subscript passes; a failed cast or read is caught as false.
                if ((bool)rang.Font.Subscript) sFontStyle = true;
                return sFontStyle;
            }
            catch
            {
                return sFontStyle;
            }
        }

        //上标
        public bool GetSuperscript(string cell1, string cell2)
        {
            bool sFontStyle = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                if ((bool)rang.Font.Superscript) sFontStyle = true;
                return sFontStyle;
            }
            catch
            {
                return sFontStyle;
            }
        }

        //单元格值
        public string GetValue(string cell)
        {
            string strValue = null;
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell, System.Type.Missing);
                // Range.Text is the displayed text, so the expected value must match the cell's
                // formatting, e.g. "1,000" rather than "1000".
                strValue = rang.Text.ToString();
            }
            catch (Exception)
            {
            }

            return strValue;
        }

        //删除线
        public bool GetStrikethrough(string cell1, string cell2)
        {
            bool iStrikethrough = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range rang = excelWorksheet.get_Range(cell1, cell2);
                if ((bool)rang.Font.Strikethrough) iStrikethrough = true;
                return iStrikethrough;
            }
            catch
            {
                return iStrikethrough;
            }
        }


        //插入图表
        public bool GetShapeType(string strChart)
        {
            bool B = false;

            try
            {
                // Shapes are 1-based; only chart shapes are inspected and the first one of the
                // wanted type ends the search.
                for (int i = 1; i <= excelWorksheet.Shapes.Count; i++)
                {
                    if (excelWorksheet.Shapes.Item(i).Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                    {
                        // Selecting the chart makes it the ActiveChart, which is where its
                        // ChartType is read.
                        excelWorksheet.Shapes.Item(i).Select(System.Type.Missing);
                        if (excelWorksheet.Application.ActiveChart.ChartType.ToString() == this.GetChartType(strChart))
                        {
                            B = true;
                            break;
                        }
                    }
                }
                return B;
            }
            catch
            {
                return B;
            }
        }

        public string GetChartType(string strPara)
        {
            // Returns the XlChartType member name, because ChartType.ToString yields the enum
            // name; an unknown label gives "" and never matches.
            string strChartType = "";
            if (strPara.Equals("簇状柱形图"))
            {
                strChartType = "xlColumnClustered";
            }
            else if (strPara.Equals("饼图"))
                strChartType = "xlPie";
            else if (strPara.Equals("簇状条形图"))
                strChartType = "xlBarClustered";
            else if (strPara.Equals("簇状柱形圆锥图"))
                strChartType = "xlCylinderColClustered";
            else if (strPara.Equals("折线图"))
                strChartType = "xlLine";
            return strChartType;
        }

        //取消网格线
        public bool GetGridLine()
        {
            bool B = false;
            try
            {
                // Activating the sheet makes ActiveWindow show it, since gridline display is a
                // window setting rather than a sheet property.
                excelWorksheet.Activate();
                if (excelWorksheet.Application.ActiveWindow.DisplayGridlines.ToString() == "False")
                    B = true;
                return B;
            }
            catch
            {
                return B;
            }
        }

        //工作表名
        public bool Rename(int TableCode, string strTableNName)
        {
            bool B = false;
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet currentsheet;
                // Indexes the whole workbook, so any sheet can be checked here, not only the
                // first.
                currentsheet = (Microsoft.Office.Interop.Excel.Worksheet)excelWorkbook.Worksheets[TableCode];

                if (currentsheet.Name.Equals(strTableNName))
                {
                    B = true;
                }
                return B;
            }
            catch
            {
                return B;
            }
        }

        //筛选
        public bool DataSelect(string cell, string key)
        {
            bool B = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range range = excelWorksheet.get_Range(cell, System.Type.Missing);
                // Passes only when a filter is active, the filter at the cell's column has
                // Criteria1 equal to "=" + key (key "Sales" needs "=Sales"), and it has no second
                // criterion.
                Microsoft.Office.Interop.Excel.AutoFilter autofilter = excelWorksheet.AutoFilter;
                if (autofilter != null)
                {
                    if (autofilter.FilterMode)
                    {
                        string montage = autofilter.Filters[range.Column].Criteria1.ToString();
                        try
                        {
                            // Reading Criteria2 throws when there is no second criterion; the
                            // match is tested only in that catch path.
                            string tt = autofilter.Filters[range.Column].Criteria2.ToString();
                        }
                        catch
                        {
                            if (montage == ("=" + key))
                                B = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return B;
        }

        //排序答案
        public bool GetSort(string cell1, string order)
        {
            bool B = false;

            Microsoft.Office.Interop.Excel.Range range = excelWorksheet.get_Range(cell1, System.Type.Missing);
            // Worksheet.Sort holds the settings of the last sort, whose range must start in the
            // same column as cell1.
            Microsoft.Office.Interop.Excel.Sort sort = excelWorksheet.Sort;
            if (sort.Rng.Column == range.Column)
            {
                int count = sort.SortFields.Count;
                if (count > 0)
                {
                    // Only the first sort key is examined; "升序" expects ascending, and any other
                    // text expects descending.
                    string ordertag = sort.SortFields[1].Order.ToString();
                    if (order == "升序")
                    {
                        B = ordertag == "xlAscending";
                    }
                    else
                    {
                        B = ordertag == "xlDescending";
                    }
                }
            }
            return B;
        }

        //单元格名
        public bool GetCellName(string Cell1, string strCellName)
        {
            bool judege = false;
            // Every name in the workbook is checked and a later match overrides an earlier one;
            // the cell passes when the named range starts at the same row and column as Cell1.
            for (int i = 1; i <= excelWorkbook.Names.Count; i++)
            {
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, System.Type.Missing);
                // Names are read from the active workbook, which is the opened one here, and
                // uppercased to match strCellName.
                string name = excelApp.ActiveWorkbook.Names.Item(i, Missing.Value, Missing.Value).Name.ToString().ToUpper();
                if (name == strCellName)
                {
                    Microsoft.Office.Interop.Excel.Range range2 = excelWorksheet.get_Range(name, System.Type.Missing);
                    judege = range2.Row == range1.Row && range2.Column == range1.Column;
                }
            }
            return judege;
        }
        //公式
        public bool GetFormula(string Cell1, string strFormula)
        {
            bool B = false;

            try
            {
                // '#' separates accepted alternatives, e.g. "=SUM(A1:A3)#=A1+A2+A3" accepts either
                // formula.
                string[] strF = strFormula.Split('#');
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, System.Type.Missing);
                string strFor = range1.Formula.ToString().Trim();
                foreach (string s in strF)
                {
                    // Each alternative is uppercased but the cell formula is not, so the formula
                    // must read in uppercase to match.
                    if (strFor.Equals(s.ToUpper()))
                    {
                        B = true;
                        break;
                    }
                }

            }
            catch
            {
            }


            return B;
        }

        //行高
        public bool JudgeRowHight(string Cell1, string Cell2, string strRowHight)
        {
            bool object_n = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, Cell2);
                string iRowHeight = range1.Cells.RowHeight.ToString();

                // The expected height must contain a digit and match the text form exactly, e.g. a
                // height of 20 gives "20", which does not match "20.0".
                if (IsDigit(strRowHight))
                {
                    if (iRowHeight.Equals(strRowHight))
                    {
                        object_n = true;
                    }
                }

                return object_n;
            }
            catch
            {
                return object_n;
            }
        }

        //列宽
        public bool JudgeColoumWidth(string Cell1, string Cell2, string strCWidth)
        {
            bool object_n = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, Cell2);

                string iColumnWidth = range1.ColumnWidth.ToString();

                // Same text comparison as row height: the expected width must equal ColumnWidth's
                // string form.
                if (IsDigit(strCWidth))
                {
                    if (iColumnWidth.Equals(strCWidth))
                    {
                        object_n = true;
                    }
                }

                return object_n;
            }
            catch
            {
                return object_n;
            }
        }


        //边框
        public bool GetBorderColor(string Cell1, string Cell2, string strColor)
        {
            bool judgeColor = false;

            Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, Cell2);

            // All four outer edges must carry the named colour; inner borders are not checked.
            string strTopColor = range1.Borders[XlBordersIndex.xlEdgeTop].Color.ToString();
            string strLeftColor = range1.Borders[XlBordersIndex.xlEdgeLeft].Color.ToString();
            string strBottomColor = range1.Borders[XlBordersIndex.xlEdgeBottom].Color.ToString();
            string strRightColor = range1.Borders[XlBordersIndex.xlEdgeRight].Color.ToString();

            string strOutBorder = this.SetColor(strColor).Trim();
            if (strTopColor.Equals(strOutBorder) && strLeftColor.Equals(strOutBorder) && strBottomColor.Equals(strOutBorder) && strRightColor.Equals(strOutBorder))
            {
                judgeColor = true;
            }
            return judgeColor;
        }

        //货币
        public bool GetCoin(string Cell1, string Cell2)
        {
            bool B = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, Cell2);
                string strValue = range1.Cells.NumberFormatLocal.ToString();
                // The same currency pattern that GetNumber returns for "货币"; Contains also accepts
                // a format that adds more sections.
                if (strValue.Contains("￥#,##0.00;￥-#,##0.00"))
                {
                    B = true;
                }
            }
            catch (Exception)
            {
                return B;
            }
            return B;
        }

        //数字格式
        public bool GetNumberFormat(string Cell1, string Cell2, string digit)
        {
            bool B = false;
            double number = 0;
            // The expected fragment is zero formatted with the wanted places plus "_": digit "2"
            // gives "0.00_", "0" gives "0_"; this runs before the try, so a non-numeric digit
            // throws to the caller.
            string strnumber = number.ToString("f" + digit) + "_";

            try
            {
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(Cell1, Cell2);
                string strv = range1.NumberFormatLocal.ToString().Trim();
                B = strv.Contains(strnumber);
            }
            catch
            {
            }
            return B;
        }

        public string GetNumber(string strPara)
        {
            string strNumber = "";
            // Maps a format label to its NumberFormatLocal text; other labels return "".
            if (strPara.Equals("数字")) strNumber = "0.00_";
            else if (strPara.Equals("货币")) strNumber = "￥#,##0.00;￥-#,##0.00";
            return strNumber;
        }


        //底纹
        public bool Shading(string cell1, string cell2, string strpara)
        {
            bool B = false;
            try
            {
                string color = "";
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(cell1, cell2);
                color = range1.Interior.Color.ToString();
                // Compares the fill colour's string form with SetColor's value for the named
                // colour.
                if (color == SetColor(strpara))
                { B = true; }
                return B;
            }
            catch
            {
                return B;
            }
        }

        //文本对齐方式
        public bool Alignment(string cell1, string cell2, string strPara1, string strpara2)
        {
            bool B = false;
            try
            {
                Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(cell1, cell2);
                string Halignment = range1.HorizontalAlignment.ToString().Trim();
                string Valignment = range1.VerticalAlignment.ToString().Trim();
                // Both horizontal and vertical alignment must match; an unknown label maps to ""
                // and fails.
                if (Halignment == GetAlignment(strPara1) && Valignment == GetAlignment(strpara2))
                {
                    B = true;
                }
                return B;

            }
            catch
            {
                return B;
            }
        }

        public string GetAlignment(string strPara)
        {
            string str = "";
            // Each label maps to the text of the numeric alignment value that HorizontalAlignment
            // or VerticalAlignment reports.
            if (strPara == "跨列居中") str = "7";
            else if (strPara == "居中") str = "-4108";
            else if (strPara == "分散对齐") str = "-4117";
            else if (strPara == "靠上") str = "-4160";
            else if (strPara == "填充") str = "5";
            else if (strPara == "两端") str = "-4130";
            else if (strPara == "靠左") str = "-4131";
            else if (strPara == "靠右") str = "-4152";
            else if (strPara == "靠下") str = "-4107";
            return str;
        }

        /// <summary>
        /// 判断内容是否加粗
        /// </summary>
        /// <param name="cell1">单元格1</param>
        /// <param name="cell2">单元格2</param>
        /// <param name="strpara">单元格内容是否加粗</param>
        /// <returns></returns>
        public bool GetBold(string cell1, string cell2, string strpara)
        {
            bool B = false;
            Microsoft.Office.Interop.Excel.Range range1 = excelWorksheet.get_Range(cell1, cell2);
            string sttt = range1.Font.FontStyle.ToString().Trim();
            // Only the label "常规" is examined: it passes when Bold reads True; every other label
            // returns false.
            if (strpara == "常规")
            {
                if (range1.Font.Bold.ToString() == "True")
                    B = true;
            }
            return B;
        }

        private bool IsDigit(string strN)
        {
            // Matches when any character is a digit.
            return System.Text.RegularExpressions.Regex.IsMatch(strN, @"\d");
        }


        //判断是否存在批注
        public bool isHasComment(Microsoft.Office.Interop.Excel.Range excelrange)
        {
            try
            {
                string strValue = "";
                // When the cell has no comment, reading its text throws and the method reports
                // false.
                strValue = excelrange.Comment.Text("", 1, false).Trim();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //从名为strOrigin的字符串改为strTargetString字符串
        public void FindReplaceText(string strOrigin, string strTarget)
        {
            object myObj = System.Reflection.Missing.Value;

            foreach (Microsoft.Office.Interop.Excel.Worksheet wks in excelWorkbook.Worksheets)
            {
                Microsoft.Office.Interop.Excel.Range currentFind = null;
                do
                {
                    // Find is repeated until it returns null, and each hit's whole cell value is
                    // replaced by strTarget, not only the matched part.
                    currentFind = wks.Cells.Find(strOrigin, myObj, myObj, myObj, myObj, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, myObj, myObj, myObj);
                    if (currentFind != null) currentFind.set_Value(System.Type.Missing, strTarget);

                } while (currentFind != null);
            }
        }

    }
}
