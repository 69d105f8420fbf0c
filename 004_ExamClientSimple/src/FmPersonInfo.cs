/*
 * Shows and edits the signed-in student's profile and password. Loading reads the first row of the
 * student info, binds the group list before selecting the student's GroupId, loads any stored
 * photo, and enables the password box according to a server flag; any failure disables saving.
 * Saving packs sex, group and the current picture into a StudentEntity and, on success, refreshes
 * the main space form's student details. Changing the password validates input locally, verifies
 * the old password through the login check, then sets the new one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>个人信息：性别、班级、照片，修改密码（系统允许时）。</summary>
    public class FmPersonInfo : Form
    {
        public FmPersonInfo()
        {
            InitializeComponent();
        }

        private void FmPersonInfo_Load(object sender, EventArgs e)
        {
            try
            {
                DataRow row = ExamLogic.LoadExamneeInfo(SysEnv.UserId).Tables[0].Rows[0];
                lblId.Text = row["StudentId"].ToString();
                lblName.Text = row["Name"].ToString();
                cboSex.Text = row["Sex"].ToString();
                cboGroup.DisplayMember = "GroupName";
                cboGroup.ValueMember = "GroupId";
                cboGroup.DataSource = ExamLogic.getGroupInfo().Tables[0];
                // The group table must already be bound, because SelectedValue can only match an
                // existing GroupId after binding.
                cboGroup.SelectedValue = row["GroupId"].ToString();
                if (row["Photo"] is byte[]) picPhoto.Image = Func.ByteToImage((byte[])row["Photo"]);
                // The password box is enabled exactly when getUpdatePwdFlag returns false.
                grpPwd.Enabled = !ExamLogic.getUpdatePwdFlag();
                if (!grpPwd.Enabled) grpPwd.Text = "修改密码（未开放）";
            }
            catch (Exception ex)
            {
                MessageBox.Show("未能取得个人信息：" + ex.Message, "提示");
                btnSave.Enabled = false;
            }
        }

        private void btnPhoto_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The previous image is disposed before the new one replaces it, releasing its
                    // resources.
                    if (picPhoto.Image != null) picPhoto.Image.Dispose();
                    picPhoto.Image = Func.ByteToImage(System.IO.File.ReadAllBytes(dlg.FileName));
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                StudentEntity s = new StudentEntity();
                s.考号 = SysEnv.UserId;
                s.性别 = cboSex.Text;
                s.班级 = cboGroup.SelectedValue == null ? "" : cboGroup.SelectedValue.ToString();
                // The photo is re-encoded from whatever image is showing, whether it came from the
                // database or from a picked file.
                s.Photo = picPhoto.Image == null ? null : Func.ImageToByte(picPhoto.Image);
                if (ExamLogic.updateStudentInfo(s) > 0)
                {
                    FormCache.FmSpaceInstance.BindStudentInfo();
                    MessageBox.Show("个人信息已保存。", "提示");
                }
                else
                    MessageBox.Show("保存失败，请重试。", "提示");
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存失败：" + ex.Message, "提示");
            }
        }

        private void btnPwd_Click(object sender, EventArgs e)
        {
            // Rejects an empty or mismatched new password before any server call.
            if (txtNew.Text == "" || txtNew.Text != txtConfirm.Text)
            {
                MessageBox.Show("新密码不能为空，且两次输入必须一致。", "提示");
                return;
            }
            try
            {
                // Any result other than 1 is treated as a wrong old password.
                if (ExamLogic.LoginCheck(SysEnv.UserId, txtOld.Text) != 1)
                {
                    MessageBox.Show("原密码不正确。", "提示");
                    return;
                }
                int n = ExamLogic.setPassword(SysEnv.UserId, txtNew.Text);
                // A negative count means the password contained ' or %, a positive count means it
                // was changed, and zero means nothing was updated; the fields are cleared only on
                // success.
                MessageBox.Show(n < 0 ? "密码不能含有 ' 或 % 字符。" : n > 0 ? "密码已修改。" : "密码修改失败。", "提示");
                if (n > 0) txtOld.Text = txtNew.Text = txtConfirm.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show("密码修改失败：" + ex.Message, "提示");
            }
        }

        private Label label1, label2, label3, label4, label5, label6, label7;
        private Label lblId, lblName;
        private ComboBox cboSex, cboGroup;
        private PictureBox picPhoto;
        private Button btnPhoto, btnSave, btnPwd;
        private GroupBox grpPwd;
        private TextBox txtOld, txtNew, txtConfirm;

        private static Label NewLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.Location = new Point(x, y);
            l.Size = new Size(70, 20);
            l.Text = text;
            l.TextAlign = ContentAlignment.MiddleRight;
            return l;
        }

        private void InitializeComponent()
        {
            this.label1 = NewLabel("考号：", 20, 20);
            this.label2 = NewLabel("姓名：", 20, 50);
            this.label3 = NewLabel("性别：", 20, 80);
            this.label4 = NewLabel("班级：", 20, 110);
            this.label5 = NewLabel("原密码：", 10, 25);
            this.label6 = NewLabel("新密码：", 10, 55);
            this.label7 = NewLabel("确认密码：", 10, 85);
            this.lblId = NewLabel("", 95, 20);
            this.lblName = NewLabel("", 95, 50);
            this.cboSex = new ComboBox();
            this.cboGroup = new ComboBox();
            this.picPhoto = new PictureBox();
            this.btnPhoto = new Button();
            this.btnSave = new Button();
            this.grpPwd = new GroupBox();
            this.txtOld = new TextBox();
            this.txtNew = new TextBox();
            this.txtConfirm = new TextBox();
            this.btnPwd = new Button();
            this.grpPwd.SuspendLayout();
            this.SuspendLayout();
            this.lblId.Size = this.lblName.Size = new Size(200, 20);
            this.lblId.TextAlign = this.lblName.TextAlign = ContentAlignment.MiddleLeft;
            // cboSex
            this.cboSex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSex.Items.AddRange(new object[] { "男", "女" });
            this.cboSex.Location = new Point(95, 80);
            this.cboSex.Name = "cboSex";
            this.cboSex.Size = new Size(80, 20);
            // cboGroup
            this.cboGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup.Location = new Point(95, 110);
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new Size(200, 20);
            // picPhoto
            this.picPhoto.BorderStyle = BorderStyle.FixedSingle;
            this.picPhoto.Location = new Point(330, 20);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new Size(134, 154);
            this.picPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            // btnPhoto
            this.btnPhoto.Location = new Point(350, 182);
            this.btnPhoto.Name = "btnPhoto";
            this.btnPhoto.Size = new Size(94, 25);
            this.btnPhoto.Text = "更换照片";
            this.btnPhoto.Click += new EventHandler(this.btnPhoto_Click);
            // btnSave
            this.btnSave.Location = new Point(95, 150);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(94, 25);
            this.btnSave.Text = "保存信息";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // grpPwd
            this.grpPwd.Controls.AddRange(new Control[] { this.label5, this.label6, this.label7, this.txtOld, this.txtNew, this.txtConfirm, this.btnPwd });
            this.grpPwd.Location = new Point(20, 225);
            this.grpPwd.Name = "grpPwd";
            this.grpPwd.Size = new Size(444, 150);
            this.grpPwd.Text = "修改密码";
            // txtOld, txtNew, txtConfirm
            this.txtOld.Location = new Point(85, 25);
            this.txtNew.Location = new Point(85, 55);
            this.txtConfirm.Location = new Point(85, 85);
            this.txtOld.PasswordChar = this.txtNew.PasswordChar = this.txtConfirm.PasswordChar = '*';
            this.txtOld.Size = this.txtNew.Size = this.txtConfirm.Size = new Size(190, 21);
            // btnPwd
            this.btnPwd.Location = new Point(85, 115);
            this.btnPwd.Name = "btnPwd";
            this.btnPwd.Size = new Size(94, 25);
            this.btnPwd.Text = "修改密码";
            this.btnPwd.Click += new EventHandler(this.btnPwd_Click);
            // FmPersonInfo
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 474);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.label4, this.lblId, this.lblName, this.cboSex, this.cboGroup, this.picPhoto, this.btnPhoto, this.btnSave, this.grpPwd });
            this.Name = "FmPersonInfo";
            this.Text = "个人信息";
            this.Load += new EventHandler(this.FmPersonInfo_Load);
            this.grpPwd.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
