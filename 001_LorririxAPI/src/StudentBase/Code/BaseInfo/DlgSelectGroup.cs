/*
 * Shows a user's group memberships as a checkable tree and saves the checked set. The userId
 * constructor loads the group hierarchy (Stdnt_Group) and the user's memberships (SYS_USER_GROUP),
 * and BindGroup then builds the tree recursively under a synthetic root. Check changes spread down
 * to children and up to parents through AfterCheck, with the check field coordinating the two
 * directions. On OK the tree is walked again, and the checked ids and names go to
 * UserDal.UpdateUserGroup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 设置账户所属的组合
    /// </summary>
    public class DlgSelectGroup : Form
    {
        /// <summary>
        /// Filled by getRecurNodeId with checked GroupIds; it and sb are cleared at the start of
        /// every OK click, so repeated clicks don't accumulate.
        /// </summary>
        private List<string> lstGroup = new List<string>();
        private StringBuilder sb = new StringBuilder();
        /// <summary>
        /// setChild sets this once its loop ends, so the AfterCheck that setParent raises on a
        /// parent skips pushing that parent's state back down onto its other children; each handler
        /// resets it to false at the end.
        /// </summary>
        private bool check = false;
        private string UserId;
        DataSet ds;

        private TreeView tvGroup;
        private Button btnOK;
        private System.ComponentModel.IContainer components = null;

        public DlgSelectGroup()
        {
            InitializeComponent();
        }

        public DlgSelectGroup(string userId)
        {
            try
            {
                InitializeComponent();
                this.UserId = userId;
                ds = UserDal.getUserGroup(userId);
                BindGroup();
            }
            catch { btnOK.Enabled = false; }   //分组未能读出时不可确定，以免清空该用户的分组
        }

        private void BindGroup()
        {
            tvGroup.Nodes.Clear();
            TreeNode node1 = new TreeNode();
            // Top-level groups are exactly those whose ParentId is the literal 'root', matching
            // this tag.
            node1.Tag = "root";
            node1.Text = "全部分组";
            node1.ImageIndex = 0;
            BindChildNode(node1);
            tvGroup.Nodes.Add(node1);
            tvGroup.ExpandAll();
        }

        private void BindChildNode(TreeNode node)
        {
            foreach (DataRow dr in ds.Tables["Stdnt_Group"].Select(string.Format("ParentId='{0}'", node.Tag.ToString())))
            {
                TreeNode node1 = new TreeNode();
                node1.Tag = dr["GroupId"].ToString();
                node1.Text = dr["GroupName"].ToString().Trim();
                node1.ImageIndex = 1;
                node1.SelectedImageIndex = 1;
                // A group is pre-checked when the user already belongs to it.
                if (ds.Tables["SYS_USER_GROUP"].Select("groupId='" + dr["GroupId"].ToString() + "'").Length > 0)
                    node1.Checked = true;
                node.Nodes.Add(node1);
                BindChildNode(node1);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                lstGroup.Clear();
                sb.Clear();
                getRecurNodeId(tvGroup.Nodes[0]);
                if (UserDal.UpdateUserGroup(UserId, lstGroup, sb.ToString().TrimEnd(',')))
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "保存失败"); }

        }

        private void getRecurNodeId(TreeNode node)
        {
            // The root is skipped so only real groups are saved; names accumulate as 'A,B,' and
            // the caller trims the last comma.
            if (node.Tag.ToString() != "root" && node.Checked)
            {
                lstGroup.Add(node.Tag.ToString());
                sb.Append(node.Text + ',');
            }
            foreach (TreeNode node1 in node.Nodes)
            {
                getRecurNodeId(node1);
            }
        }

        private void tvGroup_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!check) setChild(e.Node);    //由用户单击触发，onCheck，递归设置孩子结点
            setParent(e.Node);    //设置父结点
            check = false;
        }

        /// <summary>
        /// 递归设置孩子结点
        /// </summary>
        private void setChild(TreeNode node)
        {
            // Only direct children are set here; each assignment raises AfterCheck for that child,
            // which carries the change further down.
            foreach (TreeNode item in node.Nodes)
            {
                item.Checked = node.Checked;
            }
            check = true;
        }

        /// <summary>
        /// 递归设置父结点
        /// </summary>
        private void setParent(TreeNode node)
        {
            if (node.Parent != null)
            {
                // A checked node checks its parent only when all its siblings are checked; an
                // unchecked node always unchecks its parent, so unchecking one leaf also clears
                // its checked ancestors.
                if (node.Checked)
                {
                    foreach (TreeNode item in node.Parent.Nodes)
                    {
                        if (!item.Checked) return;
                    }
                }
                node.Parent.Checked = node.Checked;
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
            TreeNode treeNode1 = new TreeNode("分组");
            this.tvGroup = new TreeView();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // tvGroup
            // 
            this.tvGroup.CheckBoxes = true;
            this.tvGroup.Dock = DockStyle.Top;
            this.tvGroup.ItemHeight = 20;
            this.tvGroup.Location = new System.Drawing.Point(0, 0);
            this.tvGroup.Name = "tvGroup";
            treeNode1.Name = "节点0";
            treeNode1.Tag = "All";
            treeNode1.Text = "分组";
            this.tvGroup.Nodes.AddRange(new TreeNode[] { treeNode1 });
            this.tvGroup.Size = new System.Drawing.Size(196, 326);
            this.tvGroup.TabIndex = 142;
            this.tvGroup.AfterCheck += new TreeViewEventHandler(this.tvGroup_AfterCheck);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 330);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(48, 23);
            this.btnOK.TabIndex = 143;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // DlgSelectGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(196, 355);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tvGroup);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSelectGroup";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "选择分组";
            this.ResumeLayout(false);
        }
    }
}
