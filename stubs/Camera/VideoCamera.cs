// Stand-in for the product's camera capture dialog (a camera is a device these machines lack):
// instead of a frame from a camera, 拍照 takes the picture from an image file the operator picks,
// shows it and raises SendMsg with it as JPEG bytes, as the camera dialog does for each captured frame.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Lorririx.API.Video
{
    public class VideoCamera : Form
    {
        public delegate void DelegateOfSendMsg(byte[] image);
        public event DelegateOfSendMsg SendMsg;

        private PictureBox picVideo;
        private Button btnCatch;
        private Button btnClose;
        private OpenFileDialog dlgOpen;
        private System.ComponentModel.IContainer components = null;

        public VideoCamera()
        {
            InitializeComponent();
        }

        private void btnCatch_Click(object sender, EventArgs e)
        {
            // Takes the picture from an image file the operator picks instead of from a camera
            // frame.
            if (dlgOpen.ShowDialog() != DialogResult.OK) return;
            using (Image img = Image.FromFile(dlgOpen.FileName))
            using (MemoryStream ms = new MemoryStream())
            {
                Bitmap frame = new Bitmap(img);
                frame.Save(ms, ImageFormat.Jpeg);
                picVideo.Image = frame;
                if (SendMsg != null) SendMsg(ms.ToArray());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picVideo = new PictureBox();
            this.btnCatch = new Button();
            this.btnClose = new Button();
            this.dlgOpen = new OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).BeginInit();
            this.SuspendLayout();
            // 
            // picVideo
            // 
            this.picVideo.BorderStyle = BorderStyle.FixedSingle;
            this.picVideo.Location = new Point(12, 12);
            this.picVideo.Name = "picVideo";
            this.picVideo.Size = new Size(240, 320);
            this.picVideo.SizeMode = PictureBoxSizeMode.Zoom;
            this.picVideo.TabIndex = 0;
            this.picVideo.TabStop = false;
            // 
            // btnCatch
            // 
            this.btnCatch.Location = new Point(96, 342);
            this.btnCatch.Name = "btnCatch";
            this.btnCatch.Size = new Size(75, 23);
            this.btnCatch.TabIndex = 1;
            this.btnCatch.Text = "拍照";
            this.btnCatch.UseVisualStyleBackColor = true;
            this.btnCatch.Click += new EventHandler(this.btnCatch_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(177, 342);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // dlgOpen
            // 
            this.dlgOpen.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.png";
            this.dlgOpen.Title = "选择图片";
            // 
            // VideoCamera
            // 
            this.AcceptButton = this.btnCatch;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(264, 377);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCatch);
            this.Controls.Add(this.picVideo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VideoCamera";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "视频拍照";
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
