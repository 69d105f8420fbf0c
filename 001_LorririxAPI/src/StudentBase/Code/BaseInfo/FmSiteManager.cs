/*
 * Lets the user browse, filter, edit, import, delete and save exam-site rows in a grid, next to a
 * tree of site groups. LoadSchoolData fetches a DataSet through SchoolLogic, wraps its site table
 * in the shared view dvSchl that the grid binds to, and can rebuild the group tree and the group
 * combo column from tblGroup. Tree selection and search-box typing both go through getRowFilter,
 * which rewrites dvSchl.RowFilter. Grid edits pile up as row changes in the underlying table until
 * SaveSchoolInfoToServer sends each changed row through the shared school entity and accepts them,
 * or tBtnRedo_Click rejects them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;
using Lorririx.API.Controls;

namespace Lorririx.NetExam.UI
{
    public partial class FmSiteManager : Form
    {
        /// <summary>
        /// Handlers read grid row index i as dvSchl[i], so this view must stay the grid's data
        /// source with the same filter and sort the grid shows.
        /// </summary>
        DataView dvSchl = null;
        /// <summary>
        /// Group rows with GroupId, GroupName and ParentId columns; they are the combo column's
        /// lookup list and the input for the recursive tree build.
        /// </summary>
        DataTable tblGroup = null;

        public FmSiteManager()
        {
            InitializeComponent();

            // Created before the first load because dgvSchool_SelectionChanged writes into it
            // whenever a row is selected.
            school = new SchoolEntity();
            LoadSchoolData(true);
        }

        /// <summary>
        /// One entity is reused for every save and every selection change, so its fields carry over
        /// between calls unless overwritten.
        /// </summary>
        private SchoolEntity school = null;
        /// <summary>
        /// Current filter expression for dvSchl; an empty string shows all rows.
        /// </summary>
        string rowFilter = "";

        /// <summary>
        /// Rebinds the grid from a fresh fetch; loadGroups false keeps the current tree and combo
        /// source. Any exception is swallowed, which leaves the grid unbound because its DataSource
        /// was cleared first.
        /// </summary>
        private void LoadSchoolData(bool loadGroups)
        {
            try
            {
                dgvSchool.DataSource = null;
                DataSet ds = SchoolLogic.getSchoolInfo();
                // A new view starts with an empty RowFilter, so a tree or search filter set
                // earlier no longer applies after a reload.
                dvSchl = new DataView(ds.Tables["Schl_Baseinfo"], "", "SchoolId", DataViewRowState.CurrentRows);
                dgvSchool.AutoGenerateColumns = false;
                dgvSchool.DataSource = dvSchl;
                // Marks every loaded row Unchanged, so GetChanges in SaveSchoolInfoToServer
                // returns only edits made after this load.
                ds.AcceptChanges();

                if (loadGroups)
                    BindGroup(ds.Tables["Schl_Group"]);

                // The view is unfiltered here, so this counts all loaded sites.
                tBtnPrint.Enabled = tBtnDel.Enabled = tBtnOutport.Enabled = (dvSchl.Count > 0);
            }
            catch { }
        }

        /// <summary>
        /// Filled by getRecurNodeId with a group's id and all descendant ids; cleared before each
        /// fill.
        /// </summary>
        List<string> lstGroup = new List<string>();
        /// <summary>
        /// Id of the group selected in the tree, or "root"; mniAddGroup_Click uses it as the parent
        /// of a new group.
        /// </summary>
        string GroupId = "root";

        /// <summary>
        /// Replaces all tree nodes, including the placeholder node set in the designer, with a root
        /// tagged "root". tblGroup must be assigned first, because BindChildNode reads the field.
        /// </summary>
        private void BindGroup(DataTable tbl)
        {
            tblGroup = tbl;

            colGroupName.DisplayMember = "GroupName";
            colGroupName.ValueMember = "GroupId";
            colGroupName.DataSource = tblGroup;

            tvGroup.Nodes.Clear();

            TreeNode rootNode = new TreeNode();
            rootNode.Tag = "root";
            rootNode.Text = "分组列表";
            rootNode.ImageIndex = 0;
            BindChildNode(rootNode);
            tvGroup.Nodes.Add(rootNode);
            tvGroup.ExpandAll();
        }

        /// <summary>
        /// Depth-first build: each group whose ParentId equals this node's tag becomes a child,
        /// then gets its own children. Example: rows A (ParentId root) and B (ParentId A) give root
        /// &gt; A &gt; B. A blank name shows as "(空)".
        /// </summary>
        private void BindChildNode(TreeNode node)
        {
            foreach (DataRow dr in tblGroup.Select(string.Format("ParentId='{0}'", node.Tag.ToString())))
            {
                TreeNode itemNode = new TreeNode();
                itemNode.Tag = dr["GroupId"].ToString();
                itemNode.Text = dr["GroupName"].ToString().Trim() == string.Empty ? "(空)" : dr["GroupName"].ToString().Trim();
                itemNode.ImageIndex = 1;
                itemNode.SelectedImageIndex = 1;
                node.Nodes.Add(itemNode);
                BindChildNode(itemNode);
            }
        }

        private void tBtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Import runs only when SysEnv.IsReg is set; otherwise only a warning is shown.
                if (SysEnv.IsReg)
                {
                    DlgImporter dlg = new DlgImporter(this.dgvSchool, "Schl_BaseInfo", "SchoolId");
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Reloads only the sites, because the import does not change groups.
                        LoadSchoolData(false);
                    }
                }
                else
                {
                    MessageCenter.Waring("抱歉，此功能需要注册后才能使用!。");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void tBtnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("您确定要删除选定的 考点 吗？", "信息提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataGridViewRow dr in dgvSchool.SelectedRows)
                    {
                        // Builds a quoted, comma-separated id list with embedded quotes doubled.
                        // Example: S01 and S02 selected give 'S01','S02' once the trailing comma
                        // is trimmed.
                        sb.Append("'" + dvSchl[dr.Index].Row["SchoolId"].ToString().Trim().Replace("'", "''") + "',");
                    }
                    if (SchoolLogic.DeleteSchool(sb.ToString().TrimEnd(',')))
                        LoadSchoolData(false);
                    // dvSchl may have just been replaced by LoadSchoolData, so this counts the
                    // new, unfiltered view.
                    tBtnSave.Enabled = tBtnOutport.Enabled = tBtnPrint.Enabled = tBtnDel.Enabled = dvSchl.Count > 0;
                }

            }
            catch { ucMsg1.ShowMsg("删除失败！", 2); }
        }

        private void tBtnImportPhoto_Click(object sender, EventArgs e)
        {
            DlgPhotoImport d = new DlgPhotoImport();
            d.ShowDialog();
        }

        private void tBtnSearch_Click(object sender, EventArgs e)
        {
            getRowFilter();
        }

        private void tBtnOutport_Click(object sender, EventArgs e)
        {
            DlgOutport dlg = new DlgOutport(dgvSchool, "考点信息");
            dlg.ShowDialog();
        }

        private void tBtnPrint_Click(object sender, EventArgs e)
        {
            DataGridViewPrinter.Print_DataGridView(dgvSchool);
        }

        private void dgvStudent_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgvSchool.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgvSchool.RowHeadersDefaultCellStyle.Font,
                rectangle, dgvSchool.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void cmbSearchKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            tBtnSearch_Click(sender, new EventArgs());
        }

        private void cmbSearchKey_TextChanged(object sender, EventArgs e)
        {
            getRowFilter();
        }

        private void tBtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is the count of saved rows; 0 means nothing saved or over capacity,
                // and shows no message; -1 means the save failed.
                int l = SaveSchoolInfoToServer();
                if (l > 0)
                {
                    ucMsg1.ShowMsg("保存成功,共保存 " + l.ToString() + " 条记录。", 1);
                }
                else if (l == -1)
                {
                    ucMsg1.ShowMsg("保存失败。", 2);
                }
            }
            catch { }
        }

        private int SaveSchoolInfoToServer()
        {
            // dvSchl.Count is the number of rows left after the current RowFilter.
            if (dvSchl.Count > SysEnv.Capacity)
            {
                MessageBox.Show(string.Format("抱歉,当前授权最多只能录入 {0} 个考点。", SysEnv.Capacity), "提示");
                return 0;
            }
            // Clearing the current cell ends any edit in progress, so its value reaches the row
            // before GetChanges reads the table.
            dgvSchool.CurrentCell = null;

            // GetChanges returns null when nothing changed, so the method returns 0; otherwise it
            // returns a copy holding only the changed rows.
            DataTable dataTable = dvSchl.Table.GetChanges();
            int i = 0;
            if (dataTable != null)
            {
                try
                {
                    foreach (DataRow drow in dataTable.Rows)
                    {
                        // Rows with a blank SchoolId are neither sent nor counted, but
                        // AcceptChanges below still marks them unchanged.
                        if (drow["SchoolId"].ToString().Trim() != null && drow["SchoolId"].ToString().Trim() != "")
                        {
                            school.SchoolId = drow["SchoolId"].ToString().Trim();
                            school.SchoolName = drow["SchoolName"].ToString().Trim();
                            school.Executer = drow["Executer"].ToString();
                            school.Address = drow["Address"].ToString();
                            school.Phone = drow["Telephone"].ToString();
                            school.GroupId = drow["GroupId"].ToString();
                            school.PassWord = drow["Pwd"].ToString();
                            // An empty AuditFlag is sent as "0", the checkbox column's FalseValue.
                            school.AuditFlag = drow["AuditFlag"].ToString() == string.Empty ? "0" : drow["AuditFlag"].ToString();
                            school.ZoneCode = SysEnv.ProdID;
                            // drow belongs to the copy from GetChanges, so this write does not
                            // reach dvSchl's table.
                            drow["ZoneCode"] = SysEnv.ProdID;
                            // Added rows send an empty ID and Modified rows send their own ID; any
                            // other row state keeps whatever ID school already held.
                            if (drow.RowState == DataRowState.Added)
                            {
                                school.ID = "";
                            }
                            else if (drow.RowState == DataRowState.Modified)
                            {
                                school.ID = drow["ID"].ToString().Trim();
                            }
                            SchoolLogic.updateSchoolInfo(school);
                            i++;
                        }
                    }
                    // Reached only after every row has been sent. An exception mid-loop returns -1
                    // without accepting, so rows already sent stay marked changed and are sent
                    // again on the next save.
                    dvSchl.Table.AcceptChanges();
                }
                catch { return -1; }
            }
            return i;
        }

        private void dgvSchool_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void tBtnRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Restores every row to its values at the last load or save and drops rows added
                // since; re-assigning DataSource refreshes the grid.
                dvSchl.Table.RejectChanges();
                dgvSchool.DataSource = dvSchl;
            }
            catch { }
        }

        private void tBtnEdit_Click(object sender, EventArgs e)
        {
            DlgBatchUpdate frm = new DlgBatchUpdate(dgvSchool, dvSchl);
            frm.ShowDialog();
        }

        private void dgvSchool_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Checks only column 0, which holds SchoolId.
                if (e.ColumnIndex == 0 && e.RowIndex > -1)
                {
                    string s = dgvSchool.Rows[e.RowIndex].Cells[0].Value.ToString();
                    // Searches the whole table rather than the filtered view, so a duplicate
                    // hidden by the filter still counts; the edited row matches itself, hence more
                    // than one match. The duplicate value is kept and only flagged.
                    if (dvSchl != null && dvSchl.Table.Select("SchoolId='" + s.Replace("'", "''") + "'").Length > 1)
                    {
                        ucMsg1.ShowMsg("考点编号重复!", 2);
                        dgvSchool.Rows[e.RowIndex].Cells[0].Selected = true;
                    }
                }
            }
            catch { }
        }
        private void tvGroup_AfterSelect(object sender, TreeViewEventArgs e)
        {
            getRowFilter();
        }

        /// <summary>
        /// Builds the filter from the tree and the search box. Example: selecting group A with
        /// child B fills lstGroup with B then A for the "GroupId in" clause, and typing 01 appends
        /// " and (SchoolId like '%01%' or SchoolName like '%01%')". The top node (level 0) or no
        /// selection means no group clause.
        /// </summary>
        private void getRowFilter()
        {
            try
            {
                if (tvGroup.SelectedNode != null && tvGroup.SelectedNode.Level != 0)
                {
                    GroupId = tvGroup.SelectedNode.Tag.ToString();
                    lstGroup.Clear();
                    getRecurNodeId(tvGroup.SelectedNode);
                    rowFilter = string.Format("GroupId in ({0})", Func.AddFormat(lstGroup.ToArray()));
                }
                else
                {
                    GroupId = "root";
                    rowFilter = "";
                }
                if (cmbSearchKey.Text != "")
                {
                    string key = cmbSearchKey.Text.Replace("'", "''");
                    if (rowFilter != "")
                        rowFilter += " and ";
                    rowFilter += "(SchoolId like '%" + key +
                                 "%' or SchoolName like '%" + key + "%')";
                }
                dgvSchool.CurrentCell = null;
                if (dvSchl != null)
                    dvSchl.RowFilter = rowFilter;
            }
            catch { }
        }

        /// <summary>
        /// Adds children before their parent, so the list holds the node and its whole subtree.
        /// </summary>
        private void getRecurNodeId(TreeNode node)
        {
            foreach (TreeNode subNode in node.Nodes)
            {
                getRecurNodeId(subNode);
            }
            lstGroup.Add(node.Tag.ToString());
        }

        private void dgvSchool_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvSchool.SelectedRows.Count > 0)
            {
                // The grid's row index is mapped through dvSchl to reach the data row; GroupId and
                // Pwd are not copied here.
                int i = dgvSchool.CurrentRow.Index;
                school.ID = dvSchl[i].Row["Id"].ToString();
                school.SchoolId = dvSchl[i].Row["SchoolId"].ToString();
                school.SchoolName = dvSchl[i].Row["SchoolName"].ToString();
                school.Address = dvSchl[i].Row["Address"].ToString();
                school.Phone = dvSchl[i].Row["Telephone"].ToString();
                school.Executer = dvSchl[i].Row["Executer"].ToString();
                school.AuditFlag = dvSchl[i].Row["AuditFlag"].ToString();
            }
            else
            {
                // Only ID is cleared; the other fields keep the last selected row's values.
                school.ID = "";
            }
        }

        private void dgvSchool_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Fires for rows added by data binding too, so any load that adds rows enables Save
            // and Delete.
            tBtnSave.Enabled = tBtnDel.Enabled = true;
        }

        private void dgvSchool_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgvSchool.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgvSchool.RowHeadersDefaultCellStyle.Font,
                rectangle, dgvSchool.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void dgvSchool_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow dr in dgvSchool.Rows)
            {
                // Rows whose AuditFlag is not "1" are drawn in red; the bounds check keeps the
                // index within dvSchl.
                if (dr.Index > -1 && dr.Index < dvSchl.Count && dvSchl[dr.Index]["AuditFlag"].ToString().Trim() != "1")
                {
                    dr.DefaultCellStyle.ForeColor = Color.Red;
                }
            }
        }

        private void mniAddGroup_Click(object sender, EventArgs e)
        {
            // The new group gets a fresh short id and is placed under the selected group, or under
            // the root when GroupId is "root".
            SchoolLogic.AddGroup(Func.ShortGuid(), "新分组（未命名）", GroupId);
            BindGroup(SchoolLogic.getGroupList());
        }

        private void mniDelGroup_Click(object sender, EventArgs e)
        {
            if (tvGroup.SelectedNode == null) return;
            if (MessageBox.Show("您确定要删除该分组吗？", "请确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SchoolLogic.DelGroup(tvGroup.SelectedNode.Tag.ToString().Trim());
                BindGroup(SchoolLogic.getGroupList());
            }
        }

        private void mniRenameGroup_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvGroup.SelectedNode != null)
                    tvGroup.SelectedNode.BeginEdit();
            }
            catch { }
        }

        private void tvGroup_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // e.Label is null when the user leaves or cancels the edit. An empty label, or one
                // containing @ . , or !, cancels the edit so the node keeps its old text.
                if (e.Label != null && e.Label != string.Empty && (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) < 0))
                {
                    SchoolLogic.UpdateGroup(e.Node.Tag.ToString(), e.Label);
                    // Rebuilding also refreshes the grid's combo column, so the new name shows in
                    // the grid.
                    BindGroup(SchoolLogic.getGroupList());
                }
                else
                {
                    e.CancelEdit = true;
                    return;
                }
            }
            catch { }
        }

        private void bbtnBatchEdit_Click(object sender, EventArgs e)
        {
            DlgSetGroup frm = new DlgSetGroup(dgvSchool, dvSchl);
            frm.ShowDialog();
        }

        private void dgvSchool_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.Validate();
        }

        private void btnAddSite_Click(object sender, EventArgs e)
        {
            DlgAddSite d = new DlgAddSite();
            if (d.ShowDialog() == DialogResult.OK)
            {
                LoadSchoolData(false);
            }
        }
    }
}
