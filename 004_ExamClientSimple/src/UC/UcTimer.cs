/*
 * Countdown control. SetSeconds or SetMinutes sets the remaining time and shows it as hh:mm:ss,
 * and Start runs a one-second timer. Each tick lowers the count and raises onTimeWarning when the
 * new value is in the SetCheckSeconds array. At zero it stops the timer and raises onTimeIsUp.
 */
using System;
using System.Windows.Forms;

namespace Lorririx.NetExam.ExamClient.UC
{
    /// <summary>倒计时：到达警告秒数时提醒，时间到时通知。</summary>
    public class UcTimer : UserControl
    {
        public delegate void TimeIsUpHandler();
        public delegate void TimeWarningHandler(int seconds);
        public event TimeIsUpHandler onTimeIsUp;
        public event TimeWarningHandler onTimeWarning;

        private int seconds;            // 剩余秒数
        /// <summary>
        /// Empty by default, so no warnings are raised until SetCheckSeconds is called.
        /// </summary>
        private int[] checkSeconds = new int[0];

        public UcTimer()
        {
            InitializeComponent();
        }

        /// <summary>剩余分钟数</summary>
        public int Minute { get { return seconds / 60; } }

        public bool IsRun { get { return timer1.Enabled; } }

        public void ShowTitle(string title)
        {
            lblTitle.Text = title;
            lblTitle.Visible = title != "";
        }

        public void SetCheckSeconds(int[] secondsLeft) { checkSeconds = secondsLeft; }

        public void SetMinutes(int minutes) { SetSeconds(minutes * 60); }

        public void SetSeconds(int s)
        {
            seconds = s;
            ShowTime();
        }

        public void Start() { timer1.Start(); }

        public void Stop() { timer1.Stop(); }

        private void ShowTime()
        {
            // The hours do not wrap. For example, 3725 shows 01:02:05 and 90000 shows 25:00:00.
            lblTime.Text = string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The count never goes below zero. If the timer starts at 0, the first tick raises
            // time-up at once.
            if (seconds > 0) seconds--;
            ShowTime();
            // The warning is checked before time-up, so a listed 0 raises both, in that order.
            if (Array.IndexOf(checkSeconds, seconds) >= 0 && onTimeWarning != null) onTimeWarning(seconds);
            if (seconds == 0)
            {
                timer1.Stop();
                if (onTimeIsUp != null) onTimeIsUp();
            }
        }

        private Label lblTitle;
        private Label lblTime;
        private Timer timer1;

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblTime = new Label();
            this.timer1 = new Timer();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 20;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTitle.Visible = false;
            // lblTime
            this.lblTime.Dock = DockStyle.Fill;
            this.lblTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblTime.ForeColor = System.Drawing.Color.Red;
            this.lblTime.Text = "00:00:00";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // timer1
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // UcTimer
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblTitle);
            this.Name = "UcTimer";
            this.Size = new System.Drawing.Size(92, 18);
            this.ResumeLayout(false);
        }
    }
}
