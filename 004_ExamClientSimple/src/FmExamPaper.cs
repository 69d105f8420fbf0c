using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using Lorririx.NetExam.ExamClient.UC;
using Lorririx.NetExam.ExamClient.BLL;
using Lorririx.NetExam.BLL;
using Lorririx.API.Common;

namespace Lorririx.NetExam.ExamClient
{
    public partial class FmExamPaper : Form
    {
        /// <summary>
        /// Material files are stored locally as {LocalMaterialPath}\{QuesId}\{file}, while the
        /// server copy is addressed as {serverMaterialPath}\{file}, with no question folder;
        /// DownFile, OpenFile and PlayMedia all build paths this way.
        /// </summary>
        private string LocalMaterialPath;   // 本地答题素材路径。
        private string serverMaterialPath;  // 服务端答题素材路径。
        private string ExamPaperPath;       // 本地答卷路径。
        private string serverExamPaperPath; // 服务端答卷路径。

        /// <summary>
        /// Created and wired in the constructor but started only from
        /// webBrowser1_DocumentCompleted; OpenFile and PlayMedia test IsBusy before fetching a
        /// missing file themselves, and CommitPaper cancels the worker before saving.
        /// </summary>
        private BackgroundWorker bkw = null;  // 下载文件。

        private FmLayer fmLayer;
        /// <summary>
        /// The full paper passed in by the caller: it is rendered to HTML, receives answers from
        /// PickAnswer, is judged on the client and is written locally by SavePaper.
        /// </summary>
        private XmlDocument xmlPaper = null;
        /// <summary>
        /// Answer-only copy built by genPaperStub: the attributes of the root and of every Subject,
        /// without child nodes, plus an Attachs element. SavePaper sends it to the server as
        /// Stub_{ExamneeId}.epp.
        /// </summary>
        private XmlDocument xmlStub = null;
        private ExamEntity examObj = null;  // 试卷信息：试卷压缩包名、考试类型、考试名称。

        /// <summary>
        /// Stays true until a submit succeeds; webBrowser1_DocumentCompleted checks it, so loading
        /// the result page afterwards does not restart the exam timer or the download.
        /// </summary>
        private bool timeon = true;  // 结束答题，不在记录答案。
        private bool IsRandomOption=true;
        private bool IsOpenCamera = false;
        private bool IsJudgeOnServer = false;
        private bool IsShowKey = false;
       
        private DlgSubList dlgSubList = null;
        private dlgPersonInfo dlgPerson = null;
        private DlgOprateNotice dlgNotice = null;

        /// <summary>
        /// The question whose typing countdown is running in ucTimer1; InputStart sets it, and
        /// ucTimer1_onTimeIsUp uses it to stop that question in the page.
        /// </summary>
        private string quesId = "";

