/*
 * Grades a PowerPoint operation question by opening the candidate's file through PowerPoint
 * automation and checking each required operation point against the presentation. OperationPPT
 * opens the file and calls JudgePPT once per point, adding that point's weight to the earned total
 * when it passes. It then writes the weighted score and the collected messages into the question
 * node's Result and Answer attributes and closes PowerPoint. JudgePPT mostly inspects the first
 * slide and appends a message per recognised code to the shared strResult field; the Set... and
 * Get... helpers turn option names into the RGB integers or enum names PowerPoint reports. Because
 * ClosePPT quits the application the constructor started, an instance handles one OperationPPT
 * call.
 */
using System;
using System.IO;
using System.Xml;
using Lorririx.API.Common;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace Lorririx.NetExam.BLL
{
    public class PowerPointAssist
    {
        /// <summary>
        /// JudgePPT collects its messages here as "|"-terminated pieces; OperationPPT clears the
        /// field first and finally copies it into the Answer attribute.
        /// </summary>
        private string strResult;
        /// <summary>
        /// Started by the constructor; it stays null if that start fails, and PPTOpen then returns
        /// false.
        /// </summary>
        Microsoft.Office.Interop.PowerPoint.Application pptApp = null;
        /// <summary>
        /// Set by PPTOpen, read by JudgePPT and closed by ClosePPT.
        /// </summary>
        Presentation pre = null;
        public PowerPointAssist()
        {
            // A failure to start PowerPoint is swallowed here. The null pptApp then makes
            // PPTOpen's first access throw, and its catch turns that into false.
            try
            {
                pptApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            }
            catch
            {
            }
        }
        public bool PPTOpen(string strFile)
        {
            try
            {
                // Version "9.0" uses OpenOld and every other version uses Open; both open the file
                // read-only, not as untitled, and without a window.
                if (pptApp.Version == "9.0")
                    pre = pptApp.Presentations.OpenOld(strFile, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                else
                    pre = pptApp.Presentations.Open(strFile, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                return true;
            }
            catch (System.Exception)
            {
                // On failure the partly opened presentation and the application are shut down
                // here, and the caller reports the open error.
                if (pre != null) pre.Close();
                if (pptApp != null) pptApp.Quit();
                System.GC.Collect();
                return false;
            }
        }
        /// <summary>
        /// 关闭幻灯片PPT
        /// </summary>
        public void ClosePPT()
        {
            // The presentation is closed before the application is quit; both null checks allow
            // for a failed start or open.
            if (pre != null)
                pre.Close();
            if (pptApp != null)
                pptApp.Quit();
            System.GC.Collect();
        }
        #region 对ppt进行操作

        /// <summary>
        /// 对PPT进行操作
        /// </summary>
        public void OperationPPT(XmlNode nodeQues, string[,] strParamValue, string[] strOprateCode, int[] iScore, string strPath)
        {

            try
            {
                // Reset so that no earlier messages carry over.
                strResult = null;
                decimal dFullScore = 0;
                decimal dResult = 0;
                // A missing file or a failed open skips all checks, so dResult stays 0 and the
                // node gets "0.00" with the error text as its answer.
                if (!File.Exists(strPath))
                {
                    strResult = "错误：文件不存在";
                    //考生成绩输出为"0.0$错误：文件不存在"
                }
                else
                {
                    if (!this.PPTOpen(strPath))
                    {
                        strResult = "错误：文件打开失败。";
                    }
                    else
                    {
                        // Dropping the first character of each code leaves the digits JudgePPT
                        // switches on, so "X4" becomes "4".
                        for (int i = 0; i < strOprateCode.Length; i++)
                        {
                            //操作点代码——由字母加数字组成
                            string strcode = strOprateCode[i].Substring(1,
                                strOprateCode[i].Length - 1).Trim();
                            // Every point's weight counts toward the full total whether or not it
                            // passes. Only the first three parameters are trimmed before being
                            // passed on.
                            dFullScore += iScore[i];
                            bool bTemCode = false;
                            bTemCode = JudgePPT(strcode, strParamValue[i, 0].Trim(),
                                strParamValue[i, 1].Trim(), strParamValue[i, 2].Trim(),
                                strParamValue[i, 3], strParamValue[i, 4], strParamValue[i, 5],
                                strParamValue[i, 6], strParamValue[i, 7]);
                            if (bTemCode)
                                dResult += iScore[i];
                        }
                    }
                }
                //判断最后的结果
                if (dResult > 0)
                {
                    // Earned weight over total weight scales the question's Score attribute,
                    // formatted to two decimals. With weights 2, 3 and 5, where the first and last
                    // pass, and Score 20, the result is 7/10*20 = 14.00.
                    decimal dFinalScore = dResult / dFullScore * Func.ConvertToInt32(nodeQues.Attributes["Score"].Value);
                    nodeQues.Attributes["Result"].Value = dFinalScore.ToString("f2");
                    nodeQues.Attributes["Answer"].Value = strResult;
                }
                else
                {
                    nodeQues.Attributes["Result"].Value = "0.00";
                    nodeQues.Attributes["Answer"].Value = strResult;
                }
                // PowerPoint is closed on both the normal and the failing path; on failure the
                // exception is rethrown after closing, for the caller to record.
                ClosePPT();

            }
            catch (Exception)
            {
                ClosePPT();
                throw;
            }
        }

        /// <summary>
        /// 对PPT操作点进行判断
        /// </summary>
        public bool JudgePPT(string strOprateCode, string para1, string para2, string para3,
            string para4, string para5, string para6, string para7, string para8)
        {
            bool btemCode = false;
            // An empty presentation fails any code with one generic message.
            if (pre.Slides.Count == 0)
            {
                strResult += "操作错误|";
                return btemCode;
            }
            // A code outside "1" to "10" adds no message and returns false. Most cases examine
            // only pre.Slides[1], the first slide in PowerPoint's 1-based collection, and stop at
            // the first qualifying shape.
            switch (strOprateCode)
            {
                //插入文本框
                case "1":
                    // A text box or placeholder passes when its trimmed text equals para1 and
                    // para2 names its orientation: "水平" for horizontal, "垂直" for the East Asian
                    // vertical orientation. Any other para2 value never passes.
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppControl in pre.Slides[1].Shapes)
                    {
                        if ((ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox
                            || ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                            && ppControl.TextFrame.TextRange.Text.Trim().Equals(para1.Trim()))
                        {
                            if (para2.Equals("水平") &&
                                ppControl.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal)
                            {
                                strResult += "正确|";
                                btemCode = true;
                                break;
                            }
                            else if (para2.Equals("垂直") &&
                                 ppControl.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast)
                            {
                                strResult += "正确|";
                                btemCode = true;
                                break;
                            }
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:插入文字有误|";
                    break;
                //插入艺术字
                case "2":
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppContrl in pre.Slides[1].Shapes)
                    {
                        // Only AutoShape-type shapes are read for TextEffect text here, and that
                        // text is compared untrimmed against the trimmed para1.
                        if ((ppContrl.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape) && ppContrl.TextEffect.Text.ToString().Equals(para1.Trim()))
                        {
                            strResult += "正确|";
                            btemCode = true;
                            break;
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:插入艺术字有误|";
                    break;
                //插入图片
                case "3":
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppControl in pre.Slides[1].Shapes)
                    {
                        // Any picture on the first slide passes; para1 is not used.
                        if ((ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoPicture))
                        {
                            strResult += "正确|";
                            btemCode = true;
                            break;
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:没有插入图片|";
                    break;
                //设置动画
                //飞入、檫除、盒状、百叶窗
                case "4":
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppControl in pre.Slides[1].Shapes)
                    {
                        // The entry effect is compared by enum member name. For "飞入", a substring
                        // test lets every direction variant pass, such as ppEffectFlyFromLeft;
                        // other effects must match GetEffect's name exactly.
                        string EntryEffect = ppControl.AnimationSettings.EntryEffect.ToString();
                        if (para1.Equals("飞入"))
                        {
                            if (EntryEffect.IndexOf(GetEffect(para1)) >= 0)
                            {
                                strResult += "正确|";
                                btemCode = true;
                                break;
                            }
                        }
                        else
                        {
                            if (EntryEffect.Equals(GetEffect(para1)))
                            {
                                strResult += "正确|";
                                btemCode = true;
                                break;
                            }
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:豫设置动画不正确|";
                    break;
                //设置文本框边框颜色
                //红、绿、蓝、黄
                case "5":
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppControl in pre.Slides[1].Shapes)
                    {
                        // Only text boxes are checked. Office reports a colour as one integer, R +
                        // G*256 + B*65536, and its decimal string is compared with SetColor's
                        // output.
                        if (ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            if (ppControl.Line.ForeColor.RGB.ToString().Equals(SetColor(para1)))
                            {
                                strResult += "正确|";
                                btemCode = true;
                                break;
                            }
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:边框颜色设置有误|";
                    break;
                //设置文本框的字体颜色
                //红、绿、蓝、黄色
                case "6":
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppControl in pre.Slides[1].Shapes)
                    {
                        if (ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            // The font colour of the text box's whole text range is compared the
                            // same way, using names such as "红(255,0,0)" through SetFontColorRGB.
                            if (ppControl.TextFrame.TextRange.Font.Color.RGB.ToString().Equals(SetFontColorRGB(para1)))
                            {
                                strResult += "正确|";
                                btemCode = true;
                                break;
                            }
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:文本框字体颜色设置不对|";
                    break;
                //设置超级链接
                //文本、艺术字、图片
                case "7":
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape ppControl in pre.Slides[1].Shapes)
                    {
                        // The address is cleared for each shape, so a shape passes only through
                        // its own click hyperlink. Text boxes, WordArt (msoTextEffect) and
                        // pictures are read, and para1 only needs to occur inside the address.
                        string strHyperLink = "";
                        if (ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
                        {
                            if (ppControl.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick]
                                .Action.ToString() == "ppActionHyperlink")
                                strHyperLink = ppControl.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick]
                                .Hyperlink.Address.ToString();

                        }
                        else if (ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoTextEffect)
                        {
                            if (ppControl.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Action.ToString() == "ppActionHyperlink")
                                strHyperLink = ppControl.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address.ToString();
                        }
                        else if (ppControl.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                        {
                            if (ppControl.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Action.ToString() == "ppActionHyperlink")
                                strHyperLink = ppControl.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address.ToString();
                        }
                        if (strHyperLink.IndexOf(para1) >= 0)
                        {
                            strResult += "正确|";
                            btemCode = true;
                            break;
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:超级链接设置有误|";
                    break;
                //设置文本框的切换方式
                //水平百叶窗、垂直百叶窗、盒状收缩、盒状、展开、
                //横向棋盘式、纵向棋盘式、向上插入、向下插入、向左插入
                //向右插入、向左抽出、向右抽出、剪切、从菜单栏切出
                //溶解
                case "8":
                    if (pre.Slides.Count > 0)
                    {
                        // The transition is read from the first slide only and compared by enum
                        // member name with GetChangeEffect's result.
                        string strEffect = pre.Slides[1].SlideShowTransition.EntryEffect.ToString();
                        if (strEffect.Equals(GetChangeEffect(para1).Trim()))
                        {
                            strResult += "正确|";
                            btemCode = true;
                        }
                    }
                    if (!btemCode)
                        strResult += "错误:设置切换方式不对|";
                    break;
                //设置换灯片背景颜色
                //红、绿、蓝
                case "9":
                    if (pre.Slides.Count > 0)
                    {
                        // The first slide's background fill colour is compared as an RGB integer
                        // string with SetColorRGB's value.
                        string strRGB = pre.Slides[1].Background.Fill.ForeColor.RGB.ToString().Trim();
                        if (strRGB.Equals(SetColorRGB(para1)))
                        {
                            strResult += "正确|";
                            btemCode = true;
                        }
                    }
                    if (!btemCode)
                    {
                        strResult += "错误:设置换灯片背景颜色有误|";
                    }
                    break;
                //插入新幻灯片
                case "10":
                    // Any presentation with more than one slide passes; the failure message here
                    // has no "错误:" prefix.
                    if (pre.Slides.Count > 1)
                    {
                        strResult += "正确|";
                        btemCode = true;
                    }
                    else
                    {
                        strResult += "没有插入新的幻灯片|";
                    }
                    break;
            }
            return btemCode;
        }
        /// <summary>
        /// 设置颜色
        /// </summary>
        public string SetColor(string strColor)
        {
            // Maps a colour name to the decimal RGB integer used in the border check. "蓝" is
            // (0,0,255), giving 255*65536 = 16711680, and "黄" is 255 + 255*256 = 65535. Green here
            // is 32768, that is 128*256. An unknown name yields "", which no RGB string equals.
            string strResult = "";
            if (strColor.Equals("红"))
            {
                strResult = "255";
            }
            else if (strColor.Equals("绿"))
            {
                strResult = "32768";

            }
            else if (strColor.Equals("蓝"))
            {
                strResult = "16711680";
            }
            else if (strColor.Equals("黄"))
            {
                strResult = "65535";
            }

            return strResult;
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        public string SetColorRGB(string strColor)
        {
            // Expects names carrying the component triple, such as "绿(0,255,0)", which gives
            // 255*256 = 65280. Only red, green and blue are known; anything else yields "".
            string strResult = "";
            if (strColor.Equals("红(255,0,0)"))
            {
                strResult = "255";
            }
            else if (strColor.Equals("绿(0,255,0)"))
            {
                strResult = "65280";

            }
            else if (strColor.Equals("蓝(0,0,255)"))
            {
                strResult = "16711680";
            }

            return strResult;
        }

        /// <summary>
        /// 设置字体颜色
        /// </summary>
        public string SetFontColorRGB(string strColor)
        {
            // Same mapping as SetColorRGB, used by the font-colour check in case 6.
            string strResult = "";
            if (strColor.Equals("红(255,0,0)"))
            {
                strResult = "255";
            }
            else if (strColor.Equals("绿(0,255,0)"))
            {
                strResult = "65280";

            }
            else if (strColor.Equals("蓝(0,0,255)"))
            {
                strResult = "16711680";
            }

            return strResult;
        }

        /// <summary>
        /// 图表切换方式
        /// </summary>
        public string GetChangeEffect(string strChange)
        {
            // Maps a transition name to the PpEntryEffect member name that case 8 compares with
            // the slide's EntryEffect.ToString(). An unknown name yields "" and never matches.
            string strResult = "";
            switch (strChange)
            {
                case "水平百叶窗":
                    strResult = "ppEffectBlindsHorizontal";
                    break;
                case "垂直百叶窗":
                    strResult = "ppEffectBlindsVertical";
                    break;
                case "盒状收缩":
                    strResult = "ppEffectBoxIn";
                    break;
                case "盒状展开":
                    strResult = "ppEffectBoxOut";
                    break;
                case "横向棋盘式":
                    strResult = "ppEffectCheckerboardAcross";
                    break;
                case "纵向棋盘式":
                    strResult = "ppEffectCheckerboardDown";
                    break;
                case "向下插入":
                    strResult = "ppEffectCoverDown";
                    break;
                case "向左插入":
                    strResult = "ppEffectCoverLeft";
                    break;
                case "向右插入":
                    strResult = "ppEffectCoverRight";
                    break;
                case "向上插入":
                    strResult = "ppEffectCoverUp";
                    break;
                case "向左抽出":
                    strResult = "ppEffectUncoverLeft";
                    break;
                case "向右抽出":
                    strResult = "ppEffectUncoverRight";
                    break;
                case "剪切":
                    strResult = "ppEffectCut";
                    break;
                case "从全黑切出":
                    strResult = "ppEffectCutThroughBlack";
                    break;
                case "溶解":
                    strResult = "ppEffectDissolve";
                    break;
            }
            return strResult;

        }
        /// <summary>
        /// 图表设置动画效果
        /// </summary>
        public string GetEffect(string strEffectName)
        {
            // Maps one of four animation names to the effect member name case 4 looks for. "飞入"
            // gives the prefix ppEffectFlyFrom, which case 4 tests with a substring search, and
            // "檫除" maps to ppEffectWipeUp.
            string strResult = "";
            switch (strEffectName)
            {
                case "飞入":
                    strResult = "ppEffectFlyFrom";
                    break;
                case "檫除":
                    strResult = "ppEffectWipeUp";
                    break;
                case "盒状":
                    strResult = "ppEffectBoxIn";
                    break;
                case "百叶窗":
                    strResult = "ppEffectBlindsHorizontal";
                    break;
            }
            return strResult;
        }
        #endregion
    }
}
