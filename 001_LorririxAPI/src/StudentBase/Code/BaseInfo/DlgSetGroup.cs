/*
 * Assigns one group to the rows selected in a caller's grid, editing only the caller's in-memory
 * DataView. The constructor takes the grid and the view, the group list is bound when the form
 * loads, and OK writes the chosen GroupId into each selected row, leaving saving to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    public class DlgSetGroup : Form
    {
        private DataGridView dgvSchool;
        private DataView dvSchool;
        private string SelectedField;
        private string selecedValue;

        private Button btnOK;
        private ComboBox cmbValue;
        private Button btnCancel;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        public DlgSetGroup(DataGridView dgv, DataView dv)
        {
            InitializeComponent();
            dgvSchool = dgv;
            dvSchool = dv;
        }

        private void BindGroup()
        {
            DataTable dt = SchoolLogic.getGroupList();
            // A blank first entry lets OK write an empty GroupId, which clears the group of the
            // selected rows.
            DataRow dr = dt.NewRow();
            dr["GroupId"] = "";
            dr["GroupName"] = "";
            dt.Rows.InsertAt(dr, 0);
            cmbValue.DataSource = dt;
            cmbValue.DisplayMember = "GroupName";
            cmbValue.ValueMember = "GroupId";
        }

        private void DlgSetGroup_Load(object sender, EventArgs e)
        {
            BindGroup();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                selecedValue = cmbValue.SelectedIndex > -1 ? cmbValue.SelectedValue.ToString() : "";
                foreach (DataGridViewRow dgvr in dgvSchool.SelectedRows)
                {
                    // The grid row index is used as the DataView position, so the grid must list
                    // dvSchool in the same order; indices outside the view are skipped.
                    if (dgvr.Index > -1 && dgvr.Index < dvSchool.Count)
                        dvSchool[dgvr.Index].Row["GroupId"] = selecedValue;
                }
                MessageBox.Show("数据仅在内存更改，请注意【保存】！", "提示");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "操作失败");
            }
            // Reached after both success and a caught failure, so the form is re-enabled either
            // way; the dialog stays open for further edits.
            this.Enabled = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.btnOK = new Button();
            this.cmbValue = new ComboBox();
            this.btnCancel = new Button();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(116, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // cmbValue
            // 
            this.cmbValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbValue.FormattingEnabled = true;
            this.cmbValue.Location = new System.Drawing.Point(94, 46);
            this.cmbValue.Name = "cmbValue";
            this.cmbValue.Size = new System.Drawing.Size(196, 20);
            this.cmbValue.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(196, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "分组：";
            // 
            // DlgSetGroup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(351, 189);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbValue);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSetGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置分组";
            this.Load += new EventHandler(this.DlgSetGroup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
