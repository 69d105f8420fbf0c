/*
 * Message bar that shows a line of text, in red for kind 2 and black otherwise, and hides itself
 * when its 3-second timer ticks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorririx.API.Controls
{
    /// <summary>
    /// 消息提示条：显示一段提示，几秒后自动隐藏。kind 2 为错误提示（红字）
    /// </summary>
    public class ucMsg : UserControl
    {
        private Label lblMsg;
        private Timer timer1;
        private System.ComponentModel.IContainer components = null;

        public ucMsg()
        {
            InitializeComponent();
        }

        public void ShowMsg(string msg, int kind)
        {
            // Any kind other than 2, including the 1 used by Show(msg), is black.
            lblMsg.ForeColor = kind == 2 ? Color.Red : Color.Black;
            lblMsg.Text = msg;
            Visible = true;
            BringToFront();
            // Stop then Start restarts the countdown, so every new message gets the full 3
            // seconds.
            timer1.Stop();
            timer1.Start();
        }

        public void Show(string msg)
        {
            ShowMsg(msg, 1);
        }

        public void Show(string msg, int kind)
        {
            ShowMsg(msg, kind);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping the timer keeps the bar hidden until the next ShowMsg.
            timer1.Stop();
            Visible = false;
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
            this.components = new System.ComponentModel.Container();
            this.lblMsg = new Label();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Dock = DockStyle.Fill;
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.TabIndex = 0;
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // ucMsg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblMsg);
            this.Name = "ucMsg";
            this.Size = new Size(271, 46);
            this.ResumeLayout(false);
        }
    }
}
