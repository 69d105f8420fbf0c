using System;
using System.Drawing;
using System.Windows.Forms;
using Lorririx.NetExam.ExamClient.BLL;
using Lorririx.NetExam.ExamClient.UC;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>操作题进行中的小窗：题目要求、考试剩余时间、返回试卷。</summary>
    public class DlgOprateNotice : Form
    {
        public DlgOprateNotice()
        {
            InitializeComponent();
            // When time runs out, the dialog behaves as if the return button were pressed: it
            // hides and the paper is shown again.
            ucTimer.onTimeIsUp += new UcTimer.TimeIsUpHandler(btnReturn_Click);
        }

        /// <summary>与考试同时开始倒计时（分钟）</summary>
        public void SetTimeValue(int minutes)
        {
            ucTimer.SetMinutes(minutes);
            ucTimer.Start();
        }

        public void StopTimer() { ucTimer.Stop(); }

        public void ShowNotice(string text) { txtNotice.Text = text; }

        // 返回试卷
        private void btnReturn_Click()
        {
            this.Hide();
            // If FormCache holds no paper form, the dialog only hides.
            if (FormCache.FmExamPaperInstance != null) FormCache.FmExamPaperInstance.Show();
        }

        private TextBox txtNotice;
        private Label label1;
        private UcTimer ucTimer;
        private Button btnReturn;

        private void InitializeComponent()
        {
            this.txtNotice = new TextBox();
            this.label1 = new Label();
            this.ucTimer = new UcTimer();
            this.btnReturn = new Button();
            this.SuspendLayout();
            // txtNotice
            this.txtNotice.Location = new Point(8, 8);
            this.txtNotice.Multiline = true;
            this.txtNotice.Name = "txtNotice";
            this.txtNotice.ReadOnly = true;
            this.txtNotice.ScrollBars = ScrollBars.Vertical;
            this.txtNotice.Size = new Size(304, 110);
            // label1
            this.label1.Location = new Point(8, 128);
            this.label1.Size = new Size(70, 18);
            this.label1.Text = "剩余时间：";
            // ucTimer
            this.ucTimer.Location = new Point(78, 126);
            this.ucTimer.Name = "ucTimer";
            // btnReturn
            this.btnReturn.Location = new Point(212, 124);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new Size(100, 24);
            this.btnReturn.Text = "返回试卷";
            this.btnReturn.Click += delegate (object s, EventArgs e) { btnReturn_Click(); };
            // DlgOprateNotice
            this.ClientSize = new Size(320, 156);
            this.ControlBox = false;
            this.Controls.Add(this.txtNotice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucTimer);
            this.Controls.Add(this.btnReturn);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "DlgOprateNotice";
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - 330, 10);
            this.Text = "操作题";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