        /// <summary>
        /// All set-up below runs inside one try; when a step throws, the remaining steps are
        /// skipped and the form is still constructed.
        /// </summary>
        public FmExamPaper(XmlDocument xdoc,ExamEntity exam)
        {
            InitializeComponent();
            try
            {
                FormCache.FmExamPaperInstance = this;

                xmlPaper = xdoc;

                // 记录考试时间
                ucTimer.SetCheckSeconds(new int[] { 5*60, 60 });
                // The handlers show the yellow warning bar and submit through the path that
                // matches TrainMode.
                ucTimer.onTimeIsUp += new UC.UcTimer.TimeIsUpHandler(ucTimer_onTimeIsUp);
                ucTimer.onTimeWarning += new UC.UcTimer.TimeWarningHandler(ucTimer_onTimeWarning);
                dlgNotice = new DlgOprateNotice();

                // The exam length goes to both the main countdown and dlgNotice; CommitPaper and
                // CommpletePaper stop both.
                ucTimer.SetMinutes(exam.ExamTimeLength);
                dlgNotice.SetTimeValue(exam.ExamTimeLength);

                examObj = exam;
                // Each flag is true only when Func.getPositionChar returns "1" for the given
                // position of the '|'-separated Option string; positions 6, 7, 4 and 3 feed these
                // flags, and CommitPaper reads positions 0 and 1 later.
                IsRandomOption = Func.getPositionChar(examObj.Option, '|', 6) == "1";
                IsJudgeOnServer = Func.getPositionChar(examObj.Option, '|', 7) == "1";

                IsOpenCamera = Func.getPositionChar(examObj.Option, '|', 4) == "1";
                IsShowKey = Func.getPositionChar(examObj.Option, '|', 3) == "1";

                // With TrainMode "-1" only the submit button is shown, and it is wired to
                // CommpletePaper; any other value shows save and commit, wired to SavePaper and
                // CommitPaper. ucTimer_onTimeIsUp makes the same choice.
                if (examObj.TrainMode == "-1")
                {
                    pnlComplete.Visible = true;
                    pnlCommit.Visible = false;
                }
                else
                {
                    pnlComplete.Visible = false;
                    pnlCommit.Visible = true;
                }

                // 考生素材目录
                LocalMaterialPath = string.Format("{0}\\WorkSpace\\{1}\\{2}", SysEnv.AppPath, exam.ExamID, Examnee.ExamneeId);
                // 服务端素材目录
                serverMaterialPath = string.Format(@"Material/store_{0}", exam.StoreId);
                // 考生答卷服务端目录
                serverExamPaperPath = string.Format(@"ExamPage\{0}\{1}", exam.ExamID, Examnee.ExamneeId);
                // 考生答卷本地目录
                ExamPaperPath = string.Format("{0}\\ExamPage\\{1}\\{2}", SysEnv.AppPath, exam.ExamID, Examnee.ExamneeId);

                // Both folders are created up front so that CryptoFile.Write in SavePaper and the
                // downloads in DownFile have their base folder in place.
                if (!Directory.Exists(ExamPaperPath)) Directory.CreateDirectory(ExamPaperPath);
                if (!Directory.Exists(LocalMaterialPath)) Directory.CreateDirectory(LocalMaterialPath);


                lblSId.Text = Examnee.ExamneeId;
                lblName.Text = Examnee.Name;
                lblExamName.Text = exam.ExamName;

                // The designer places pnlBody at x = 200, 596 wide, in a 996-wide client area,
                // which leaves a 200-pixel strip on each side. The info panel and the subject list
                // are put into the right strip at Width - 200, and FmExamPaper_Shown moves them
                // again once the window has its final size.
                dlgPerson = new dlgPersonInfo();
                dlgPerson.TopLevel = false;
                dlgPerson.Parent = this;
                dlgPerson.TopMost = true;
                dlgPerson.Top = 0;
                dlgPerson.Left = this.Width-200;
                dlgPerson.Show();

                // 题目提示框
                dlgSubList = new DlgSubList(xmlPaper,this);
                dlgSubList.Parent = this;
                dlgSubList.TopMost = true;
                dlgSubList.Top = 330;
                dlgSubList.Left = this.Width - 200;
                dlgSubList.Show();

                timeon = true;

                // Set before DocumentText so the page's calls to window.external reach
                // ScriptManager.
                webBrowser1.ObjectForScripting = new ScriptManager(this);

                // 加载试卷
                if (IsRandomOption) // 配置文件里设置选择题选项随机和选项固定两种方式
                { //选项随机方式
                    // Assigning DocumentText loads the page asynchronously;
                    // webBrowser1_DocumentCompleted fires later and starts the timer and the
                    // download.
                    webBrowser1.DocumentText = ExamPage.getHtmlPaperRandomOption(xmlPaper,"",IsShowKey);
                }
                else
                {//选项固定方式 
                    webBrowser1.DocumentText = ExamPage.getHtmlPaper(xmlPaper,"", IsShowKey);
                }
             
                // 生成一份考卷桩模块,无答案
                genPaperStub();

                // bkw is created before the DoEvents call below because pumping messages there can
                // already run webBrowser1_DocumentCompleted, which reads bkw.IsBusy and starts the
                // worker.
                bkw = new BackgroundWorker();
                bkw.WorkerSupportsCancellation = true;
                bkw.WorkerReportsProgress = true;
                // DownFile runs on a pool thread. ProgressChanged and RunWorkerCompleted return to
                // the UI thread because RunWorkerAsync is called from DocumentCompleted on that
                // thread, so those handlers can touch lblWarning and pnlWarning directly.
                bkw.DoWork += new DoWorkEventHandler(DownFile);
                bkw.ProgressChanged += new ProgressChangedEventHandler(bkw_ProgressChanged);
                bkw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkw_RunWorkerCompleted);

                //更新状态为参加考试
                ExamLogic.updateStatus(examObj.ExamID, Examnee.ExamneeId, "1");
                Application.DoEvents();

             }
            catch (Exception )
            {

            }
        }

        // 拍照考试。
        private void Camera_FaceDetected(string Id)
        {
        }

        // 视频录制完成，将视频数据作为文件上传到服务器。
        private void Camera_RecordCompleted(string file)
        {
            // Uploads the recording to ExamPage\{ExamID}\{ExamneeId}\ and records the same
            // relative path, with forward slashes, as a photo element in Attachs of both xmlPaper
            // and xmlStub. This way the full paper and the stub list the same attachments.
            try
            {
                UploadFile(file);
                XmlNode nd = xmlPaper.SelectSingleNode("//Attachs");
                if (nd != null)
                {
                    XmlNode ndPhoto = xmlPaper.CreateElement("photo");
                    ndPhoto.InnerText = string.Format("ExamPage/{0}/{1}/{2}", examObj.ExamID, Examnee.ExamneeId, Path.GetFileName(file));
                    nd.AppendChild(ndPhoto);
                }
                XmlNode nds = xmlStub.SelectSingleNode("//Attachs");
                if (nds != null)
                {
                    XmlNode ndPhotos = xmlStub.CreateElement("photo");
                    ndPhotos.InnerText = string.Format("ExamPage/{0}/{1}/{2}", examObj.ExamID, Examnee.ExamneeId, Path.GetFileName(file));
                    nds.AppendChild(ndPhotos);
                }
            }
            catch (Exception )
            {

            }

        }

        // 上传文件。
        private void UploadFile(object sender, DoWorkEventArgs e)
        {
            // Background-worker form of the upload: e.Argument carries the local file path, and
            // the server name is built exactly as in UploadFile(string).
            try
            {
                string fileName = e.Argument.ToString();
                RequestHandler.SendFile(fileName, string.Format(@"ExamPage\{0}\{1}\{2}", examObj.ExamID, Examnee.ExamneeId, Path.GetFileName(fileName)));
            }
            catch  {
            }
        }

        // 上传文件。
        private void UploadFile(string file)
        {
            try
            {
                RequestHandler.SendFile(file, string.Format(@"ExamPage\{0}\{1}\{2}", examObj.ExamID, Examnee.ExamneeId, Path.GetFileName(file)));
            }
            catch { }
        }

