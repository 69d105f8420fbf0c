/*
 * Semi-transparent borderless cover shown while a paper is submitted. Callers switch it between a
 * progress message with no close button and a final score or error with one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>交卷时覆盖在试卷上的遮罩：进度消息，成绩或错误，之后可关闭。</summary>
    public class FmLayer : Form
    {
        public FmLayer()
        {
            InitializeComponent();
        }

        public void ShowMessage(string msg)
        {
            lblMessage.Text = msg;
            btnClose.Visible = false;
        }

        public void CommitCompleted(string score)
        {
            lblMessage.Text = string.Format("交卷成功！\n\n您的成绩：{0}", score);
            btnClose.Visible = true;
        }

        public void CommitException(string msg)
        {
            lblMessage.Text = msg;
            btnClose.Visible = true;
        }

        private void FmLayer_Load(object sender, EventArgs e)
        {
            // Centres the cover horizontally over its owner at the owner's top edge: an owner at
            // Left 100 with Width 800 puts this 600-wide form at Left 200.
            if (Owner != null) Location = new Point(Owner.Left + (Owner.Width - Width) / 2, Owner.Top);
            lblMessage.Top = Height / 3;
            btnClose.Top = lblMessage.Bottom + 10;
            btnClose.Left = (Width - btnClose.Width) / 2;
        }

        private Label lblMessage;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            // lblMessage
            this.lblMessage.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Font = new Font("宋体", 15F, FontStyle.Bold);
            this.lblMessage.ForeColor = Color.White;
            this.lblMessage.Location = new Point(0, 150);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(600, 100);
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // btnClose
            this.btnClose.BackColor = SystemColors.Control;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 28);
            this.btnClose.Text = "关闭";
            this.btnClose.Visible = false;
            this.btnClose.Click += delegate (object s, EventArgs e) { this.Close(); };
            // FmLayer
            this.BackColor = Color.DimGray;
            this.ClientSize = new Size(600, 476);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FmLayer";
            this.Opacity = 0.85D;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "交卷";
            this.Load += new EventHandler(this.FmLayer_Load);
            this.ResumeLayout(false);
        }
    }
}
