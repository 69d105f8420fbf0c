using Lorririx.API.Common;

namespace Lorririx.NetExam.ExamClient
{
    partial class FmExamPaper
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmExamPaper));
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlPaper = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.ucTimer = new Lorririx.NetExam.ExamClient.UC.UcTimer();
            this.pnlCommit = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCommit = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.lblSId = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnReturn = new System.Windows.Forms.Button();
            this.pnlComplete = new System.Windows.Forms.Panel();
            this.btnComplete = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblExamName = new System.Windows.Forms.Label();
            this.ucTimer1 = new Lorririx.NetExam.ExamClient.UC.UcTimer();
            this.btnCancelDown = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlBody.SuspendLayout();
            this.pnlPaper.SuspendLayout();
            this.pnlWarning.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlCommit.SuspendLayout();
            this.pnlComplete.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            this.pnlBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBody.BackColor = System.Drawing.Color.White;
            this.pnlBody.Controls.Add(this.pnlPaper);
            this.pnlBody.Controls.Add(this.pnlWarning);
            this.pnlBody.Controls.Add(this.pnlHeader);
            this.pnlBody.Controls.Add(this.pnlTop);
            this.pnlBody.Location = new System.Drawing.Point(200, 0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(596, 476);
            this.pnlBody.TabIndex = 0;
            // 
            // pnlPaper
            // 
            this.pnlPaper.Controls.Add(this.webBrowser1);
            this.pnlPaper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaper.Location = new System.Drawing.Point(0, 133);
            this.pnlPaper.Name = "pnlPaper";
            this.pnlPaper.Size = new System.Drawing.Size(596, 343);
            this.pnlPaper.TabIndex = 18;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(596, 343);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // pnlWarning
            // 
            this.pnlWarning.BackColor = System.Drawing.Color.LightYellow;
            this.pnlWarning.Controls.Add(this.btnCancelDown);
            this.pnlWarning.Controls.Add(this.lblWarning);
            this.pnlWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWarning.Location = new System.Drawing.Point(0, 105);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(596, 28);
            this.pnlWarning.TabIndex = 16;
            this.pnlWarning.Visible = false;
            // 
            // lblWarning
            // 
            this.lblWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWarning.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWarning.ForeColor = System.Drawing.Color.Red;
            this.lblWarning.Location = new System.Drawing.Point(10, 4);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(575, 20);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Text = "提示消息";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.ucTimer);
            this.pnlHeader.Controls.Add(this.pnlCommit);
            this.pnlHeader.Controls.Add(this.lblName);
            this.pnlHeader.Controls.Add(this.lblSId);
            this.pnlHeader.Controls.Add(this.label4);
            this.pnlHeader.Controls.Add(this.label3);
            this.pnlHeader.Controls.Add(this.label2);
            this.pnlHeader.Controls.Add(this.btnExit);
            this.pnlHeader.Controls.Add(this.btnReturn);
            this.pnlHeader.Controls.Add(this.pnlComplete);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 69);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(596, 36);
            this.pnlHeader.TabIndex = 0;
            // 
            // ucTimer
            // 
            this.ucTimer.BackColor = System.Drawing.Color.White;
            this.ucTimer.Location = new System.Drawing.Point(333, 8);
            this.ucTimer.Name = "ucTimer";
            this.ucTimer.Size = new System.Drawing.Size(92, 18);
            this.ucTimer.TabIndex = 7;
            // 
            // pnlCommit
            // 
            this.pnlCommit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCommit.Controls.Add(this.btnSave);
            this.pnlCommit.Controls.Add(this.btnCommit);
            this.pnlCommit.Location = new System.Drawing.Point(444, 2);
            this.pnlCommit.Name = "pnlCommit";
            this.pnlCommit.Size = new System.Drawing.Size(135, 28);
            this.pnlCommit.TabIndex = 5;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(1, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(64, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCommit
            // 
            this.btnCommit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCommit.Image = ((System.Drawing.Image)(resources.GetObject("btnCommit.Image")));
            this.btnCommit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCommit.Location = new System.Drawing.Point(69, 3);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new System.Drawing.Size(64, 23);
            this.btnCommit.TabIndex = 1;
            this.btnCommit.Text = "交卷";
            this.btnCommit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCommit.UseVisualStyleBackColor = true;
            this.btnCommit.Click += new System.EventHandler(this.btnCommit_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblName.Location = new System.Drawing.Point(185, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(31, 12);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "姓名";
            this.lblName.Click += new System.EventHandler(this.lblName_Click);
            // 
            // lblSId
            // 
            this.lblSId.AutoSize = true;
            this.lblSId.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSId.Location = new System.Drawing.Point(40, 10);
            this.lblSId.Name = "lblSId";
            this.lblSId.Size = new System.Drawing.Size(31, 12);
            this.lblSId.TabIndex = 3;
            this.lblSId.Text = "考号";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label4.Location = new System.Drawing.Point(269, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "剩余时间：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label3.Location = new System.Drawing.Point(149, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "姓名：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(4, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "考号：";
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(515, 5);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(64, 23);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Visible = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReturn.Location = new System.Drawing.Point(444, 5);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(64, 23);
            this.btnReturn.TabIndex = 6;
            this.btnReturn.Text = "返回";
            this.btnReturn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Visible = false;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // pnlComplete
            // 
            this.pnlComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlComplete.Controls.Add(this.btnComplete);
            this.pnlComplete.Location = new System.Drawing.Point(444, 3);
            this.pnlComplete.Name = "pnlComplete";
            this.pnlComplete.Size = new System.Drawing.Size(135, 27);
            this.pnlComplete.TabIndex = 2;
            this.pnlComplete.Visible = false;
            // 
            // btnComplete
            // 
            this.btnComplete.Location = new System.Drawing.Point(30, 2);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.Size = new System.Drawing.Size(75, 23);
            this.btnComplete.TabIndex = 0;
            this.btnComplete.Text = "提交";
            this.btnComplete.UseVisualStyleBackColor = true;
            this.btnComplete.Click += new System.EventHandler(this.btnComplete_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTop.BackgroundImage")));
            this.pnlTop.Controls.Add(this.lblExamName);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.ForeColor = System.Drawing.Color.White;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(596, 69);
            this.pnlTop.TabIndex = 15;
            // 
            // lblExamName
            // 
            this.lblExamName.AutoSize = true;
            this.lblExamName.BackColor = System.Drawing.Color.Transparent;
            this.lblExamName.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblExamName.ForeColor = System.Drawing.Color.White;
            this.lblExamName.Location = new System.Drawing.Point(15, 26);
            this.lblExamName.Name = "lblExamName";
            this.lblExamName.Size = new System.Drawing.Size(286, 29);
            this.lblExamName.TabIndex = 1;
            this.lblExamName.Text = "网络考试系统 [考试终端]";
            // 
            // ucTimer1
            // 
            this.ucTimer1.Location = new System.Drawing.Point(64, 133);
            this.ucTimer1.Name = "ucTimer1";
            this.ucTimer1.Size = new System.Drawing.Size(104, 53);
            this.ucTimer1.TabIndex = 1;
            this.ucTimer1.Visible = false;
            // 
            // btnCancelDown
            // 
            this.btnCancelDown.FlatAppearance.BorderSize = 0;
            this.btnCancelDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelDown.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelDown.Image")));
            this.btnCancelDown.Location = new System.Drawing.Point(2, 2);
            this.btnCancelDown.Name = "btnCancelDown";
            this.btnCancelDown.Size = new System.Drawing.Size(20, 20);
            this.btnCancelDown.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnCancelDown, "取消下载");
            this.btnCancelDown.UseVisualStyleBackColor = true;
            this.btnCancelDown.Click += new System.EventHandler(this.btnCancelDown_Click);
            // 
            // FmExamPaper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(996, 476);
            this.Controls.Add(this.ucTimer1);
            this.Controls.Add(this.pnlBody);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FmExamPaper";
            this.Text = "考试界面";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FmExamPaper_FormClosing);
            this.Load += new System.EventHandler(this.FmExamPaper_Load);
            this.Shown += new System.EventHandler(this.FmExamPaper_Shown);
            this.pnlBody.ResumeLayout(false);
            this.pnlPaper.ResumeLayout(false);
            this.pnlWarning.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlCommit.ResumeLayout(false);
            this.pnlComplete.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblExamName;
        private System.Windows.Forms.Button btnCommit;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblSId;
        private System.Windows.Forms.Panel pnlWarning;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Panel pnlCommit;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.Panel pnlPaper;
        private UC.UcTimer ucTimer1;
        private UC.UcTimer ucTimer;
        private System.Windows.Forms.Panel pnlComplete;
        private System.Windows.Forms.Button btnComplete;
        private System.Windows.Forms.Button btnCancelDown;
        private System.Windows.Forms.ToolTip toolTip1;

        [System.Runtime.InteropServices.ComVisible(true)]
        public class ScriptManager
        {
            private FmExamPaper mForm = null;
            public ScriptManager(FmExamPaper form)
            {
                mForm = form;
            }

            public void Done(string quesId)
            {
                mForm.SubjectDone(quesId);
            }
            //  (C#) 显示文件
            public void OpenFile(string quesId, string fileName)
            {
                mForm.OpenFile(quesId, fileName);
            }
            //(c#)播放音频
            public void PlayMedia(string quesId, string fileName)
            {
                mForm.PlayMedia(quesId, Func.TextDecode(fileName));
            }

            public bool InputStart(string quesId, int minute)
            {
                return mForm.InputStart(quesId, minute);
            }

            public void InputStop(string quesId)
            {
                mForm.InputStop(quesId);
            }

            public string InputCheck(string key, string answer)
            {
                return mForm.InputCheck(key, answer);
            }
        }
    }
}