        // 提示考试结束倒计时。
        private void ucTimer_onTimeWarning(int s)
        {
            // The remaining seconds are floored to whole minutes. s = 300 gives m = 5 and the
            // "hurry" text, while s = 60 or 119 gives m = 1 and the "submit now" text.
            int m = s / 60;
            if (m > 1)
            {
                lblWarning.Text = string.Format("考试还剩不到 {0} 分钟，请抓紧时间准备交卷。", m);
            }
            else
            {
                lblWarning.Text = string.Format("考试还剩不到 {0} 分钟，请立即交卷！", m);
            }
            pnlWarning.Visible = true;
        }

        // 答卷时间到了。
        private void ucTimer_onTimeIsUp()
        {
            // Same TrainMode choice as the constructor: "-1" judges through CommpletePaper, and
            // any other value submits through CommitPaper.
            if (examObj.TrainMode == "-1") CommpletePaper(); else CommitPaper();
        }

        // 定位到题目。
        public void LocateSubject(ucSubjectTip subject)
        {
            // Calls the scroll function that webBrowser1_DocumentCompleted appends to the page;
            // for example, SubjectType 2 and SubjectId 15 become InvokeScript("scroll",
            // "div_2_15").
            ExecuteJS(string.Format(@"scroll|div_{0}_{1}",subject.SubjectType,subject.SubjectId));
        }

        /// <summary>
        /// Reads tag as a script function name followed by '|'-separated string arguments.
        /// "inputStop|q7" calls inputStop("q7"), and "scroll" alone calls scroll() with no
        /// arguments; an argument therefore cannot contain '|'.
        /// </summary>
        public Object ExecuteJS(string tag)
        {
            string[] p = tag.Split('|');
            if (p.Length == 1)
            {
                return webBrowser1.Document.InvokeScript(p[0], null);
            }
            else
            {
                // The string parts are copied into an object[] because InvokeScript takes object
                // arguments; element 0, the function name, is skipped.
                Object[] arr = new Object[p.Length - 1];
                Array.Copy(p, 1, arr, 0, arr.Length);
                return webBrowser1.Document.InvokeScript(p[0], arr);
            }
        }

        // 标记考生已答题。
        public void SubjectDone(string quesId)
        {
            try
            {
                // Reached from the page through ScriptManager.Done, and also from InputStop,
                // ucTimer1_onTimeIsUp and OpenFile; dlgSubList is absent when the constructor
                // stopped before creating it.
                if(dlgSubList!=null)dlgSubList.SetDone(quesId);
            }
            catch { }
        }

        // 生成一份考卷桩块。
        private void genPaperStub()
        {
            try
            {
                // CloneNode(false) copies only attributes, so the stub root and each Subject carry
                // QuesId, Answer and their other attributes without content. ImportNode is needed
                // because a node cannot be appended to a different document.
                xmlStub = new XmlDocument();
                XmlNode rl = xmlStub.ImportNode(xmlPaper.SelectSingleNode(".//Rslt_List").CloneNode(false), false);
                xmlStub.AppendChild(rl);
                XmlNode ndSubject = xmlStub.CreateElement("Subjects");
                xmlStub.ChildNodes[0].AppendChild(ndSubject);

                // //Subject matches subjects at any depth, so the stub lists them all flat under
                // one Subjects element, in document order.
                XmlNodeList ndlSubject = xmlPaper.SelectNodes(@"//Subject");
                for (int i = 0; i < ndlSubject.Count; i++)
                {
                    XmlNode node = xmlStub.ImportNode(ndlSubject.Item(i).CloneNode(false), false);
                    ndSubject.AppendChild(node);
                }

                // Attachs starts empty; Camera_RecordCompleted adds photo entries to it.
                XmlNode ndAttachs = xmlStub.CreateElement("Attachs");
                xmlStub.ChildNodes[0].AppendChild(ndAttachs);
                
            }
            catch
            { }
        }

        // 提取答题选项。
        private void PickAnswer()
        {
            try
            {
                // Answers are read from the live page, so nothing changes before a document has
                // loaded.
                if (webBrowser1.Document != null)
                {
                    // 从Form内的web浏览器里获取选择题答案。
                    Dictionary<string, string> ht = ExamPage.getAnswers(webBrowser1.Document);

                    XmlNodeList xnl = xmlStub.SelectNodes(@"//Subject");
                    foreach (XmlNode nd in xnl)
                    {
                        // Both documents get the same value for each QuesId, so the local paper
                        // and the server stub agree; a subject missing from the page's answer map
                        // keeps its previous Answer.
                        if (ht.ContainsKey(nd.Attributes["QuesId"].Value))
                        {
                            nd.Attributes["Answer"].Value = ht[nd.Attributes["QuesId"].Value];
                        }
                    }
                    XmlNodeList xnls = xmlPaper.SelectNodes(@"//Subject");
                    foreach (XmlNode nd in xnls)
                    {
                        if (ht.ContainsKey(nd.Attributes["QuesId"].Value))
                        {
                            nd.Attributes["Answer"].Value = ht[nd.Attributes["QuesId"].Value];
                        }
                    }
                }
            }
            catch
            { 
            }
        }

