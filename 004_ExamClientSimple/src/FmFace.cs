/*
 * Home page that shows the candidate's photo, name, ID, group and machine address from the static
 * Examnee data. A button asks the owning FmSpace to show the exam list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>首页：考生照片和信息，进入我的考试。</summary>
    public class FmFace : Form
    {
        private FmSpace owner;

        public FmFace(FmSpace owner)
        {
            InitializeComponent();
            this.owner = owner;
            // Without a stored photo the picture box stays empty.
            if (Examnee.Photo != null) picPhoto.Image = Examnee.Photo;
            lblWelcome.Text = string.Format("欢迎你，{0}！", Examnee.Name);
            lblInfo.Text = string.Format("考号：{0}\n\n班级：{1}\n\n本机：{2}", Examnee.ExamneeId, Examnee.GroupName, Examnee.IPAdress);
        }

        private PictureBox picPhoto;
        private Label lblWelcome;
        private Label lblInfo;
        private Button btnExam;

        private void InitializeComponent()
        {
            this.picPhoto = new PictureBox();
            this.lblWelcome = new Label();
            this.lblInfo = new Label();
            this.btnExam = new Button();
            this.SuspendLayout();
            // picPhoto
            this.picPhoto.BorderStyle = BorderStyle.FixedSingle;
            this.picPhoto.Location = new Point(40, 40);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new Size(134, 154);
            this.picPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            // lblWelcome
            this.lblWelcome.Font = new Font("宋体", 15F, FontStyle.Bold);
            this.lblWelcome.ForeColor = Color.FromArgb(0, 51, 153);
            this.lblWelcome.Location = new Point(200, 40);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new Size(400, 30);
            // lblInfo
            this.lblInfo.Location = new Point(202, 85);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(400, 80);
            // btnExam
            this.btnExam.Location = new Point(202, 170);
            this.btnExam.Name = "btnExam";
            this.btnExam.Size = new Size(110, 28);
            this.btnExam.Text = "进入我的考试";
            this.btnExam.Click += delegate (object s, EventArgs e) { owner.ShowModul(new FmExamList(), null); };
            // FmFace
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 474);
            this.Controls.Add(this.picPhoto);
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnExam);
            this.Name = "FmFace";
            this.Text = "首页";
            this.ResumeLayout(false);
        }
    }
}
