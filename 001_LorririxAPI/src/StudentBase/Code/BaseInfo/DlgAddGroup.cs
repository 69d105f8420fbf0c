/*
 * Dialog for student groups with two modes chosen by constructor: adding child groups under a
 * given parent, or renaming one group. groupId stays null in add mode, and btnOK_Click branches on
 * it. In add mode the dialog stays open after each save, clears the name and raises ItemAdded, so
 * several groups can be added in a row.
 */
using System;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 考生分组：在上级分组下新增分组（可连续新增，每增一个引发 ItemAdded），或给分组改名
    /// </summary>
    public class DlgAddGroup : Form
    {
        public delegate void ItemAddedHandler();
        public event ItemAddedHandler ItemAdded;

        private string parentId;
        private string groupId;

        private Label label1;
        private Label lblParent;
        private Label label2;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>新增：上级分组的编号与名称</summary>
        public DlgAddGroup(string parentGroupId, string parentGroupName)
        {
            InitializeComponent();
            parentId = parentGroupId;
            // Only the parent's name is shown; its id is kept for AddGroup.
            lblParent.Text = parentGroupName;
        }

        /// <summary>改名：当前选定的分组（curGroupId），要改名的分组的编号与名称</summary>
        public DlgAddGroup(string curGroupId, string groupId, string groupName)
        {
            InitializeComponent();
            this.groupId = groupId;
            Text = "分组改名";
            // Hides the parent caption and name, which do not apply to renaming.
            label1.Visible = lblParent.Visible = false;
            txtName.Text = groupName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            // For example, "A.B" or "Team!" is rejected; the same check applies in both modes.
            if (name == "" || name.IndexOfAny(new char[] { '@', '.', ',', '!' }) >= 0)
            {
                MessageBox.Show("分组名称不能为空，也不能包含 @ . , ! 等字符。", "提示");
                return;
            }
            try
            {
                // Renaming closes with OK without the existence check that is used when adding.
                if (groupId != null)
                {
                    StudentLogic.UpdateGroup(groupId, groupId, name);
                    DialogResult = DialogResult.OK;
                }
                else if (StudentLogic.GroupIsExist("", name))
                {
                    MessageBox.Show("分组 " + name + " 已经存在。", "提示");
                }
                else if (StudentLogic.AddGroup(Func.ShortGuid(), name, parentId) > 0)
                {
                    // Reached when AddGroup, given a new id from Func.ShortGuid, the name and
                    // parentId, returns a positive result.
                    txtName.Clear();
                    // ItemAdded is null when no handler is attached.
                    if (ItemAdded != null) ItemAdded();
                }
                else
                {
                    MessageBox.Show("保存失败。", "提示");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "保存失败");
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
            this.lblParent = new Label();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "上级分组：";
            // 
            // lblParent
            // 
            this.lblParent.AutoSize = true;
            this.lblParent.Location = new System.Drawing.Point(106, 28);
            this.lblParent.Name = "lblParent";
            this.lblParent.Size = new System.Drawing.Size(0, 12);
            this.lblParent.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "分组名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(106, 57);
            this.txtName.MaxLength = 60;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(184, 21);
            this.txtName.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(223, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgAddGroup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(331, 147);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblParent);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "新增分组";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