        // 保存试卷。
        private Boolean SavePaper()
        {
            try
            {
                // Answers are pulled from the page first, so both files reflect what is on screen
                // at this moment.
                PickAnswer();

                string f = string.Format("Paper_{0}.epp", Examnee.ExamneeId);
                // The full paper is written through CryptoFile to
                // ExamPaperPath\Paper_{ExamneeId}.epp; if that throws, the catch returns false and
                // the stub is not sent.
                CryptoFile.Write(ref xmlPaper, ExamPaperPath + @"\" + f);
                
                // This server path must match the one CommitPaper passes to ExamLogic.CommitPaper,
                // since server-side judging uses the stub saved here.
                string ff = @"ExamPage\" + examObj.ExamID + @"\" + Examnee.ExamneeId + @"\" + "Stub_" + Examnee.ExamneeId + ".epp";
                // The method returns ExamLogic.SavePaper's result, so true means the stub was
                // accepted; the local write above returns no result.
                return ExamLogic.SavePaper(ff, xmlStub);
            }
            catch 
            {
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (SavePaper())
                    MessageBox.Show("保存成功。");
                else
                    MessageBox.Show("系统正忙，请稍后再试...", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch
            {
                MessageBox.Show("保存失败，请重试...", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCommit_Click(object sender, EventArgs e)
        {
            try
            {
                string s = "";// 未完成提示信息
                // Blocks an early commit. With ExamTimeLength 90 and ucTimer.Minute 80 the
                // difference is 10, so a MinTimeLen of 30 shows the message and returns; a
                // MinTimeLen of 0 or less skips the check.
                if (examObj.MinTimeLen>0 && examObj.ExamTimeLength - ucTimer.Minute< examObj.MinTimeLen)
                {
                    MessageBox.Show(string.Format("本场考试最短要 {0} 分钟才能交卷。",examObj.MinTimeLen), "提示");
                    return;
                }
             
                // The unanswered count comes from dlgSubList, which SubjectDone marks; a count of
                // 0 leaves s empty, so the prompt is only the confirmation.
                int notDoneCount =dlgSubList.getNonDoneCount();
                if (notDoneCount > 0)
                    s = string.Format("您还有 {0} 题目没做！",notDoneCount);
                if (MessageBox.Show(string.Format("{0}您确定现在就交卷吗？",s), "提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    CommitPaper();
                }
            }
            catch
            { }
        }

        private void CommitPaper()
        {
            try
            {
               // 告别试卷。
                    this.Enabled = false; 
                    // The timers stop first so that onTimeIsUp cannot begin a second submit while
                    // this one runs; every failure branch below restarts ucTimer so the exam
                    // continues.
                    dlgNotice.StopTimer();
                    ucTimer.Stop();
                    ucTimer1.Hide();
                    pnlWarning.Visible = false;
                    Boolean b = false;
                    string s = "";
                    // FmLayer is a progress overlay as wide as pnlBody; CommitCompleted or
                    // CommitException ends each attempt with a result or an error text.
                    fmLayer = new FmLayer();
                    fmLayer.Owner = this;
                    fmLayer.Height = this.Height;
                    fmLayer.Width = pnlBody.Width;
                    fmLayer.TopMost = true;
                    fmLayer.Show();
                    fmLayer.BringToFront();
                    fmLayer.ShowMessage("正在提取答案...");
                    // DoEvents lets the overlay paint, because the steps below run synchronously
                    // on the UI thread.
                    Application.DoEvents();

                    // 结束答案下载线程
                    try
                    {
                        // CancelAsync only sets CancellationPending, which DownFile checks between
                        // subjects. The sleep gives a file that is already downloading time to
                        // finish, and a longer download can still be running afterwards.
                        if (bkw.IsBusy)
                        {
                            bkw.CancelAsync();
                            Thread.Sleep(500);
                        }
                    }
                    catch { }

                    Application.DoEvents();

                    try
                    {
                        // Answers are always saved first; if saving fails, nothing is judged and
                        // the exam resumes.
                        if (SavePaper())
                        {
                            // Server judging uploads the material files and then asks the server
                            // to judge the stub saved by SavePaper; any non-empty reply counts as
                            // success and is shown as the score.
                            if (IsJudgeOnServer)
                            {
                                fmLayer.ShowMessage("正在上传附件...");
                                Application.DoEvents();

                                // 上传考生附件：答题素材文件。
                                UploadMeterialFile();

                                // 提交判卷
                                string f = @"ExamPage\" + examObj.ExamID + @"\" + Examnee.ExamneeId + @"\" + "Stub_" + Examnee.ExamneeId + ".epp";
                                s = ExamLogic.CommitPaper(examObj.ExamID,Examnee.ExamneeId, f);
                                b = s != "";
                            }
                            else
                            {
                                // Client judging: the ResultEntity is filled here and completed by
                                // ClientJudger.JudgePaper through ref, which also scores xmlPaper.
                                ResultEntity result = new ResultEntity();
                                result.SchoolId = SysEnv.ProdID;
                                result.ExamneeId = Examnee.ExamneeId;
                                result.ExaneeName = Examnee.Name;
                                result.ExamId = examObj.ExamID;
                                result.ExamName = examObj.ExamName;
                                result.StoreId = examObj.StoreId;
                                result.MaterailPath = LocalMaterialPath;
                                // The timestamp holds only digits and dashes, so it can go into
                                // the file name built below; each commit therefore creates a new
                                // Paper_{id}({stamp}).epp instead of overwriting the last one.
                                result.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

                                fmLayer.ShowMessage("正在判分...");
                                Application.DoEvents();

                                // 结束本地可能未关闭的答疑状态。
                                JudgerEngine.KillProcess();
                                // 客户端判分。
                                b = ClientJudger.JudgePaper(xmlPaper, ref result);
                                // TotalScore is formatted with one decimal: 87.5 stays "87.5", and
                                // 90 becomes "90.0".
                                s = result.TotalScore.ToString("f1");

                                
                                fmLayer.ShowMessage("正在上传成绩和试卷...");
                                Application.DoEvents();

                                // 上传考生答卷XML到已阅目录。
                                string f = @"ExamPage\" + result.ExamId + @"\" + result.ExamneeId + @"\" + "Paper_" + result.ExamneeId + "(" + result.TimeStamp + ").epp";
                                // b reflects only the judge result; an exception thrown by
                                // UploadMeterialFile below still reaches the inner catch, which
                                // restarts the timer and asks for a retry.
                                ExamLogic.SavePaper(f, xmlPaper);

                                //修改状态为已经答题
                                ExamLogic.updateStatus(result.ExamId, result.ExamneeId,"9");

                                fmLayer.ShowMessage("正在上传附件...");
                                Application.DoEvents();

                                // 上传考生附件：答题素材文件。
                                UploadMeterialFile();
                            }

                            // From here the exam is over: the commit panel is hidden, and the
                            // return and exit buttons take its place.
                            if (b)
                            {
                                // Cleared before DocumentText is replaced below, so the result
                                // page's DocumentCompleted does not restart the timer or the
                                // download.
                                timeon = false;

                                pnlCommit.Visible = false;
                                btnReturn.Visible = btnExit.Visible = true;

                                // Option position 0 chooses whether the overlay shows the score s
                                // or the text (不可见); with server judging, s is the server's reply.
                                if (Func.getPositionChar(examObj.Option,'|',0)=="1") // 显示考生成绩
                                {
                                    fmLayer.CommitCompleted(s);
                                }
                                else
                                {
                                    fmLayer.CommitCompleted("(不可见)");
                                }

                                // 自主判卷，阅卷完毕。
                                if (!IsJudgeOnServer && Func.getPositionChar(examObj.Option, '|', 1) =="1") // 回放答卷
                                {
                                    // Review is offered only after client judging with Option
                                    // position 1 set: the judged paper is rendered again under a
                                    // header line, and dlgSubList receives the answers. Otherwise
                                    // a plain end page replaces the paper and the list is closed.
                                    string subString = string.Format("考号：{0}&nbsp;&nbsp;&nbsp;&nbsp;班级：{1}&nbsp;&nbsp;&nbsp;&nbsp;姓名：{2}&nbsp;&nbsp;&nbsp;&nbsp;得分:{3}", Examnee.ExamneeId, Examnee.GroupName, Examnee.Name, s);
                                    webBrowser1.DocumentText = ExamPage.getHtmlPaperView(xmlPaper, "", subString);
                                    dlgSubList.BindingAnswer(xmlPaper);
                                }
                                else
                                {
                                    webBrowser1.DocumentText = string.Format("<html><body><center><div style=\"height:200px;font-size:18px;\">交卷成功，考试结束。</div></center></body></html>");
                                    dlgSubList.Close();
                                }
                            }
                            else
                            {
                                // A failed judge or upload restarts ucTimer so the examinee can
                                // retry; dlgNotice stays stopped.
                                ucTimer.Start();
                                fmLayer.CommitException("成绩上传失败，请重试...");
                            }
                        }
                        else
                        {
                            ucTimer.Start();
                            fmLayer.CommitException("系统正忙，请稍后重试...");
                        }
                    }
                    catch (Exception )
                    {
                        ucTimer.Start();
                        fmLayer.CommitException("交卷失败，请重试...");
                    }
            }
            catch
            { }
            // Runs after both success and failure, re-enabling the form for the return and exit
            // buttons or for a retry.
            this.Enabled = true;
        }

        #region 培训模块的提交接口
        /// <summary>
        /// Training submit: unlike CommitPaper, it does not save files, cancel the download or
        /// upload anything. It collects answers, judges locally with JudgePaperTrain, and on
        /// success shows the score and the review page.
        /// </summary>
        private void CommpletePaper()
         {
             try
             {
                   // 告别试卷。
                    this.Enabled = false;
                    dlgNotice.StopTimer();
                    ucTimer.Stop();
                    ucTimer1.Hide();
                    pnlWarning.Visible = false;  
                    Boolean b = false;
                    string s = "";
                    fmLayer = new FmLayer();
                    fmLayer.Owner = this;
                    fmLayer.Height = this.Height;
                    fmLayer.Width = pnlBody.Width;
                    fmLayer.Show();
                    fmLayer.BringToFront();
                    fmLayer.ShowMessage("正在提取答案...");
                    Application.DoEvents();


                    // Answers go into both documents, but only xmlPaper is judged here.
                    PickAnswer();//提取答案

                    ResultEntity result = new ResultEntity();
                    result.SchoolId = SysEnv.ProdID;
                    result.ExamneeId = Examnee.ExamneeId;
                    result.ExaneeName = Examnee.Name;
                    result.ExamId = examObj.ExamID;
                    result.ExamName = examObj.ExamName;
                    result.StoreId = examObj.StoreId;
                    result.MaterailPath = LocalMaterialPath;
                    result.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

                    fmLayer.ShowMessage("正在判分...");
                    Application.DoEvents();

                    // 结束本地可能未关闭的答疑状态。
                    JudgerEngine.KillProcess();
                    // 客户端判分。
                    b = ClientJudger.JudgePaperTrain(xmlPaper, ref result);
                    s = result.TotalScore.ToString("f1");

                    // Success hides both button panels so the paper cannot be submitted again;
                    // timeon is cleared before the review page loads, for the same reason as in
                    // CommitPaper.
                    if (b)
                    {
                        timeon = false;
                        pnlComplete.Visible = false;
                        pnlCommit.Visible = false;
                        btnReturn.Visible = btnExit.Visible = true;

                        fmLayer.CommitCompleted(s);
                        string subString = string.Format("考号：{0}&nbsp;&nbsp;&nbsp;&nbsp;班级：{1}&nbsp;&nbsp;&nbsp;&nbsp;姓名：{2}&nbsp;&nbsp;&nbsp;&nbsp;得分:{3}", Examnee.ExamneeId, Examnee.GroupName, Examnee.Name, s);
                         webBrowser1.DocumentText = ExamPage.getHtmlPaperView(xmlPaper, "", subString);
                        dlgSubList.BindingAnswer(xmlPaper);
                        
                    }
                    else
                    {
                        // Judging failed: the countdown resumes, and the submit panel stays
                        // visible.
                        ucTimer.Start();
                        fmLayer.CommitException("判卷失败，请重试...");
                    }
              
              
             }
             catch (Exception )
             {
                 ucTimer.Start();
                 fmLayer.CommitException("交卷失败，请重试...");
             }
             this.Enabled = true;
         }

         #endregion

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Runs after every DocumentText assignment, the result pages included; while
                // timeon is true it starts the countdown and the downloader. The IsBusy test
                // avoids calling RunWorkerAsync on a running worker, which throws
                // InvalidOperationException.
                if (timeon)
                {
                    ucTimer.Start();

                    if (!bkw.IsBusy)
                        bkw.RunWorkerAsync();
                }

                // The scroll helper is appended on every load, so LocateSubject works on the exam
                // page and on the review page; it scrolls the window to the top offset of the
                // element with the given id.
                HtmlElement s = webBrowser1.Document.CreateElement("script");
                s.SetAttribute("type", "text/javascript");
                s.SetAttribute("text", @"function scroll(id){var el = document.getElementById(id);window.scrollTo(0,el.offsetTop);}");
                webBrowser1.Document.Body.AppendChild(s);
              }
            catch{ }
        }

        // 下载服务器文件到本地准备。
        private void DownFile(object sender, DoWorkEventArgs e)
        {
             try
            {
                 // When ExamState is "2" or "4" and the local material folder exists, nothing is
                 // fetched; the constructor creates that folder before bkw exists, so these two
                 // states normally skip the download.
                 if (((examObj.ExamState == "2" ) || (examObj.ExamState=="4")) && Directory.Exists(LocalMaterialPath))
                {
                }
                 else
                {
                    XmlNodeList xnl = xmlPaper.SelectNodes(@"//Subject");
                    //文件下载；
                    bkw.ReportProgress(0, string.Format("附件下载中..."));
                    foreach (XmlNode nd in xnl)
                    {

                        // Cancellation is checked once per subject, so a CancelAsync from
                        // CommitPaper or btnCancelDown_Click takes effect only after the current
                        // file finishes.
                        if (bkw.CancellationPending)
                        {
                            e.Cancel=true;
                            return;
                        }
                     
                            // Each Subject has to carry Image, QuesId and OrderNo attributes; a
                            // missing one throws, and the catch ends the loop with e.Cancel set.
                            string sFileName = nd.Attributes["Image"].Value.Trim(); //附件文件名
                            string qId = nd.Attributes["QuesId"].Value.Trim();
                            string orderNo = nd.Attributes["OrderNo"].Value;
                            // Subjects with an empty Image are skipped, as is a name that resolves
                            // outside LocalMaterialPath, such as one whose ..\ segments climb
                            // above it.
                            if (sFileName != string.Empty && IsUnderFolder(LocalMaterialPath, LocalMaterialPath + "\\" + qId + "\\" + sFileName))
                            {
                                // Progress 0 keeps the warning bar and the cancel button visible;
                                // bkw_ProgressChanged hides them only at 100.
                                bkw.ReportProgress(0, string.Format("附件下载中,第 {0} 题...",orderNo));
                                // 文件下载；
                                FileTransfer.DownFile(LocalMaterialPath + "\\" + qId + "\\" + sFileName, serverMaterialPath + "\\" + sFileName);
                            }
                         
                    }
                  
                    bkw.ReportProgress(100, "附件下载结束");
                    // e.Cancel is set on normal completion too, so RunWorkerCompleted always sees
                    // Cancelled; bkw_RunWorkerCompleted hides the bar without checking it.
                    e.Cancel = true;
                    return;
                }
            }
            catch
            {
                e.Cancel = true;
            }
            
        }

        // 上传考生提交的附件文件。
        private void UploadMeterialFile()
        {
            try
            {
                // Called on the UI thread during CommitPaper. A subject's file is sent to
                // ExamPage\{ExamID}\{ExamneeId}\{QuesId}\{file} when its name is non-empty,
                // resolves inside LocalMaterialPath, exists, and has an extension that
                // IsNeedUpload accepts.
                XmlNodeList xnl = xmlPaper.SelectNodes(@"//Subject");

                foreach (XmlNode nd in xnl)
                {
                    string qId = nd.Attributes["QuesId"].Value.Trim();
                    string fileName = nd.Attributes["Image"].Value.Trim();
                    string localFile = LocalMaterialPath + "\\" + qId + "\\" + fileName;
                    string serverFile = string.Format(@"ExamPage\{0}\{1}\{2}\{3}", examObj.ExamID, Examnee.ExamneeId, qId, fileName);

                    if (fileName != string.Empty && IsUnderFolder(LocalMaterialPath, localFile) && File.Exists(localFile) && IsNeedUpload(localFile))
                    {
                        // Any reply other than "OK" throws and stops the remaining uploads; catch
                        // { throw; } passes the exception on to CommitPaper's catch.
                        if (FileTransfer.SendFile(localFile, serverFile) != "OK")
                            throw new Exception("附件上传失败");
                    }
                }

                //上传拍照附件文件

                XmlNodeList nodesCamera = xmlPaper.SelectNodes(@"//Attachs/photo");

                foreach (XmlNode nd in nodesCamera)
                {

                    // A photo entry holds a path relative to the application folder, and that path
                    // is also the server name, so the same text serves on both sides.
                    string localFile = SysEnv.AppPath + "\\" + nd.InnerText;
                    if (IsUnderFolder(SysEnv.AppPath, localFile) && File.Exists(localFile))
                    {
                        if (FileTransfer.SendFile(localFile, nd.InnerText) != "OK")
                            throw new Exception("附件上传失败");
                    }
                }
            }
            catch { throw; }
        }

        // 打开文件。

        private void OpenFile(string quesId, string fileName)
        {
            try
            {
                // Reached from the page through ScriptManager.OpenFile. A name that resolves
                // outside LocalMaterialPath raises ArgumentException, whose message the catch
                // below shows.
                string localFile = LocalMaterialPath + "\\" + quesId + "\\" + fileName;
                if (!IsUnderFolder(LocalMaterialPath, localFile))
                {
                    throw new ArgumentException("文件路径无效。");
                }
                FileInfo fi = new FileInfo(localFile);

                // An empty file counts as not yet downloaded, so a 0-byte leftover is fetched
                // again.
                if (fi.Exists && fi.Length > 0)
                {
                    // Process.Start with a file path opens the file in the program associated with
                    // its extension.
                    System.Diagnostics.Process.Start(LocalMaterialPath + "\\" + quesId + "\\" + fileName);
                }
                else
                {
                    // While the background download runs, the file is not fetched here, so this
                    // method does not compete with the worker; the user is asked to try again
                    // later.
                    if (bkw.IsBusy)
                    {
                        MessageBox.Show("请等待素材文件下载完成，稍后再试。", "提示");
                        return;
                    }
                    else
                    {
                        // Synchronous download on the UI thread; the form does not respond until
                        // it returns.
                        bool b = FileTransfer.DownFile(localFile, serverMaterialPath + "\\" + fileName);
                        if (b)
                        {
                            System.Diagnostics.Process.Start(LocalMaterialPath + "\\" + quesId + "\\" + fileName);
                        }
                        else
                        {
                            MessageBox.Show("下载失败，请重试。", "提示");
                            return;
                        }
                    }
                }

                // After the file opens, the form hides and dlgNotice shows the question text taken
                // from the page, so the question stays visible beside the opened program; the
                // subject is then marked done.
                string s = ExamPage.getContent(webBrowser1.Document, quesId);
                this.Hide();
                dlgNotice.ShowNotice(s);
                dlgNotice.Show();
                dlgSubList.SetDone(quesId);
            }
            catch (Exception oe)
            {
                MessageBox.Show(oe.Message,"文件打开失败");
            }
        }

        private void PlayMedia(string quesId, string filename)
        {
            try
            {
                // Reached from the page through ScriptManager.PlayMedia, which has already passed
                // the name through Func.TextDecode. A path outside LocalMaterialPath returns
                // without any message.
                string localFile = LocalMaterialPath + "\\" + quesId + "\\" + filename;
                if (!IsUnderFolder(LocalMaterialPath, localFile))
                {
                    return;
                }
                FileInfo fi = new FileInfo(localFile);

                if (fi.Exists && fi.Length > 0)
                {
                    // FmPlayer is shown modally, so the exam form waits until the player closes.
                    FmPlayer f = new FmPlayer(localFile);
                    f.ShowDialog();
                }
                else
                {
                    if (bkw.IsBusy)
                    {
                        MessageBox.Show("请等待媒体文件下载完成，稍后再试。", "提示");
                    }
                    else
                    {
                        // Same fallback as OpenFile: the file is fetched directly only when the
                        // background worker is idle, then played.
                        bool b = FileTransfer.DownFile(LocalMaterialPath + "\\" + quesId + "\\" + filename, serverMaterialPath + "\\" + filename);
                        if (b)
                        {
                            FmPlayer f = new FmPlayer(localFile);
                            f.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show("下载失败，请重试。", "提示");
                        }
                    }
                }

            }
            catch { }
        }

        /// <summary>
        /// Starts the typing countdown for one question; the number from the page's InputStart is
        /// passed unchanged to ucTimer1.SetSeconds. When a countdown is already running, it stops
        /// the new question in the page and returns false, so only one typing question runs at a
        /// time.
        /// </summary>
        private bool InputStart(string _quesId, int _second)
        {
            if (!ucTimer1.IsRun)
            {
                ucTimer1.ShowTitle("打字倒计时");
                ucTimer1.SetSeconds(_second);
                ucTimer1.Show();
                ucTimer1.Start();
                quesId = _quesId;
                // Removing before adding keeps exactly one subscription across repeated starts;
                // removing a handler that is not attached does nothing.
                ucTimer1.onTimeIsUp -= new UcTimer.TimeIsUpHandler(ucTimer1_onTimeIsUp);
                ucTimer1.onTimeIsUp += new UcTimer.TimeIsUpHandler(ucTimer1_onTimeIsUp);
                return true;
            }
            else
            {
                // Tells the page to stop the question it just tried to start, because the running
                // question keeps the timer.
                ExecuteJS("inputStop|" + _quesId);
                MessageBox.Show("不能同时进行两道文字录入题。");
                return false;
            }
        }

        private void InputStop(string _quesId)
        {
            // Called from the page when typing ends before time is up: the countdown is stopped
            // and hidden, and the question is marked done.
            ucTimer1.Stop();
            ucTimer1.Hide();
            SubjectDone(_quesId);
        }

        private string InputCheck(string strKey, string strAnswer)
        {
            StringBuilder sb = new StringBuilder();
            // Builds HTML that compares the answer with the key one character at a time, only up
            // to the shorter length. Key "abc" with answer "abd" gives "ab<span
            // style='color:red'>d</span>", and answer "abcde" with key "abc" gives "abc".
            for (int i = 0; i < strAnswer.Length && i < strKey.Length; i++)
            {
                if (strKey[i].ToString() == strAnswer[i].ToString())
                {
                    sb.Append(strAnswer[i].ToString());
                }
                else
                {
                    sb.Append("<span style='color:red'>");
                    sb.Append(strAnswer[i].ToString());
                    sb.Append("</span>");
                }
            }
            return sb.ToString();
        }

        private void ucTimer1_onTimeIsUp()
        {
            ucTimer1.Hide();
            // Time is up for the question stored by InputStart: the page is told to stop input for
            // it, and it is marked done.
            ExecuteJS("inputStop|" + quesId);
            SubjectDone(quesId);
        }

        private void FmExamPaper_Shown(object sender, EventArgs e)
        {
            try
            {
                // The constructor placed the dialogs from the designed width; once the maximized
                // window is shown its Width is final, so they are moved to the right strip again.
                if(dlgSubList!=null)dlgSubList.Left=this.Width-200;
                if (dlgPerson != null)
                {
                    dlgPerson.Left = this.Width - 200;
                    dlgPerson.BringToFront();
                }
            }
            catch { }
        }

        private void lblName_Click(object sender, EventArgs e)
        {
            try
            {
                // The info panel is rebuilt with the constructor's settings when it was never
                // created or has been closed and disposed.
                if (dlgPerson == null || dlgPerson.IsDisposed)
                {
                    dlgPerson = new dlgPersonInfo();
                    dlgPerson.TopLevel = false;
                    dlgPerson.Parent = this;
                    dlgPerson.TopMost = true;
                    dlgPerson.Top = 0;
                    dlgPerson.Left = this.Width - 200;
                }
                dlgPerson.Show();
                dlgPerson.BringToFront();
            }
            catch { }
        }

        // 下载进度：由后台线程报告，在界面线程显示。
        private void bkw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblWarning.Text = (string)e.UserState;
            // The bar and the cancel button stay visible while the percentage is below 100;
            // DownFile reports 0 for each file and 100 at the end.
            pnlWarning.Visible = btnCancelDown.Visible = e.ProgressPercentage < 100;
        }

        private void bkw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after completion, cancellation or an exception in DownFile; in each case the
            // bar is hidden.
            btnCancelDown.Visible = false;
            pnlWarning.Visible = false;
        }

        private void btnComplete_Click(object sender, EventArgs e)
        {
            // Confirmation only: this path does not apply the minimum-time or unanswered-count
            // checks that btnCommit_Click makes.
            if (MessageBox.Show(string.Format("您确定现在就提交吗？"), "提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                CommpletePaper();
            }
            
        }
        private void FmExamPaper_Load(object sender, EventArgs e)
        {
          
           webBrowser1.Width = pnlBody.Width ;
        }

        private void FmExamPaper_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Dispose releases the worker component but does not set CancellationPending.
                if (bkw != null)
                    bkw.Dispose();
            }
            catch { }
        }

        private void btnCancelDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("您确定要取消附件下载吗？", "请确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    lblWarning.Text = "正在取消...";
                    // Cancellation is cooperative: DownFile stops before the next subject, and
                    // bkw_RunWorkerCompleted then hides the bar.
                    if (bkw.IsBusy)
                    {
                        bkw.CancelAsync();
                    }
                }
            }
            catch { }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Application.Exit closes all open forms, raising their FormClosing events, and
                // ends the message loops; ExitThread follows for the current thread.
                Application.Exit();
                Application.ExitThread();
            }
            catch { }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            { 
                // Closes this form and returns to the cached main window with a new exam list.
                this.Close();
                FormCache.FmSpaceInstance.Show();
            FormCache.FmSpaceInstance.ShowModul(new FmExamList(), null);
            }
            catch 
            { 
            
            }
        }

        // 判断路径是否位于指定目录之内。
        private static bool IsUnderFolder(string folder, string path)
        {
            try
            {
                // The folder gets exactly one trailing separator so that a sibling with a longer
                // name does not match. For folder C:\A\W, the path C:\A\W2\f is rejected and
                // C:\A\W\q\f is accepted, while C:\A\W\..\X\f normalizes to C:\A\X\f and is
                // rejected. The comparison ignores case.
                string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Paths that GetFullPath cannot resolve, such as ones with invalid characters,
                // count as outside the folder.
                return false;
            }
        }

        private bool IsNeedUpload(string fileName)
        {
            // Only Office and text files are uploaded; ToLower makes the test case-insensitive, so
            // Report.DOCX passes, while a .pdf or a name with no extension does not.
            string extName = Path.GetExtension(fileName).ToLower();
            return extName == ".xls" || extName == ".xlsx" || extName == ".doc" || extName == ".docx" || extName == ".ppt" || extName == ".pptx"||extName==".txt";
        }
    }
}
