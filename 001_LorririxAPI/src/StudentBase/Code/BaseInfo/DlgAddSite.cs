using System;
using System.Data;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 单个添加考点（受授权数量限制）
    /// </summary>
    public class DlgAddSite : Form
    {
        private Label label1;
        private TextBox txtSchoolId;
        private Label label2;
        private TextBox txtSchoolName;
        private Label label3;
        private ComboBox cmbGroup;
        private Label label4;
        private TextBox txtExecuter;
        private Label label5;
        private TextBox txtPhone;
        private Label label6;
        private TextBox txtAddress;
        private Label label7;
        private TextBox txtPwd;
        private CheckBox chkAudit;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public DlgAddSite()
        {
            InitializeComponent();
        }

        private void DlgAddSite_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = SchoolLogic.getGroupList();
                // A blank row goes in first, so the list can offer "no group" and saving with it
                // stores an empty GroupId. It must be added before the table is bound as the
                // DataSource.
                DataRow dr = dt.NewRow();
                dr["GroupId"] = "";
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
            if (txtSchoolId.Text.Trim() == "" || txtSchoolName.Text.Trim() == "")
            {
                MessageBox.Show("考点编号和名称不允许为空。", "提示");
                return;
            }
            try
            {
                // The count is checked before any input is used, so a full licence refuses every
                // add. With Capacity 50 and 50 sites stored, the add is refused.
                if (SchoolLogic.getSchoolCount() >= SysEnv.Capacity)
                {
                    MessageBox.Show(string.Format("抱歉,当前授权最多只能录入 {0} 个考点。", SysEnv.Capacity), "提示");
                    return;
                }
                SchoolEntity school = new SchoolEntity();
                school.ID = "";
                school.SchoolId = txtSchoolId.Text.Trim();
                school.SchoolName = txtSchoolName.Text.Trim();
                // SelectedValue is null when the group list failed to load, because that exception
                // is swallowed. GroupId then falls back to "".
                school.GroupId = cmbGroup.SelectedValue == null ? "" : cmbGroup.SelectedValue.ToString();
                school.GroupName = cmbGroup.Text;
                school.Executer = txtExecuter.Text.Trim();
                school.Phone = txtPhone.Text.Trim();
                school.Address = txtAddress.Text.Trim();
                school.PassWord = txtPwd.Text.Trim();
                // "1"/"0" match the TrueValue/FalseValue of the AuditFlag column in
                // FmSiteManager's grid.
                school.AuditFlag = chkAudit.Checked ? "1" : "0";
                school.ZoneCode = SysEnv.ProdID;
                // On false the dialog stays open, so the user can change the id and retry.
                if (SchoolLogic.updateSchoolInfo(school))
                    DialogResult = DialogResult.OK;
                else
                    MessageBox.Show("保存失败，考点编号可能已经存在。", "提示");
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
            this.txtSchoolId = new TextBox();
            this.label2 = new Label();
            this.txtSchoolName = new TextBox();
            this.label3 = new Label();
            this.cmbGroup = new ComboBox();
            this.label4 = new Label();
            this.txtExecuter = new TextBox();
            this.label5 = new Label();
            this.txtPhone = new TextBox();
            this.label6 = new Label();
            this.txtAddress = new TextBox();
            this.label7 = new Label();
            this.txtPwd = new TextBox();
            this.chkAudit = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "考点编号：";
            // 
            // txtSchoolId
            // 
            this.txtSchoolId.Location = new System.Drawing.Point(106, 20);
            this.txtSchoolId.MaxLength = 36;
            this.txtSchoolId.Name = "txtSchoolId";
            this.txtSchoolId.Size = new System.Drawing.Size(180, 21);
            this.txtSchoolId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "考点名称：";
            // 
            // txtSchoolName
            // 
            this.txtSchoolName.Location = new System.Drawing.Point(106, 50);
            this.txtSchoolName.MaxLength = 60;
            this.txtSchoolName.Name = "txtSchoolName";
            this.txtSchoolName.Size = new System.Drawing.Size(180, 21);
            this.txtSchoolName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(36, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "所属分组：";
            // 
            // cmbGroup
            // 
            this.cmbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGroup.Location = new System.Drawing.Point(106, 80);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(180, 20);
            this.cmbGroup.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(48, 114);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "负责人：";
            // 
            // txtExecuter
            // 
            this.txtExecuter.Location = new System.Drawing.Point(106, 110);
            this.txtExecuter.MaxLength = 30;
            this.txtExecuter.Name = "txtExecuter";
            this.txtExecuter.Size = new System.Drawing.Size(180, 21);
            this.txtExecuter.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "联系方式：";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(106, 140);
            this.txtPhone.MaxLength = 30;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(180, 21);
            this.txtPhone.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(60, 174);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "地址：";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(106, 170);
            this.txtAddress.MaxLength = 180;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(180, 21);
            this.txtAddress.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(36, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "连接口令：";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(106, 200);
            this.txtPwd.MaxLength = 60;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(180, 21);
            this.txtPwd.TabIndex = 13;
            // 
            // chkAudit
            // 
            this.chkAudit.AutoSize = true;
            this.chkAudit.Checked = true;
            this.chkAudit.CheckState = CheckState.Checked;
            this.chkAudit.Location = new System.Drawing.Point(106, 230);
            this.chkAudit.Name = "chkAudit";
            this.chkAudit.Size = new System.Drawing.Size(48, 16);
            this.chkAudit.TabIndex = 14;
            this.chkAudit.Text = "开启";
            this.chkAudit.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(130, 264);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(211, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgAddSite
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 302);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkAudit);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtExecuter);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSchoolName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSchoolId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddSite";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "添加考点";
            this.Load += new EventHandler(this.DlgAddSite_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
