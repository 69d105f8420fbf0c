/*
 * Small dialog that names a media attachment and hands the local file to the shell, which opens it
 * with the program associated with its type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>媒体附件：显示文件，用本机的播放程序播放。</summary>
    public class FmPlayer : Form
    {
        private string mediaFile;

        public FmPlayer(string localFile)
        {
            InitializeComponent();
            mediaFile = localFile;
            lblFile.Text = Path.GetFileName(localFile);
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Launch failures, such as a file type with no associated program, are reported in a
            // message box rather than thrown.
            try { System.Diagnostics.Process.Start(mediaFile); }
            catch (Exception ex) { MessageBox.Show(ex.Message, "无法播放"); }
        }

        private Label lblFile;
        private Button btnPlay;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.btnPlay = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // lblFile
            this.lblFile.Location = new Point(12, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new Size(296, 40);
            this.lblFile.TextAlign = ContentAlignment.MiddleCenter;
            // btnPlay
            this.btnPlay.Location = new Point(70, 65);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new Size(80, 26);
            this.btnPlay.Text = "播放";
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            // btnClose
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(170, 65);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 26);
            this.btnClose.Text = "关闭";
            // FmPlayer
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(320, 105);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmPlayer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "媒体播放";
            this.ResumeLayout(false);
        }
    }
}
