/*
 * Turns an XML exam paper into HTML pages for a Windows Forms browser control, and reads the
 * examinee's answers back out of that rendered page. The rendering methods select Subject elements
 * by XPath and write one block per question. Each block's id, div_{type}_{quesId}, is what
 * getAnswers and getContent later split on underscores, so renderers and readers depend on that
 * format. The page script and the controls call the host through window.external (Done,
 * InputStart, InputStop, OpenFile, PlayMedia). getHtmlPaperView renders a read-only graded review
 * instead, and the private helpers supply shuffled options, attachment markup and answer
 * extraction.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Lorririx.API.Common;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>
    /// 试卷处理类
    /// </summary>
    public class ExamPage
    {
        /// <summary> 
        /// 得到指定试卷
        /// </summary>
        /// <param name="xdocPaper">试卷文档</param>
        /// <param name="_quesId">试题编号</param>
        /// <param name="showNotice">显示提示</param>
        public static string getHtmlPaper(XmlDocument xdocPaper, string _quesId, bool showNotice)
        {
            // The page is built in a single StringBuilder. The head carries a UTF-8 meta tag, a
            // style rule that caps attachment images in the divimg class at 600px, and the two
            // script functions used by typing questions (case "7").
            StringBuilder sb = new StringBuilder();
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.Append("<head>");
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sb.Append("<style type=\"text/css\">body{text-align:center;}.divimg img{max-width:600px}</style>");
            sb.Append("<script language=\"javascript\" type=\"text/javascript\" charset=\"gb2312\">");
            // inputStart passes the question id and time value to the host's InputStart. Only when
            // the host returns a truthy value does it disable the start button and enable the end
            // button and the textarea, so the host decides whether typing may begin. The element
            // ids btnType{id}, btnTypeEnd{id} and TextArea{id} must match the ones written in case
            // "7".
            sb.Append("function inputStart(id,m){ var msg=window.external.InputStart(id,m); if(msg){document.getElementById('btnType'+id).disabled='true';document.getElementById('btnTypeEnd'+id).disabled=false;document.getElementById('TextArea'+id).disabled='';}}");
            // inputStop disables the textarea and end button again. The end button in case "7"
            // calls it before notifying the host through InputStop.
            sb.Append("function inputStop(id){document.getElementById('TextArea'+id).disabled='disabled';document.getElementById('btnTypeEnd'+id).disabled='true';}");
            sb.Append("</script>");
            sb.Append("</head>");
            // Selection, cut, paste and copy are cancelled on the whole page. Unlike the other two
            // exam renderers, this body does not block the context menu.
            sb.Append("<body  onselectstart=\"return false\" oncut=\"return false\" onpaste=\"return false\" oncopy=\"return false\">");

            // Every question block is nested inside div_paper, and getAnswers and getContent start
            // their search from this id, so it has to stay unchanged.
            sb.Append("<div id='div_paper' style='float:left'>");
            sb.Append(" <br/>");

            string posTitle;
            XmlNodeList posNodeList;
            XmlNamespaceManager NsMgr = new XmlNamespaceManager(xdocPaper.NameTable);
            NsMgr.AddNamespace("mxh", "");
            // The root element must carry ExamId, ExamneeId and StoreId. The attribute indexer
            // returns null for a missing attribute, so reading Value would throw. All three values
            // are passed to genAttechHtml for each attachment.
            string examId = xdocPaper.DocumentElement.Attributes["ExamId"].Value;
            string examneeId = xdocPaper.DocumentElement.Attributes["ExamneeId"].Value;
            string storeId = xdocPaper.DocumentElement.Attributes["StoreId"].Value;

            // tempType remembers the previous subject's type, and j numbers the section headings.
            // A heading is written whenever the type changes, so subjects are expected to be
            // grouped by type. Types ordered 1,2,1 would produce three headings numbered 一, 二, 三.
            string tempType = "";
            posTitle = "//Subject";
            int j = 1;
            // A null or empty _quesId renders every Subject. Otherwise only subjects whose QuesId
            // equals it are rendered, for example "Q7" gives //Subject[@QuesId='Q7'].
            if (_quesId != null && !_quesId.Equals(string.Empty))
            {
                posTitle = string.Format("//Subject[@QuesId='{0}']", _quesId);
            }
            XmlNodeList subjects = xdocPaper.SelectNodes(posTitle);
            foreach (XmlNode subject in subjects)
            {
                // Each Subject needs QuesId, OrderNo, Score, QuesType, Key, Answer and Image
                // attributes, and their values are trimmed. The question text is taken from the
                // first child node, so that node must hold the content.
                string quesId = subject.Attributes["QuesId"].Value.Trim();
                string orderNo = subject.Attributes["OrderNo"].Value.Trim();
                string score = subject.Attributes["Score"].Value.Trim();
                string quesType = subject.Attributes["QuesType"].Value.Trim();
                string key = subject.Attributes["Key"].Value.Trim();
                string answer = subject.Attributes["Answer"].Value.Trim();
                string Content = subject.ChildNodes[0].InnerText;//注：innertext缺少uft-8属性
                string image = subject.Attributes["Image"].Value.Trim();

                // On a type change, the heading shows the Chinese numeral for j, the type name
                // from Func.GetQuestionTypeName, and the count of all subjects of that type in the
                // whole document. The count ignores the _quesId filter, so a single rendered
                // question still shows its full section count. The type is inserted unquoted, so
                // the XPath compares it as a number.
                if (tempType != quesType)
                {
                    tempType = quesType;
                    XmlNodeList TypeTotal = xdocPaper.SelectNodes("//Subject[@QuesType=" + quesType + "]");
                    sb.Append(string.Format("<br/><div style='float:left;font-weight: bold;font-size: 16px;color:#003399;'>{0}、{1} (共{2}题)</div>", numberToUpper(j), Func.GetQuestionTypeName(tempType), TypeTotal.Count));
                    j++;
                }

                // div_{type}_{quesId} is the block id that getAnswers parses: the middle part
                // chooses the reader and the last part becomes the dictionary key.
                sb.Append(string.Format("<div id=div_{0}_{1} name='div_subject' style='clear:both;background-color: #FFFFFF;border: 1px solid #F5F5F5;padding-left: 10px; padding-top: 10px;padding-bottom: 10px;width:100%;'>", tempType, quesId));
                sb.Append("<div style='float:left;'>" + orderNo + "、</div>");
                sb.Append("<div style='float:left;font-weight: bold;text-align:left;'>" + Content + "</div>");
                sb.Append("<div style='float:left;'>（" + score + "分）</div>");
                // With showNotice set, a small "?" box carries the reference key as its tooltip.
                // Here the key is shown as stored, because options are not shuffled in this
                // method.
                if (showNotice) sb.Append("<div style='float:right;width:22px;background-color: #ffe66f;cursor:pointer;' title='参考答案：" + key + "' >?</div>");

                // This inner div holds the answer controls. It and the outer question block are
                // both closed after the switch.
                sb.Append("<div style='clear:both;text-align:left;padding-left:20px;padding-top:5px;width:100%;'>");
                // The type codes handled are 1 single choice, 2 multiple choice, 3 true/false, 4
                // fill-in blanks, 5 operation, 6 essay and 7 typing. Any other code gets only the
                // number, text and score.
                switch (quesType)
                {
                    // Attachments come before the options. Image holds a file name, and
                    // genAttechHtml picks the markup by its extension.
                    case "1":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            for (int m = 0; m < posNodeList.Count; m++)
                            {
                                // Options are lettered by position, 65 + m, so m=0 is 'A' and m=1
                                // is 'B'. The letter is the radio value, and the radio is
                                // pre-checked when the stored Answer equals that letter. The
                                // shared name radioGroup_{quesId} makes the radios exclusive
                                // within one question. onpropertychange reports to the host's Done
                                // with the question id.
                                sb.Append(string.Format("<div style='clear:both;text-align:left;'><input type='radio' name='radioGroup_{0}' onpropertychange =\"window.external.Done('{0}');\"  value='{1}' {3}/>{1}、{2}</div>",
                                    quesId, (char)(65 + m), posNodeList[m].InnerText, answer == ((char)(65 + m)).ToString() ? "checked" : ""));
                            }
                        }

                        break;
                    case "2":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            for (int k = 0; k < posNodeList.Count; k++)
                            {
                                // A checkbox is pre-checked when the stored Answer contains its
                                // letter. For example, Answer "AC" checks the first and third
                                // options. All checkboxes share the id chk_{quesId}.
                                sb.Append(string.Format("<div style='clear:both;text-align:left;'><input type='checkbox' id='chk_{0}' name='checkbox' onpropertychange =\"window.external.Done('{0}');\"  value='{1}'  {3}/>{1}、{2}</div>",
                                    quesId, (char)(65 + k), posNodeList[k].InnerText, answer.Contains(((char)(65 + k)).ToString()) ? "checked" : ""));
                            }
                        }
                        break;
                    case "3":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        // A stored answer of either the character or "1" checks the first radio,
                        // and either the character or "0" checks the second. The radio value is
                        // always the character, so getCheckAnswer reads back the character form.
                        sb.Append(string.Format("<div><input type='radio' name='radioGroup_{0}' value='对' onpropertychange =\"window.external.Done('{0}');\"  {1}> 对 </div>",
                                     quesId, (answer == "对" || answer == "1") ? "checked" : ""));
                        sb.Append(string.Format("<div><input type='radio' name='radioGroup_{0}' value='错' onpropertychange =\"window.external.Done('{0}');\"  {1}> 错 </div>",
                                     quesId, (answer == "错" || answer == "0") ? "checked" : ""));
                        break;
                    case "4":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        // The number of blanks comes from Key, not Answer. Key "x|y|z" gives three
                        // inputs named txt_{quesId}0 to txt_{quesId}2, lettered A to C. Answer
                        // "a|b" fills the first two and leaves the third empty. Stored values are
                        // HTML-encoded because they sit inside a quoted value attribute.
                        string[] arrKey = key.Split('|');
                        string[] arrAnswer = answer.Split('|');
                        for (int l = 0; l < arrKey.Length; l++)
                        {
                            sb.Append(string.Format("<div>{0}、<input type='text' name='txt_{1}{2}' style='width:80%;' maxlength='999' onchange=\"window.external.Done('{1}');\" value='{3}'/></div>",
                                (char)(65 + l), quesId, l.ToString(), arrAnswer.Length > l ? System.Net.WebUtility.HtmlEncode(arrAnswer[l]) : ""));
                        }
                        break;
                    case "5":
                        // Operation questions get no attachment markup here, only a button that
                        // passes the question id and the Image value to the host's OpenFile.
                        sb.Append(string.Format("<div> <input type=\"button\" value=\"打开操作\" style='align:right;' onclick=\"window.external.OpenFile('{0}','{1}');\" /></div>", quesId, image));
                        break;
                    case "6":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        // The stored essay answer is written between the textarea tags as it is,
                        // without encoding.
                        sb.Append(string.Format("<div><textarea id='TextArea{0}' name='textarea' rows='2' onpropertychange=\"window.external.Done('{0}');\" style='width: 90%; height: 170px' >{1}</textarea></div>",
                            quesId, answer));
                        break;
                    case "7":
                        // The time value comes from the first Items/Item and defaults to "0". It
                        // is written unquoted as inputStart's second argument, so it must be a
                        // valid script literal such as a number. The Key is shown in the heading
                        // as the text to be typed.
                        string sec = "0";
                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            sec = posNodeList[0].InnerText;  //输入时间
                        }
                        sb.Append(string.Format("<br/><div style='font-weight: bold;font-size: 16px;color:#003399;'>{0}</div>", key));
                        // Any disabled attribute disables an HTML control whatever its value, so
                        // the end button starts disabled even though it reads disabled='false'. It
                        // stays disabled until inputStart enables it.
                        sb.Append(string.Format("<div><input type=\"button\" id='btnType{0}' value=\"开始\" style='align:right;' onclick=\"inputStart('{0}',{1});\" /><input type=\"button\" id='btnTypeEnd{0}' value=\"结束\" disabled='false' style='align:right;' onclick=\"inputStop('{0}');window.external.InputStop('{0}');\" /></div>", quesId, sec));
                        // The textarea starts disabled, so typing cannot begin until the host
                        // approves it through inputStart.
                        sb.Append(string.Format("<div><textarea id='TextArea{0}'  disabled='disabled' name='textarea' style='width: 90%; height: 170px'>{1}</textarea></div>",
                            quesId, answer));
                        break;
                    default:
                        break;
                }
                // Closes the answer div and then the question block opened at div_{type}_{quesId}.
                sb.Append("</div></div>");

            }
            sb.Append("</div>");
            sb.Append("</body>");
            sb.Append("</html>");
            return sb.ToString();
        }


        /// <summary> 
        /// 得到指定试卷 选项随机排序
        /// </summary>
        /// <param name="xdocPaper">试卷文档</param>
        /// <param name="_quesId">试题编号</param>
        /// <param name="showNotice">显示提示</param>
        public static string getHtmlPaperRandomOption(XmlDocument xdocPaper, string _quesId, bool showNotice)
        {
            // Builds the same page as the three-argument getHtmlPaper, with three differences:
            // choice options are shuffled, the hint box is written after the controls with the key
            // remapped to the letters on screen, and the context menu is blocked as well.
            StringBuilder sb = new StringBuilder();
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.Append("<head>");
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sb.Append("<style type=\"text/css\">body{text-align:center;} .divimg img{max-width:600px}</style>");
            sb.Append("<script language=\"javascript\" type=\"text/javascript\">");
            sb.Append("function inputStart(id,m){ var msg=window.external.InputStart(id,m); if(msg){document.getElementById('btnType'+id).disabled='true';document.getElementById('btnTypeEnd'+id).disabled=false;document.getElementById('TextArea'+id).disabled='';}}");
            sb.Append("function inputStop(id){document.getElementById('TextArea'+id).disabled='disabled';document.getElementById('btnTypeEnd'+id).disabled='true';}");
            sb.Append("</script>");
            sb.Append("</head>");
            // This body also cancels the context menu through window.event.returnValue.
            sb.Append("<body oncontextmenu=\"window.event.returnValue=false\"  onselectstart=\"return false\" oncut=\"return false\" onpaste=\"return false\" oncopy=\"return false\">");

            sb.Append("<div id='div_paper' style='float:left'>");
            sb.Append(" <br/>");

            string posTitle;
            XmlNodeList posNodeList;
            XmlNamespaceManager NsMgr = new XmlNamespaceManager(xdocPaper.NameTable);
            NsMgr.AddNamespace("mxh", "");
            string examId = xdocPaper.DocumentElement.Attributes["ExamId"].Value;
            string examneeId = xdocPaper.DocumentElement.Attributes["ExamneeId"].Value;
            string storeId = xdocPaper.DocumentElement.Attributes["StoreId"].Value;

            // The same heading rules as getHtmlPaper apply: a heading per change of type, numbered
            // by j, with the document-wide count for that type.
            string tempType = "";
            posTitle = "//Subject";
            int j = 1;

            if (_quesId != null && !_quesId.Equals(string.Empty))
            {
                posTitle = string.Format("//Subject[@QuesId='{0}']", _quesId);
            }
            XmlNodeList subjects = xdocPaper.SelectNodes(posTitle);
            foreach (XmlNode subject in subjects)
            {
                string quesId = subject.Attributes["QuesId"].Value.Trim();
                string orderNo = subject.Attributes["OrderNo"].Value.Trim();
                string score = subject.Attributes["Score"].Value.Trim();
                string quesType = subject.Attributes["QuesType"].Value.Trim();
                string key = subject.Attributes["Key"].Value.Trim();
                // tmpKey starts as the raw Key. For choice questions it is rewritten into the
                // letters shown after shuffling, so the tooltip matches what the examinee sees.
                string tmpKey = subject.Attributes["Key"].Value.Trim();
                string answer = subject.Attributes["Answer"].Value.Trim();
                string Content = subject.ChildNodes[0].InnerText;//注：innertext缺少uft-8属性
                string image = subject.Attributes["Image"].Value.Trim();

                if (tempType != quesType)
                {
                    tempType = quesType;
                    XmlNodeList TypeTotal = xdocPaper.SelectNodes("//Subject[@QuesType=" + quesType + "]");
                    sb.Append(string.Format("<br/><div style='float:left;font-weight: bold;font-size: 16px;color:#003399;'>{0}、{1} (共{2}题)</div>", numberToUpper(j), Func.GetQuestionTypeName(tempType), TypeTotal.Count));
                    j++;
                }

                sb.Append(string.Format("<div id=div_{0}_{1} name='div_subject' style='clear:both;background-color: #FFFFFF;border: 1px solid #F5F5F5;padding-left: 10px; padding-top: 10px;padding-bottom: 10px;width:100%;'>", tempType, quesId));
                sb.Append("<div style='float:left;'>" + orderNo + "、</div>");
                sb.Append("<div style='float:left;font-weight: bold;text-align:left;'>" + Content + "</div>");
                sb.Append("<div style='float:left;'>（" + score + "分）</div>");
                sb.Append("<div style='clear:both;text-align:left;padding-left:20px;padding-top:5px;width:100%;'>");
                switch (quesType)
                {
                    case "1":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            // getRandomOption returns entries of the form "originalLetter|text" in
                            // display order. Splitting with a limit of 2 keeps option text that
                            // itself contains '|' whole in arrVal[1].
                            string[] arrRandom = getRandomOption(posNodeList);//随机选项
                            for (int k = 0; k < arrRandom.Length; k++)
                            {
                                string[] arrVal = arrRandom[k].Split(new char[] { '|' }, 2);
                                // The value is the original letter, and the label is the display
                                // position letter. Stored answers and submitted answers therefore
                                // stay in original letters whatever the shuffle. For example,
                                // original B shown third gets label C and value B; if Key is B,
                                // tmpKey becomes "C". The group name here is group_{quesId}.
                                sb.Append(string.Format("<div><input type='radio' name='group_{0}' value='{1}' onpropertychange =\"window.external.Done('{0}');\"  {4}/>{2}、{3}</div>",
                                             quesId, arrVal[0], (char)(65 + k), arrVal[1], answer == arrVal[0] ? "checked" : ""));
                                if (key == arrVal[0])
                                    tmpKey = ((char)(65 + k)).ToString();
                            }
                        }
                        break;
                    case "2":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            // tmpKey is cleared, then built in display order from every position
                            // whose original letter appears in Key. For example, Key "AC" with
                            // display order C, A, B gives tmpKey "AB".
                            tmpKey = "";//多选题复位参考答案
                            string[] arrRandom = getRandomOption(posNodeList);//随机选项
                            for (int k = 0; k < arrRandom.Length; k++)
                            {
                                string[] arrVal = arrRandom[k].Split(new char[] { '|' }, 2);
                                // Checkboxes report through onchange here rather than
                                // onpropertychange. Because getCheckAnswer concatenates checked
                                // values in page order, a submitted answer can come back as "CA"
                                // rather than "AC".
                                sb.Append(string.Format("<div><input type='checkbox' id='chk_{0}' name='checkbox' value='{1}' onchange =\"window.external.Done('{0}');\" {4}/>{2}、{3}</div>", quesId, arrVal[0], (char)(65 + k), arrVal[1], answer.Contains(arrVal[0]) ? "checked" : ""));
                                if (key.Contains(arrVal[0]))
                                    tmpKey += ((char)(65 + k)).ToString();
                            }
                        }
                        break;
                    case "3":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        sb.Append(string.Format("<div><input type='radio' name='radioGroup_{0}' value='对' onpropertychange =\"window.external.Done('{0}');\"  {1}> 对 </div>",
                                     quesId, (answer == "对" || answer == "1") ? "checked" : ""));
                        sb.Append(string.Format("<div><input type='radio' name='radioGroup_{0}' value='错' onpropertychange =\"window.external.Done('{0}');\"  {1}> 错 </div>",
                                     quesId, (answer == "错" || answer == "0") ? "checked" : ""));
                        break;
                    case "4":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        // Fill-in blanks are rendered exactly as in getHtmlPaper: the count comes
                        // from Key, and stored values are HTML-encoded.
                        string[] arrKey = key.Split('|');
                        string[] arrAnswer = answer.Split('|');
                        for (int l = 0; l < arrKey.Length; l++)
                        {
                            sb.Append(string.Format("<div>{0}、<input type='text' name='txt_{1}{2}' style='width:80%;' maxlength='999' onchange=\"window.external.Done('{1}');\" value='{3}'/></div>",
                                (char)(65 + l), quesId, l.ToString(), arrAnswer.Length > l ? System.Net.WebUtility.HtmlEncode(arrAnswer[l]) : ""));
                        }
                        break;
                    case "5":
                        sb.Append(string.Format("<div> <input type=\"button\" value=\"打开操作\" style='align:right;' onclick=\"window.external.OpenFile('{0}','{1}');\" /></div>", quesId, image));
                        break;
                    case "6":
                        //附件
                        if (!string.IsNullOrEmpty(image))
                            sb.Append(genAttechHtml(examId, examneeId, quesId, image, storeId));

                        sb.Append(string.Format("<div><textarea id='TextArea{0}' name='textarea' rows='2' onpropertychange=\"window.external.Done('{0}');\" style='width: 90%; height: 170px' >{1}</textarea></div>",
                            quesId, answer));
                        break;
                    case "7":
                        // Typing questions follow the same start/stop flow as in getHtmlPaper,
                        // with the same ids for the script functions.
                        string sec = "0";
                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            sec = posNodeList[0].InnerText;  //输入时间
                        }
                        sb.Append(string.Format("<br/><div style='font-weight: bold;font-size: 16px;color:#003399;'>{0}</div>", key));
                        sb.Append(string.Format("<div><input type=\"button\" id='btnType{0}' value=\"开始\" style='align:right;' onclick=\"inputStart('{0}',{1});\" /><input type=\"button\" id='btnTypeEnd{0}' value=\"结束\" disabled='false' style='align:right;' onclick=\"inputStop('{0}');window.external.InputStop('{0}');\" /></div>", quesId, sec));
                        sb.Append(string.Format("<div><textarea id='TextArea{0}'  disabled='disabled' name='textarea' style='width: 90%; height: 170px'>{1}</textarea></div>",
                                    quesId, answer));
                        break;
                    default:
                        break;
                }
                // The hint box sits inside the answer div, after the controls. For types other
                // than 1 and 2, tmpKey is still the raw Key.
                if (showNotice) sb.Append("<div style='float:right;width:22px;background-color: #ffe66f;cursor:pointer;' title='参考答案：" + tmpKey + "' >?</div>");
                sb.Append("</div></div>");
            }
            sb.Append("</div>");
            sb.Append("</body>");
            sb.Append("</html>");
            return sb.ToString();
        }

        /// <summary> 
        /// 得到指定试卷
        /// </summary>
        /// <param name="xdocPaper">试卷文档</param>
        /// <param name="_quesId">试题编号</param>
        public static string getHtmlPaper(XmlDocument xdocPaper, string _quesId)
        {
            // This two-argument overload shuffles choices like getHtmlPaperRandomOption, but shows
            // no hint box, adds no attachment markup, and leaves the per-type count out of the
            // headings.
            StringBuilder sb = new StringBuilder();
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.Append("<head>");
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sb.Append("<style type=\"text/css\">body{text-align:center;}.divimg img{max-width:600px}</style>");
            sb.Append("<script language=\"javascript\" type=\"text/javascript\">");
            sb.Append("function inputStart(id,m){ var msg=window.external.InputStart(id,m); if(msg){document.getElementById('btnType'+id).disabled='true';document.getElementById('btnTypeEnd'+id).disabled=false;document.getElementById('TextArea'+id).disabled='';}}");
            sb.Append("function inputStop(id){document.getElementById('TextArea'+id).disabled='disabled';document.getElementById('btnTypeEnd'+id).disabled='true';}");
            sb.Append("</script>");
            sb.Append("</head>");
            sb.Append("<body oncontextmenu=\"window.event.returnValue=false\"  onselectstart=\"return false\" oncut=\"return false\" onpaste=\"return false\" oncopy=\"return false\">");

            sb.Append("<div id='div_paper' style='float:left'>");
            sb.Append(" <br/>");

            string posTitle;
            XmlNodeList posNodeList;
            XmlNamespaceManager NsMgr = new XmlNamespaceManager(xdocPaper.NameTable);
            NsMgr.AddNamespace("mxh", "");
            string examId = xdocPaper.DocumentElement.Attributes["ExamId"].Value;
            string examneeId = xdocPaper.DocumentElement.Attributes["ExamneeId"].Value;
            string storeId = xdocPaper.DocumentElement.Attributes["StoreId"].Value;

            string tempType = "";
            posTitle = "//Subject";
            int j = 1;

            if (_quesId != null && !_quesId.Equals(string.Empty))
            {
                posTitle = string.Format("//Subject[@QuesId='{0}']", _quesId);
            }
            XmlNodeList subjects = xdocPaper.SelectNodes(posTitle);
            foreach (XmlNode subject in subjects)
            {
                string quesId = subject.Attributes["QuesId"].Value.Trim();
                string orderNo = subject.Attributes["OrderNo"].Value.Trim();
                string score = subject.Attributes["Score"].Value.Trim();
                string quesType = subject.Attributes["QuesType"].Value.Trim();
                string key = subject.Attributes["Key"].Value.Trim();
                string answer = subject.Attributes["Answer"].Value.Trim();
                string Content = subject.ChildNodes[0].InnerText;//注：innertext缺少uft-8属性
                string image = subject.Attributes["Image"].Value.Trim();

                if (tempType != quesType)
                {
                    tempType = quesType;
                    // The heading here shows only the numeral and the type name.
                    sb.Append(string.Format("<br/><div style='float:left;font-weight: bold;font-size: 16px;color:#003399;'>{0}、{1}</div>", numberToUpper(j), Func.GetQuestionTypeName(tempType)));
                    j++;
                }
                sb.Append(string.Format("<div id=div_{0}_{1} name='div_subject' style='clear:both;background-color: #FFFFFF;border: 1px solid #F5F5F5;padding-left: 10px; padding-top: 10px;padding-bottom: 10px;width:100%;'>", tempType, quesId));
                sb.Append("<div style='float:left;'>" + orderNo + "、</div>");
                sb.Append("<div style='float:left;font-weight: bold;text-align:left;'>" + Content + "</div>");
                sb.Append("<div style='float:left;'>（" + score + "分）</div>");

                sb.Append("<div style='clear:both;text-align:left;padding-left:20px;padding-top:5px;width:100%;'>");
                switch (quesType)
                {
                    // Unlike the other renderers, no genAttechHtml call is made for any type.
                    // Image is used only by the operation button in case "5".
                    case "1":
                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            // The same shuffle scheme applies: values are original letters, and
                            // labels are display positions.
                            string[] arrRandom = getRandomOption(posNodeList);//随机选项
                            for (int k = 0; k < arrRandom.Length; k++)
                            {
                                string[] arrVal = arrRandom[k].Split(new char[] { '|' }, 2);
                                sb.Append(string.Format("<div><input type='radio' name='group_{0}' value='{1}' onpropertychange =\"window.external.Done('{0}');\"  {4}/>{2}、{3}</div>",
                                             quesId, arrVal[0], (char)(65 + k), arrVal[1], answer == arrVal[0] ? "checked" : ""));
                            }
                        }
                        break;
                    case "2":
                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            string[] arrRandom = getRandomOption(posNodeList);//随机选项
                            for (int k = 0; k < arrRandom.Length; k++)
                            {
                                string[] arrVal = arrRandom[k].Split(new char[] { '|' }, 2);
                                // Checkbox state comes from the stored Answer containing the
                                // original letter, and changes are reported through onchange.
                                sb.Append(string.Format("<div><input type='checkbox' id='chk_{0}' name='checkbox' value='{1}' onchange =\"window.external.Done('{0}');\" {4}/>{2}、{3}</div>", quesId, arrVal[0], (char)(65 + k), arrVal[1], answer.Contains(arrVal[0]) ? "checked" : ""));
                            }
                        }
                        break;
                    case "3":
                        sb.Append(string.Format("<div><input type='radio' name='radioGroup_{0}' value='对' onpropertychange =\"window.external.Done('{0}');\"  {1}> 对 </div>",
                                     quesId, (answer == "对" || answer == "1") ? "checked" : ""));
                        sb.Append(string.Format("<div><input type='radio' name='radioGroup_{0}' value='错' onpropertychange =\"window.external.Done('{0}');\"  {1}> 错 </div>",
                                     quesId, (answer == "错" || answer == "0") ? "checked" : ""));
                        break;
                    case "4":
                        string[] arrKey = key.Split('|');
                        string[] arrAnswer = answer.Split('|');
                        for (int l = 0; l < arrKey.Length; l++)
                        {
                            // Fill-in blanks follow Key for their count and Answer for their
                            // pre-filled values, as in the other renderers.
                            sb.Append(string.Format("<div>{0}、<input type='text' name='txt_{1}{2}' style='width:80%;' maxlength='999' onchange=\"window.external.Done('{1}');\" value='{3}'/></div>",
                                (char)(65 + l), quesId, l.ToString(), arrAnswer.Length > l ? System.Net.WebUtility.HtmlEncode(arrAnswer[l]) : ""));
                        }
                        break;
                    case "5":
                        sb.Append(string.Format("<div> <input type=\"button\" value=\"打开操作\" style='align:right;' onclick=\"window.external.OpenFile('{0}','{1}');\" /></div>", quesId, image));
                        break;
                    case "6":
                        sb.Append(string.Format("<div><textarea id='TextArea{0}' name='textarea' rows='2' onpropertychange=\"window.external.Done('{0}');\" style='width: 90%; height: 170px' >{1}</textarea></div>",
                            quesId, answer));
                        break;
                    case "7":
                        string sec = "0";
                        posNodeList = subject.SelectNodes("Items/Item");
                        if (posNodeList.Count > 0)
                        {
                            sec = posNodeList[0].InnerText;  //输入时间
                        }
                        sb.Append(string.Format("<br/><div style='font-weight: bold;font-size: 16px;color:#003399;'>{0}</div>", key));
                        sb.Append(string.Format("<div><input type=\"button\" id='btnType{0}' value=\"开始\" style='align:right;' onclick=\"inputStart('{0}',{1});\" /><input type=\"button\" id='btnTypeEnd{0}' value=\"结束\" disabled='false' style='align:right;' onclick=\"inputStop('{0}');window.external.InputStop('{0}');\" /></div>", quesId, sec));
                        sb.Append(string.Format("<div><textarea id='TextArea{0}'  disabled='disabled' name='textarea' style='width: 90%; height: 170px'>{1}</textarea></div>",
                                    quesId, answer));
                        break;
                    default:
                        break;
                }
                sb.Append("</div></div>");

            }
            sb.Append("</div>");
            sb.Append("</body>");
            sb.Append("</html>");
            return sb.ToString();
        }

        /// <summary> 
        /// 得到试卷
        /// </summary>
        public static string getHtmlPaperView(XmlDocument xdocPaper, string examName, string subTitle)
        {
            // Renders a read-only review with the given title and subtitle, then subjects grouped
            // by QuesType 1 to 7 in that order regardless of their order in the document. Each
            // subject shows its score, any deduction, the key and the answer, and exam photos come
            // last. The page has no script and no answer controls, so getAnswers finds nothing to
            // read from it.
            StringBuilder sb = new StringBuilder();
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.Append("<head>");
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sb.Append("<style type=\"text/css\">body{text-align:center;}.divimg img{max-width:600px}</style>");
            sb.Append("</head>");
            sb.Append("<body oncontextmenu=\"window.event.returnValue=false\">");

            sb.Append("<div id='div_paper' style='margin:0 auto;width:100%;background-color:#FFFFFF;'>");
            sb.Append(" <br/>");
            sb.Append(string.Format("<div style='font-weight: bold;font-size: 24px;text-align:center'>{0}</div>", examName));
            sb.Append(" <br/>");
            sb.Append(string.Format("<div style='font-size: 18px;text-align:center'>{0}</div>", subTitle));

            string tempType;
            string posTitle;
            XmlNamespaceManager NsMgr = new XmlNamespaceManager(xdocPaper.NameTable);
            NsMgr.AddNamespace("mxh", "");
            string examId = xdocPaper.DocumentElement.Attributes["ExamId"].Value;
            string examneeId = xdocPaper.DocumentElement.Attributes["ExamneeId"].Value;
            string storeId = xdocPaper.DocumentElement.Attributes["StoreId"].Value;

            string fontColor = "blue";
            int iOrder = 0;
            // Only types 1 to 7 are queried. iOrder counts non-empty types only, so if no type 2
            // subjects exist, type 3 gets the numeral 二. This method numbers its headings with
            // Func.numberToUpper rather than the local numberToUpper.
            for (int i = 1; i < 8; i++)
            {
                tempType = i.ToString();
                posTitle = "//Subject[@QuesType=" + tempType + "]";
                XmlNodeList nodes = xdocPaper.SelectNodes(posTitle);
                if (nodes.Count > 0)
                {
                    iOrder++;
                    sb.Append(string.Format("<br/><div style='float:left;font-weight: bold;font-size: 16px;color:#003399;'>{0}、{1} （共 {2} 题 ）</div>", Func.numberToUpper(iOrder), Func.GetQuestionTypeName(tempType), nodes.Count.ToString()));

                    foreach (XmlNode subject in nodes)
                    {
                        string quesId = subject.Attributes["QuesId"].Value.Trim();
                        string orderNo = subject.Attributes["OrderNo"].Value.Trim();
                        string score = subject.Attributes["Score"].Value.Trim();
                        string quesType = subject.Attributes["QuesType"].Value.Trim();
                        string key = subject.Attributes["Key"].Value.Trim();
                        string answer = subject.Attributes["Answer"].Value.Trim();
                        // Besides the attributes the exam renderers need, review subjects must
                        // carry Result. Types other than 5 and 7 also need Analytic.
                        string result = subject.Attributes["Result"].Value.Trim();
                        // Any occurrence of "UTF-8" in the question text is replaced with "gb2312"
                        // before it is written out.
                        string Content = subject.ChildNodes[0].InnerText.Replace("UTF-8", "gb2312");

                        sb.Append(string.Format("<br/><div id=div_{0}_{1} style='background-color: #FFFFFF;border: 1px solid #F5F5F5;width:98%;'>", quesType, quesId));
                        sb.Append("<div style='float:left;'>" + orderNo + "、</div>");
                        sb.Append("<div style='float:left;font-weight: bold;text-align:left;'>" + Content);

                        sb.Append("</div>");

                        // The deduction is Score minus Result, converted with
                        // Func.ConvertToDecimal. For example, Score 5 and Result 3 give "( 5.0分
                        // 扣：2.0 分)" and red answer text. Result equal to or above Score shows the
                        // raw score with ".00" removed, so "2.00" becomes "2", and the text is
                        // blue.
                        decimal quesScore = Func.ConvertToDecimal(subject.Attributes["Score"].Value);
                        decimal quesResult = Func.ConvertToDecimal(subject.Attributes["Result"].Value);
                        decimal cutScore = quesScore - quesResult;
                        if (cutScore > 0)
                        {
                            sb.Append(" <div style='float:left;'>( " + quesScore.ToString("f1") + "分  扣：" + cutScore.ToString("f1") + " 分)");  //扣分
                            sb.Append("</div><br/>");
                            // fontColor is reset for every subject, and the answer sections below
                            // are drawn in it.
                            fontColor = "red";
                        }
                        else
                        {
                            sb.Append("<div style='float:left;'>(" + subject.Attributes["Score"].Value.Trim().Replace(".00", "") + "分)");
                            sb.Append("</div><br/>");
                            fontColor = "blue";
                        }

                        // Options are listed as plain text lettered A, B, … in document order,
                        // with no shuffle, so the letters agree with the stored Key.
                        if (quesType == "1" || quesType == "2")   //选择题
                        {
                            XmlNodeList optionResult = subject.SelectNodes("Items/Item");  //选项
                            if (optionResult.Count > 0)
                            {
                                sb.Append("<div style='clear:both;text-align:left;'>");
                                for (int j = 0; j < optionResult.Count; j++)
                                {
                                    sb.Append(string.Format("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;{0}、{1}<br/>", (char)(65 + j), optionResult[j].InnerText));
                                }
                                sb.Append("</div>");
                            }
                        }

                        if (quesType == "5")  //操作题
                        {
                            // Operation answers become numbered steps: newlines turn into '|',
                            // outer pipes are trimmed, and the result is split. For example,
                            // "open\nsave\n" gives "open|save|", then "open|save", then 第1步 open
                            // and 第2步 save. An empty answer yields a single empty step.
                            string[] arr = subject.Attributes["Answer"].Value.Replace("\n", "|").Trim(new char[] { '|' }).Split('|');
                            sb.Append(string.Format("<br/><div style='clear:both;text-align:left;font-family:楷体;color:{0};'>", fontColor));
                            sb.Append("<br/>&nbsp;&nbsp;&nbsp;&nbsp;操作结果：");
                            for (int j = 0; j < arr.Length; j++)
                            {
                                sb.Append(string.Format("<br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;第{0}步：{1}", (j + 1), arr[j]));
                            }
                            sb.Append("</div>");
                        }
                        else if (quesType == "7")   //打字
                        {
                            // Typing questions show the target text from Key and the typed text
                            // from Answer, both unencoded.
                            sb.Append(string.Format("<br/><div style='clear:both;text-align:left;font-family:楷体;color:{0};'>&nbsp;&nbsp;&nbsp;&nbsp;打字内容：{1}</div>", fontColor, subject.Attributes["Key"].Value));
                            sb.Append(string.Format("<br/><div style='clear:both;text-align:left;font-family:楷体;color:{0};'>&nbsp;&nbsp;&nbsp;&nbsp;输入结果：{1}</div>", fontColor, subject.Attributes["Answer"].Value));
                        }
                        else
                        {
                            // For the remaining types the key and the examinee's answer are shown,
                            // and the Analytic line is added only when that attribute is
                            // non-empty.
                            sb.Append(string.Format("<br/><div style='clear:both;text-align:left;font-family:楷体;color:{0};'>&nbsp;&nbsp;&nbsp;&nbsp;正确答案：{1}", fontColor, subject.Attributes["Key"].Value));
                            sb.Append("<br/>&nbsp;&nbsp;&nbsp;&nbsp;考生作答：" + subject.Attributes["Answer"].Value);
                            if (subject.Attributes["Analytic"].Value != string.Empty)
                                sb.Append("<br/>&nbsp;&nbsp;&nbsp;&nbsp;试题解析：" + subject.Attributes["Analytic"].Value);
                            sb.Append("</div>");
                        }
                        sb.Append("</div>");
                    }
                }
            }

            // Each photo node's text is a relative path appended to the exam server URL built from
            // SysEnv.ServerIP on port 8888. Each photo is shown as a 192 by 144 thumbnail.
            XmlNodeList thumbnailNodes = xdocPaper.SelectNodes("//Attachs/photo");
            if (thumbnailNodes != null && thumbnailNodes.Count > 0)
            {
                sb.Append("<br/><div style='float:left;font-weight: bold;font-size: 16px;color:#003399;'>");
                foreach (XmlNode examphoto in thumbnailNodes)
                {
                    string onlineFileName = string.Format("http://{0}:8888/ExamServer/{1}", SysEnv.ServerIP, examphoto.InnerText);
                    sb.Append(string.Format("<div style='padding-right:10px;float:left;'><img src=\"{0}\" height=\"144px\" width=\"192px\" /></div>", onlineFileName));
                }
                sb.Append("</div>");
            }
            sb.Append("</div>");
            sb.Append("</body>");
            sb.Append("</html>");
            return sb.ToString();
        }

        /// <summary>
        /// 获取所有答案
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> getAnswers(HtmlDocument Document)
        {
            // Scans every div under div_paper and keeps only those whose id splits on '_' into
            // exactly three parts, which are the question blocks. div_paper itself splits into two
            // parts and is skipped, as is any block whose quesId contains '_'. Keys are question
            // ids, so a question id that appears twice makes Dictionary.Add throw.
            System.Collections.Generic.Dictionary<string, string> dictAnswer = new System.Collections.Generic.Dictionary<string, string>();

            HtmlElement div_paper = Document.GetElementById("div_paper");
            HtmlElementCollection div_subjects = div_paper.GetElementsByTagName("div");
            for (int i = 0; i < div_subjects.Count; i++)
            {
                if (div_subjects[i].Id != null)
                {
                    // For id div_2_Q9, arr is {"div","2","Q9"}: arr[1] picks the reader and arr[2]
                    // becomes the key.
                    string[] arr = div_subjects[i].Id.Split('_');
                    if (arr.Length == 3)  //截取div
                    {
                        // Types 1 to 3 read checked input values, type 4 joins text inputs, and
                        // types 6 and 7 take textarea text. Type 5 and any other type are still
                        // recorded, with an empty answer.
                        if (arr[1] == "1" || arr[1] == "2" || arr[1] == "3")
                        {
                            dictAnswer.Add(arr[2], getCheckAnswer(div_subjects[i]));//单选/多选/判断
                        }
                        else if (arr[1] == "4")
                        {
                            dictAnswer.Add(arr[2], getTextAnswer(div_subjects[i]));//填空
                        }
                        else if (arr[1] == "6" || arr[1] == "7")
                        {
                            dictAnswer.Add(arr[2], getTextAreaAnswer(div_subjects[i]));//简答
                        }
                        else
                        {
                            dictAnswer.Add(arr[2], "");
                        }
                    }
                }
            }
            return dictAnswer;
        }

        /// <summary>
        /// Returns the visible text of the first block whose id ends in the given question id,
        /// including its order number, content, score and option labels. It returns an empty string
        /// when no block matches. The inner divs carry no id, so the first match is the question
        /// block itself.
        /// </summary>
        public static string getContent(HtmlDocument Document, string quesId)
        {
            HtmlElement div_paper = Document.GetElementById("div_paper");
            HtmlElementCollection div_subjects = div_paper.GetElementsByTagName("div");
            string sContent = "";
            for (int i = 0; i < div_subjects.Count; i++)
            {
                if (div_subjects[i].Id != null)
                {
                    string[] arr = div_subjects[i].Id.Split('_');
                    if (arr.Length == 3 && arr[2] == quesId)  //截取div
                    {
                        sContent = div_subjects[i].InnerText;
                        break;
                    }
                }
            }
            return sContent;
        }

        /// <summary>
        /// 获取随机选项顺序
        /// </summary>
        /// <param name="option_nodes">选项节点</param>
        private static string[] getRandomOption(XmlNodeList option_nodes)
        {
            // Tags each option with its original letter before reordering. Three items x, y and z
            // become "A|x", "B|y" and "C|z". The array returned by GetDisruptedItems is used as
            // the display order, and callers split each entry at its first '|'.
            string[] arrOption = new string[option_nodes.Count];
            for (int k = 0; k < option_nodes.Count; k++)
            {
                arrOption[k] = string.Format("{0}|{1}", (char)(65 + k), option_nodes[k].InnerText);
            }
            //随机数排序
            RandomItem<string> randomOption = new RandomItem<string>(arrOption);
            return randomOption.GetDisruptedItems();
        }

        /// <summary>获取选择作答方式题目答案</summary>
        private static string getCheckAnswer(HtmlElement div_subj)
        {
            // Concatenates the value of every input in the block whose checked attribute reads
            // "true" in any letter case, in page order. Checking A and C gives "AC", a true/false
            // choice gives its character, and nothing checked gives an empty string.
            HtmlElementCollection col = div_subj.GetElementsByTagName("input");
            string sAnswer = "";
            for (int i = 0; i < col.Count; i++)
            {
                string sCheck = col[i].GetAttribute("checked").ToLower();
                if (sCheck == "true")
                    sAnswer += col[i].GetAttribute("value");
            }
            return sAnswer;
        }

        /// <summary>获取填空题目答案</summary>
        private static string getTextAnswer(HtmlElement div_subj)
        {
            // Joins every input value in the block with '|' and then trims all trailing pipes.
            // Values "a", "b" give "a|b". Values "a", "", "" give "a||", which trims to "a", so
            // trailing blank answers are not kept as empty slots.
            HtmlElementCollection col = div_subj.GetElementsByTagName("input");
            string sAnswer = "";
            for (int i = 0; i < col.Count; i++)
            {
                if (col[i].GetAttribute("value") != null)
                {
                    sAnswer += col[i].GetAttribute("value") + "|";
                }
            }

            return sAnswer.TrimEnd(new char[] { '|' });
        }

        /// <summary>获取问答作答方式题目答案</summary>
        private static string getTextAreaAnswer(HtmlElement div_subj)
        {
            // Only the first textarea in the block is read. An absent textarea or null text both
            // yield an empty string.
            HtmlElementCollection col = div_subj.GetElementsByTagName("textarea");
            if (col.Count > 0) return col[0].InnerText == null ? "" : col[0].InnerText;
            else return "";
        }

        /// <summary>数字转大写</summary>
        public static string numberToUpper(int iNum)
        {
            // Maps 1 to 9 to Chinese numerals. Zero and every other value, such as 10, return an
            // empty string, so a tenth section heading would show no numeral.
            string sType = "";

            switch (iNum)
            {
                case 1:
                    sType = "一";
                    break;
                case 2:
                    sType = "二";
                    break;
                case 3:
                    sType = "三";
                    break;
                case 4:
                    sType = "四";
                    break;
                case 5:
                    sType = "五";
                    break;
                case 6:
                    sType = "六";
                    break;
                case 7:
                    sType = "七";
                    break;
                case 8:
                    sType = "八";
                    break;
                case 9:
                    sType = "九";
                    break;
                case 0:
                    sType = "";
                    break;
            }
            return sType;
        }

        /// <summary>生成附件</summary>
        private static string genAttechHtml(string storeId, string fileName)
        {
            // This two-argument overload builds its URL under Material/store_{storeId} and embeds
            // media directly. Images go in an img tag, audio in an audio tag, and video in a video
            // tag with controls. The extension is lowercased first, so ".JPG" matches, and any
            // other extension returns an empty string.
            string sAttach = "";
            string fileUrl = string.Format("http://{0}:8888/ExamServer/Material/store_{1}/{2}", SysEnv.ServerIP, storeId, fileName.Trim());
            switch (System.IO.Path.GetExtension(fileName).ToLower())
            {
                case ".jpg":
                case ".bmp":
                case ".gif":
                case ".png":
                    sAttach = string.Format("<div class='divimg'><img border=\"0\" src=\"{0} \" /></div><br>", fileUrl);
                    break;
                case ".mp3":
                case ".wav":
                case ".wma":
                case ".amr":
                    sAttach = string.Format("<div><audio src=\"{0}\" id=\"myAudio\">您的浏览器不支持HTML5标签.</audio></div><br>", fileUrl);
                    break;
                case ".mp4":
                case ".flv":
                case ".3gp":
                case ".wmv":
                case ".asf":
                case ".avi":
                case ".rm":
                case ".rmvb":
                case ".mov":
                    sAttach = string.Format("<div><video id=\"player\"  src = \"{0} \" width = \"300\" height = \"200\"  controls=\"controls\"> 您的浏览器不支持HTML5标签.</ video ></div><br>", fileUrl);
                    break;
            }
            return sAttach;
        }

        /// <summary>生成附件</summary>
        private static string genAttechHtml(string examId, string studentId, string quesId, string fileName, string storeId)
        {
            // The five-argument overload used by the exam renderers shows images inline from
            // Material/Store_{storeId}. Audio and video extensions get a button that passes the
            // question id and file name to the host's PlayMedia. Every other extension, including
            // a file with none, gets an OpenFile button, so a non-empty name never yields empty
            // markup.
            string sAttach = "";
            string filePath = string.Format("{0}\\WorkSpace\\{1}\\{2}\\{3}\\{4}", SysEnv.AppPath, examId, studentId, quesId, fileName);
            string fileUrl = string.Format("http://{0}:8888/ExamServer/Material/Store_{1}/{2}", SysEnv.ServerIP, storeId, fileName);
            switch (System.IO.Path.GetExtension(fileName).ToLower())
            {
                case ".jpg":
                case ".bmp":
                case ".gif":
                case ".png":
                    sAttach = string.Format("<div class='divimg'><img border=\"0\" src=\"{0} \" /></div><br>", fileUrl);
                    break;
                case ".mp3":
                case ".wav":
                case ".wma":
                case ".amr":
                case ".m4a":
                case ".mp4":
                case ".flv":
                case ".3gp":
                case ".wmv":
                case ".asf":
                case ".avi":
                case ".rm":
                case ".rmvb":
                case ".mov":
                    // Here ".mp4" and the other video extensions share the audio branch, so all
                    // media plays through the host rather than an embedded player.
                    sAttach = sAttach = string.Format("<div><input type=\"button\" value=\"播放媒体文件\" style='align:right;' onclick=\"window.external.PlayMedia('{0}','{1}');\" /></div>", quesId, fileName);
                    break;
                default:
                    sAttach = string.Format("<div><input type=\"button\" value=\"打开附件\" style='align:right;' onclick=\"window.external.OpenFile('{0}','{1}');\" /></div>", quesId, fileName);
                    break;
            }
            return sAttach;
        }

    }
}
