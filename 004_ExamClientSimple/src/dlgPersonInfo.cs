/*
 * A card filled once in the constructor from the static Examnee values. The photo is shown only
 * when one is set, and later changes to Examnee do not update it.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>考生信息卡：照片、考号、姓名、班级、IP。</summary>
    public class dlgPersonInfo : Form
    {
        public dlgPersonInfo()
        {
            InitializeComponent();
            if (Examnee.Photo != null) picPhoto.Image = Examnee.Photo;
            lblInfo.Text = string.Format("考号：{0}\n姓名：{1}\n班级：{2}\nＩＰ：{3}", Examnee.ExamneeId, Examnee.Name, Examnee.GroupName, Examnee.IPAdress);
        }

        private PictureBox picPhoto;
        private Label lblInfo;

        private void InitializeComponent()
        {
            this.picPhoto = new PictureBox();
            this.lblInfo = new Label();
            this.SuspendLayout();
            // picPhoto
            this.picPhoto.BorderStyle = BorderStyle.FixedSingle;
            this.picPhoto.Location = new Point(25, 8);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new Size(134, 154);
            this.picPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            // lblInfo
            this.lblInfo.Location = new Point(10, 170);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(166, 100);
            // dlgPersonInfo
            this.BackColor = Color.White;
            this.ClientSize = new Size(184, 280);
            this.Controls.Add(this.picPhoto);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "dlgPersonInfo";
            this.ShowInTaskbar = false;
            this.Text = "考生信息";
            this.ResumeLayout(false);
        }
    }
}
