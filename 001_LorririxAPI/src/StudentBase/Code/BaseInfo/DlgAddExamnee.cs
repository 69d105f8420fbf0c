/*
 * Dialog that adds one examinee. On load it fills the group list with a blank first entry whose id
 * is "root". On save it checks the required fields and the licensed capacity, copies the inputs
 * into a StudentEntity, stores it through StudentLogic.Add and closes with OK. Errors on save are
 * shown and the dialog stays open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 单个添加考生（受授权人数限制）
    /// </summary>
    public class DlgAddExamnee : Form
    {
        private Label label1;
        private TextBox txtStudentId;
        private Label label2;
        private TextBox txtName;
        private Label label3;
        private ComboBox cmbSex;
        private Label label4;
        private TextBox txtCardId;
        private Label label5;
        private ComboBox cmbGroup;
        private Label label6;
        private TextBox txtRole;
        private Label label7;
        private TextBox txtPost;
        private Label label8;
        private TextBox txtPwd;
        private CheckBox chkOnline;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public DlgAddExamnee()
        {
            InitializeComponent();
        }

        private void DlgAddExamnee_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = StudentLogic.getGroupList();
                DataRow dr = dt.NewRow();
                // The blank first entry maps the empty choice to "root", the same value used when
                // nothing is selected.
                dr["GroupId"] = "root";
                dr["GroupName"] = "";
                dt.Rows.InsertAt(dr, 0);
                cmbGroup.DisplayMember = "GroupName";
                cmbGroup.ValueMember = "GroupId";
                cmbGroup.DataSource = dt;
            }
            catch { }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Id and name are trimmed before the check, so input made only of whitespace counts as
            // empty.
            if (txtStudentId.Text.Trim() == "" || txtName.Text.Trim() == "")
            {
                MessageBox.Show("考号和姓名不允许为空。", "提示");
                return;
            }
            try
            {
                // The count is fetched on every save. For example, with Capacity 100 the 100th
                // examinee can still be added but the 101st cannot.
                if (StudentLogic.getStudentCount() >= SysEnv.Capacity)
                {
                    MessageBox.Show(string.Format("抱歉,当前授权最多只能录入 {0} 个考生。", SysEnv.Capacity), "提示");
                    return;
                }
                StudentEntity student = new StudentEntity();
                student.考号 = txtStudentId.Text.Trim();
                student.姓名 = txtName.Text.Trim();
                // Text of the drop-down list, which is empty if no sex was chosen.
                student.性别 = cmbSex.Text;
                student.证件号 = txtCardId.Text.Trim();
                // SelectedValue is null when the list has no items, for example when loading it
                // failed; the group then defaults to "root".
                student.分组 = cmbGroup.SelectedValue == null ? "root" : cmbGroup.SelectedValue.ToString();
                student.部门 = txtRole.Text.Trim();
                student.批次 = txtPost.Text.Trim();
                student.密码 = txtPwd.Text.Trim();
                // Stored as "1" or "0"; the box starts checked.
                student.OnlineState = chkOnline.Checked ? "1" : "0";
                student.SchoolId = SysEnv.ProdID;
                StudentLogic.Add(student);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "添加失败");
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
            this.label1 = new Label();
            this.txtStudentId = new TextBox();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.label3 = new Label();
            this.cmbSex = new ComboBox();
            this.label4 = new Label();
            this.txtCardId = new TextBox();
            this.label5 = new Label();
            this.cmbGroup = new ComboBox();
            this.label6 = new Label();
            this.txtRole = new TextBox();
            this.label7 = new Label();
            this.txtPost = new TextBox();
            this.label8 = new Label();
            this.txtPwd = new TextBox();
            this.chkOnline = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "考号：";
            // 
            // txtStudentId
            // 
            this.txtStudentId.Location = new System.Drawing.Point(106, 20);
            this.txtStudentId.MaxLength = 20;
            this.txtStudentId.Name = "txtStudentId";
            this.txtStudentId.Size = new System.Drawing.Size(180, 21);
            this.txtStudentId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "姓名：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(106, 50);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(180, 21);
            this.txtName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(60, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "性别：";
            // 
            // cmbSex
            // 
            this.cmbSex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSex.Items.AddRange(new object[] { "男", "女" });
            this.cmbSex.Location = new System.Drawing.Point(106, 80);
            this.cmbSex.Name = "cmbSex";
            this.cmbSex.Size = new System.Drawing.Size(180, 20);
            this.cmbSex.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(48, 114);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "证件号：";
            // 
            // txtCardId
            // 
            this.txtCardId.Location = new System.Drawing.Point(106, 110);
            this.txtCardId.MaxLength = 18;
            this.txtCardId.Name = "txtCardId";
            this.txtCardId.Size = new System.Drawing.Size(180, 21);
            this.txtCardId.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(60, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "分组：";
            // 
            // cmbGroup
            // 
            this.cmbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGroup.Location = new System.Drawing.Point(106, 140);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(180, 20);
            this.cmbGroup.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(60, 174);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "部门：";
            // 
            // txtRole
            // 
            this.txtRole.Location = new System.Drawing.Point(106, 170);
            this.txtRole.MaxLength = 30;
            this.txtRole.Name = "txtRole";
            this.txtRole.Size = new System.Drawing.Size(180, 21);
            this.txtRole.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(60, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "批次：";
            // 
            // txtPost
            // 
            this.txtPost.Location = new System.Drawing.Point(106, 200);
            this.txtPost.MaxLength = 30;
            this.txtPost.Name = "txtPost";
            this.txtPost.Size = new System.Drawing.Size(180, 21);
            this.txtPost.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(36, 234);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "登录密码：";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(106, 230);
            this.txtPwd.MaxLength = 20;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(180, 21);
            this.txtPwd.TabIndex = 15;
            // 
            // chkOnline
            // 
            this.chkOnline.AutoSize = true;
            this.chkOnline.Checked = true;
            this.chkOnline.CheckState = CheckState.Checked;
            this.chkOnline.Location = new System.Drawing.Point(106, 260);
            this.chkOnline.Name = "chkOnline";
            this.chkOnline.Size = new System.Drawing.Size(120, 16);
            this.chkOnline.TabIndex = 16;
            this.chkOnline.Text = "开启（可安排考试）";
            this.chkOnline.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(130, 294);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(211, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgAddExamnee
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 332);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkOnline);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtPost);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtRole);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCardId);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbSex);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtStudentId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddExamnee";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "添加考生";
            this.Load += new EventHandler(this.DlgAddExamnee_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
