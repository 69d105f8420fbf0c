/*
 * Maintains the examinee register. InitializeData loads a DataSet from StudentLogic, binds its
 * "Stdnt_BaseInfo" table to the grid through the single DataView dv, builds the group tree from
 * "Stdnt_Group", and sets three menu flags from the third table. Selecting a grid row rebuilds the
 * shared student entity, the photo box and the property grid. Property-grid edits are copied back
 * into the selected row, and Save turns the table's pending changes into SQL that is committed in
 * one call. The group tree and the search box both rebuild the shared strRowFilter, which joins
 * the selected subtree's ids with a like match on StudentId or Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorririx.NetExam.BLL;
using Lorririx.API.Common;
using Lorririx.API.Video;
using System.IO;
using System.Drawing;
using System.Data;
using Lorririx.API;
using System.Threading;

namespace Lorririx.NetExam.UI
{
    public partial class FmStudentRegistry : Form
    {
        /// <summary>
        /// Tag of the root tree node, which is built in code rather than read from the group table;
        /// when GroupId equals this value, no group filter is applied.
        /// </summary>
        private const string RootId = "root";
        private const string RootText = "全部分组";

        public FmStudentRegistry()
        {
            // InitializeComponent must run first because InitializeData binds the grid, tree and
            // menu items that it creates.
            InitializeComponent();
            InitializeData();
        }

        /// <summary>
        /// Also runs after the import, photo-import and single-add dialogs return OK, to reload
        /// everything. Each run replaces ds and dv, and the new view starts with no RowFilter even
        /// if a group or search key was active.
        /// </summary>
        private void InitializeData()
        {

            try
            {
                //加载数据集
                ds = StudentLogic.getInitialData();

                //绑定数据
                dv = new DataView(ds.Tables["Stdnt_BaseInfo"], "", "", DataViewRowState.CurrentRows);

                // Only the designer columns, matched through their DataPropertyName, are shown;
                // Photo is kept in the row but not displayed.
                dgvStudent.AutoGenerateColumns = false;
                dgvStudent.DataSource = dv;

                // These commands only make sense on existing rows, so they are enabled only when
                // the view holds at least one row.
                tBtnSave.Enabled = bbtnBatchEdit.Enabled = bbtnImportPhoto.Enabled = tBtnOutport.Enabled=tBtnPrint.Enabled= tBtnDel.Enabled = dv.Count > 0;
               
              
                //去除 "用户是否修改了记录?"
                ds.Tables["Stdnt_BaseInfo"].AcceptChanges();
                
                //绑定分组
                BindGroup(ds.Tables["Stdnt_Group"]);
               
              
                //绑定设置
                BindOption();
            }
            catch (Exception)
            {
                // Any failure while loading, including a missing table name, ends here; later
                // steps such as BindGroup and BindOption are skipped.
                ucMsg1.Show("数据加载发生异常!", 1);
            }
        }

        ///<summary>
        ///绑定分组
        ///</summary>
        private void BindGroup(DataTable tbl)
        {
            // Stores tbl in tblGroup so that the recursive BindChildNode can query it. It then
            // feeds the same table to the grid's group combo column and rebuilds the tree.
            // Exceptions are swallowed, so a failure can leave the tree half built.
            try
            {
                tblGroup = tbl;

                //考生列表分组
                ColGroup.DisplayMember = "GroupName";
                ColGroup.ValueMember = "GroupId";
                // With ValueMember set to GroupId and DisplayMember set to GroupName, each cell
                // keeps the row's GroupId but shows the group's name.
                ColGroup.DataSource = tbl;

                //左侧分组列表
                tvGroup.Nodes.Clear();
                // Top-level groups are the rows whose ParentId is "root", because BindChildNode
                // matches children on the parent's Tag.
                TreeNode root = new TreeNode();

                root.Tag = RootId;
                root.Text = RootText;
                root.ImageIndex = 0;

                BindChildNode(root);
                tvGroup.Nodes.Add(root);
                // The whole hierarchy is expanded, so every group is visible right after each
                // rebind.
                tvGroup.ExpandAll();

              
            }
            catch
            {
            }
        }

        ///<summary>
        ///绑定分组
        ///</summary>
        private void BindChildNode(TreeNode node)
        {
            // Depth-first: for each row whose ParentId equals this node's Tag, it adds a child
            // node and recurses into that child. ParentId links must form a tree, because a row
            // that is its own ancestor would make the recursion never end.
            foreach (DataRow dr in tblGroup.Select("ParentId='" + node.Tag.ToString()+"'"))
            {
                TreeNode cNode = new TreeNode();

                cNode.Tag = dr["GroupId"].ToString();
                // A blank or whitespace-only name is shown as "(空)" instead of an empty label.
                cNode.Text = dr["GroupName"].ToString().Trim()==string.Empty?"(空)":dr["GroupName"].ToString().Trim();
                // Child groups use image 1; the root keeps the tree's default image 0.
                cNode.ImageIndex = 1;
                cNode.SelectedImageIndex = 1;

                node.Nodes.Add(cNode);
                BindChildNode(cNode);
            }
        }

        /// <summary>
        /// Reads the parameter table by position (index 2) and matches three ParaName values. A
        /// flag is checked only when its trimmed ParaValue is exactly "1", and other names are
        /// ignored. If a name appears twice, the later row wins. Setting Checked here does not
        /// raise Click, so nothing is written back.
        /// </summary>
        private void BindOption()
        {
            foreach (DataRow row in ds.Tables[2].Rows)
            {
                if (row["ParaName"].ToString().Trim() == "RegistOpenFlag")
                {
                    miRegChennel.Checked = row["ParaValue"].ToString().Trim()=="1";
                }
                else if (row["ParaName"].ToString().Trim() == "UpdatePwdFlag")
                {
                    miAllowEditPwd.Checked = row["ParaValue"].ToString().Trim()=="1";
                }
                else if (row["ParaName"].ToString().Trim() == "ClosePwdFlag")
                {
                    miClosePwdBox.Checked = row["ParaValue"].ToString().Trim() == "1";
                }

            }
        }

        /// <summary>
        /// Importing is allowed only when SysEnv.IsReg is true. The dialog gets the grid and the
        /// selected GroupId, and the data is reloaded only when it returns OK.
        /// </summary>
        private void tBtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                //非注册状态，注册通道不允许使用
                if (SysEnv.IsReg)
                {
                    DlgImport dlg = new DlgImport(dgvStudent, GroupId);

                    if (dlg.ShowDialog()==DialogResult.OK)
                    {
                        InitializeData();
                    }
                }
                else
                {
                    MessageCenter.Waring("抱歉，此功能需要注册后才能使用!。");
                    return;
                }
            }
            catch(Exception ee)
            {
                // Shows the full exception text, including the stack trace.
                MessageBox.Show(ee.ToString());
            }
        }


        /// <summary>
        /// Builds a comma-separated list of quoted ids, doubling any single quote. For example, ids
        /// A01 and O'B become 'A01','O''B'. Rows are removed locally only after DelStudentInfo
        /// reports success. With no whole-row selection, the grid's current row is deleted instead.
        /// </summary>
        private void tBtnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("您确定要删除选定的考生信息吗？", "信息提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    StringBuilder sb = new StringBuilder();

                    if (dgvStudent.SelectedRows.Count > 0)
                    {
                        foreach (DataGridViewRow row in dgvStudent.SelectedRows)
                        {
                            // The index check skips the grid's empty new-row line, which has no
                            // matching DataView row.
                            if (row.Index<dv.Count) sb.Append("'" + dv[row.Index].Row["StudentId"].ToString().Replace("'", "''") + "',");
                        }

                        //删除数据库记录
                        if (StudentLogic.DelStudentInfo(sb.ToString().TrimEnd(',')))
                        {
                            foreach (DataGridViewRow row in dgvStudent.SelectedRows)
                            {
                                if (row.Index<dv.Count) dv[row.Index].Row.Delete();
                            }                            
                        }
                    }
                    else
                    {
                        sb.Append("'" + dv[dgvStudent.CurrentRow.Index].Row["StudentId"].ToString().Replace("'", "''")+"'");

                        //删除数据库记录
                        if (StudentLogic.DelStudentInfo(sb.ToString()))
                        {
                            dv[dgvStudent.CurrentRow.Index].Row.Delete();
                        }
                    }

                    // Select with DataViewRowState.Deleted returns only rows that were just
                    // deleted, and accepting each one removes it from the table, so Save never
                    // issues a statement for it.
                    foreach (DataRow dr in dv.Table.Select("", "", DataViewRowState.Deleted)) dr.AcceptChanges();   //只确认删除，未保存的修改仍待保存

                    // The row count has changed, so the row-dependent buttons are re-evaluated.
                    tBtnSave.Enabled = bbtnBatchEdit.Enabled = bbtnImportPhoto.Enabled = tBtnOutport.Enabled=tBtnPrint.Enabled=tBtnDel.Enabled = dv.Count > 0;

                }
            }
            catch
            {
                // Any failure, including a null CurrentRow when the grid is empty, ends here.
                ucMsg1.Show("抱歉，操作失败了，请重新试一下吧。", 1);
            }
        }

        private void tBtnImportPhoto_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives the whole table, not the filtered view; the data is reloaded
                // only on OK.
                DlgPhotoImport dlg = new DlgPhotoImport(ds.Tables["Stdnt_BaseInfo"]); ;

                if (dlg.ShowDialog() == DialogResult.OK)
                    InitializeData();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
            }
           
        }

        private void tBtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Replaces the filter with a search on StudentId or Name only, and drops any group
                // condition. For the key Li, the filter becomes StudentId like '%Li%' or Name like
                // '%Li%'.
                dv.RowFilter = "StudentId like '%" + cmbSearchKey.Text.Trim().Replace("'", "''") + "%' or Name like '%" + cmbSearchKey.Text.Trim().Replace("'", "''") + "%'";
            }
            catch
            {
            }
        }

        private void tBtnOutport_Click(object sender, EventArgs e)
        {
            // The export dialog reads from the grid itself, so only the rows and columns shown are
            // involved.
            DlgOutport dlg = new DlgOutport(dgvStudent, "考生报名册");
            dlg.ShowDialog();
        }

        private void tBtnPrint_Click(object sender, EventArgs e)
        {
            // Prints the grid as it is currently shown.
            DataGridViewPrinter.Print_DataGridView(dgvStudent);
        }

        private void dgvStudent_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                // The number is drawn inside the row header, four pixels narrower than the header,
                // and right-aligned so it does not touch the edge.
                Rectangle headerBounds = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgvStudent.RowHeadersWidth - 4, e.RowBounds.Height);
                // RowIndex is zero-based, so the first row shows 1. Numbers follow display order,
                // not StudentId.
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgvStudent.RowHeadersDefaultCellStyle.Font, headerBounds, dgvStudent.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 从文件导入图片
        /// </summary>
        private void btnImportPic_Click(object sender, EventArgs e)
        {
            lock (locker)
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Title = "选择图片";
                dlg.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.png";
                // Although several files can be picked, FileName returns only the first one, and
                // only that file is used.
                dlg.Multiselect = true;
                dlg.FileName = string.Empty;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    FileInfo fi = new FileInfo(dlg.FileName);

                    Image img = Image.FromFile(dlg.FileName);

                    // The threshold is on file size, not pixel size: a 150 KB picture is resized
                    // to 120 by 160, while a 90 KB one is stored as it is.
                    if (fi.Length > 102400)
                    {
                        img = Func.ResizeImage(img, 120, 160);
                    }

                    // The photo buttons are disabled while the new picture is stored and
                    // re-enabled at the end of this block.
                    btnImportPic.Enabled = false;
                    btnCam.Enabled = false;
                    btnDelPic.Enabled = false;

                    picPhoto.Image = img;
                    // The picture is stored using the StudentId of the student entity, so a grid
                    // row must already have been selected.
                    byte[] pic = Func.ImageToByte(img);

                    //更新数据库
                    StudentLogic.UpdatePhoto(pic, student.考号.Trim());

                    //更新dataset
                    DataRow ds_row = ((DataRowView)this.BindingContext[dv].Current).Row;
                    // BindingContext[dv].Current is the same row that dgvStudent_SelectionChanged
                    // used to build student.
                    ds_row["Photo"] = pic;
                    // Accepting the change stops Save from sending this photo again.
                    ds.Tables["Stdnt_BaseInfo"].AcceptChanges();

                    btnImportPic.Enabled = true;
                    btnCam.Enabled = true;
                    btnDelPic.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 照片捕获
        /// </summary>
        private void btnVideoCatch_Click(object sender, EventArgs e)
        {
            VideoCamera dlgVideo = new VideoCamera();
            // The camera dialog passes each captured picture as bytes to dlgVideo_SendMsg.
            dlgVideo.SendMsg += new VideoCamera.DelegateOfSendMsg(dlgVideo_SendMsg);
            dlgVideo.ShowDialog();
        }

        /// <summary>
        /// Stores a captured picture for the current examinee and then moves the selection to the
        /// next visible row, so a series of captures goes to consecutive examinees. On the last
        /// row, GetNextRow returns -1, the indexing throws, and the empty catch leaves the
        /// selection where it is.
        /// </summary>
        private void dlgVideo_SendMsg(byte[] bt)
        {
            try
            {
                //更新数据库
                StudentLogic.UpdatePhoto(bt, student.考号);

                // The stream is left open because GDI+ needs the source stream for as long as the
                // Image built from it is in use.
                MemoryStream stream = new MemoryStream(bt);
                picPhoto.Image = Image.FromStream(stream);


                //更新dataset
                DataRow ds_row = ((DataRowView)this.BindingContext[dv].Current).Row;
                // ToArray returns the same bytes as bt, which are stored in the row.
                ds_row["Photo"] = stream.ToArray();
                ds.Tables["Stdnt_BaseInfo"].AcceptChanges();

                // Lets the picture repaint, then pauses the UI for one second before moving on.
                Application.DoEvents();
                System.Threading.Thread.Sleep(1000);

                int iRow = dgvStudent.Rows.GetNextRow(dgvStudent.CurrentRow.Index, DataGridViewElementStates.Visible);
                dgvStudent.Rows[iRow - 1].Selected = false;
                dgvStudent.Rows[iRow].Selected = true;

                // Setting CurrentCell moves the binding position to the new row. The handler is
                // then called directly so that student, the photo and the property grid follow
                // before the next capture arrives.
                dgvStudent.CurrentCell = dgvStudent[2, iRow];
                dgvStudent_SelectionChanged(new object(), new EventArgs());
            }
            catch
            {
            }
        }

        private void dgvStudent_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The BindingContext position, not the SelectedRows collection, decides which row
                // is shown.
                DataRow drw = ((DataRowView)this.BindingContext[dv].Current).Row;


                student = StudentLogic.StudentEntityFactory(drw);

                // A DBNull photo converts to an empty string, which clears the picture. A byte
                // array converts to its type name, which is never empty.
                if (drw["Photo"].ToString().Length > 0)
                {
                    try
                    {
                        // Unreadable image bytes are caught here, which leaves the previous
                        // picture on screen.
                        byte[] buffer = (byte[])drw["Photo"];
                        MemoryStream stream = new MemoryStream(buffer);
                        picPhoto.Image = Image.FromStream(stream);

                        stream.Close();
                        stream.Dispose();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    picPhoto.Image = null;
                }

                // The grid edits this same student instance, and
                // propertyGrid1_PropertyValueChanged copies its values back into the row.
                propertyGrid1.SelectedObject = student;
            }
            catch
            {
            }
        }

        private void btnDelPic_Click(object sender, EventArgs e)
        {
            // Nothing happens until a row has been selected at least once.
            if (student != null)
            {
                if (MessageBox.Show("您确定要清除该考生的照片吗？", "请确认", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //更新数据库
                    StudentLogic.ClearPhoto(student.考号);

                    //更新界面
                    picPhoto.Image = null;

                    //更新dataset
                    DataRow ds_row = ((DataRowView)this.BindingContext[dv].Current).Row;
                    ds_row["Photo"] = null;
                    ds.Tables["Stdnt_BaseInfo"].AcceptChanges();
                }
            }
        }

        private void cmbSearchKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Reruns the search on every key press.
            tBtnSearch_Click(sender, new EventArgs());
        }

        private void cmbSearchKey_TextChanged(object sender, EventArgs e)
        {
           
            try
            {
                // The placeholder is removed before the emptiness check, so a box that shows only
                // the placeholder means no search.
                if (cmbSearchKey.Text.Replace("(考号或姓名)", "") != string.Empty)
                {
                    // Text is not trimmed here, and single quotes are doubled so that the key
                    // cannot end the literal early.
                    strRowFilter = "(StudentId like '%" + cmbSearchKey.Text.Replace("'", "''") + "%' or Name like '%" + cmbSearchKey.Text.Replace("'", "''") + "%')";
                }
                else
                {
                    strRowFilter = "";
                }
                // lstGroup holds the ids of the selected group and all its descendants. If group
                // G1 with child G2 is selected and the key is Wang, the filter becomes GroupId in
                // (ids of G2 and G1, formatted by Func.AddFormat) and (StudentId like '%Wang%' or
                // Name like '%Wang%').
                if (GroupId != RootId) strRowFilter = "GroupId in (" + Func.AddFormat(lstGroup.ToArray()) + ")" + (strRowFilter != "" ? " and " + strRowFilter : "");   //与所选分组一并过滤
                // dv stays null if InitializeData failed before creating it.
                if (dv != null) dv.RowFilter = strRowFilter;

            }
            catch
            {
            }
        }

        /// <summary>
        /// 保存记录
        /// </summary>
        private void tBtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int nRow = SaveStudent();
                // Zero means there was nothing to save or SaveStudent stopped and already showed
                // its own message, so no success text is shown.
                if (nRow > 0) ucMsg1.Show("保存成功,共保存 " + nRow.ToString() + " 条记录。");
            }
            catch (Exception)
            {
                // Reached when SaveStudent rethrows, for example when CommitSql reports no rows.
                ucMsg1.Show("抱歉，操作失败了，请重新试一下吧。", 1);
            }
        }

        /// <summary>
        /// 保存考生信息
        /// </summary>
        /// <returns>保存的记录数，未保存返回 0；提交失败时抛出异常</returns>
        private int SaveStudent()
        {
            // Clearing the current cell ends any edit in progress, so the typed value reaches the
            // DataRow before GetChanges runs.
            dgvStudent.CurrentCell = null;

            // Compares the number already stored with SysEnv.Capacity. Once the limit is reached,
            // every save is refused, including edits to existing rows: with Capacity 100 and 100
            // stored, nothing can be saved.
            if (StudentLogic.getStudentCount() >= SysEnv.Capacity)
            {
                MessageBox.Show(string.Format("抱歉,当前授权最多只能录入 {0} 个考生。",SysEnv.Capacity));
                return 0;
            }

            // Returns null when nothing changed. Deleted rows are normally absent, because the
            // delete handler accepts them right away.
            DataTable tblChange = ds.Tables["Stdnt_BaseInfo"].GetChanges();

            List<string> sqllist = new List<string>();

            int rowCount = 0;

            if (tblChange != null)
            {
                try
                {
                    //需要更新数据
                    foreach (DataRow row in tblChange.Rows)
                    {
                        // The first invalid row stops the whole save, and no statement is sent for
                        // any row.
                        if (row["StudentId"] == null || row["StudentId"].ToString().Trim() == "")
                        {
                            MessageBox.Show("考号不允许为空。");
                            // getCurrentRowIndex finds the grid row that shows this StudentId so
                            // the user is taken to the offending cell.
                            dgvStudent.CurrentCell = dgvStudent[0, getCurrentRowIndex(row["StudentId"].ToString())];
                            return 0;
                        }
                        else if (row["Name"] == null || row["Name"].ToString().Trim() == "")
                        {
                            MessageBox.Show("姓名不允许为空。");
                            dgvStudent.CurrentCell = dgvStudent[1, getCurrentRowIndex(row["StudentId"].ToString())];
                            return 0;
                        }

                        // Checks against the whole table, not only the changed rows: more than one
                        // match means the key is taken. Two rows holding A01 make Select return 2
                        // and stop the save.
                        if (ds.Tables["Stdnt_BaseInfo"].Select("StudentId = '" + row["StudentId"].ToString().Trim().Replace("'", "''") + "'").Length > 1)
                        {
                            MessageBox.Show(row["StudentId"].ToString().Trim() + " 考号重复。");
                            dgvStudent.CurrentCell = dgvStudent[0, getCurrentRowIndex(row["StudentId"].ToString())];
                            return 0;
                        }

                        // This local variable hides the form's student field; it is used only to
                        // build the SQL for this row.
                        StudentEntity student = StudentLogic.StudentEntityFactory(row);

                        if (row.RowState == DataRowState.Added)
                        {
                            // New rows become insert statements, and rows edited since the last
                            // AcceptChanges become update statements.
                            sqllist.Add(StudentLogic.getInsertSql(student));
                        }
                        else if (row.RowState == DataRowState.Modified)
                        {
                            //还原变更前的信息；更新时使用
                            student.OldId = row["StudentId", DataRowVersion.Original].ToString();

                            // OldId carries the StudentId as it was when loaded, so an edited
                            // StudentId can still be matched to the stored record.
                            sqllist.Add(StudentLogic.getUpdateSql(student));
                        }
                    }

                    // All statements go to CommitSql in one call. A result of zero or less is
                    // treated as failure.
                    rowCount = StudentLogic.CommitSql(sqllist.ToArray());
                    if (rowCount <= 0) throw new Exception("保存失败");
                    // Runs only after a successful commit, which marks every row as unchanged so
                    // the same changes are not sent twice.
                    ds.Tables["Stdnt_BaseInfo"].AcceptChanges();
                }
                catch
                {
                    throw;   //由保存按钮提示失败，未保存的修改保留
                }
            }

            // Returns 0 when there were no changes to save.
            return rowCount;
        }

        /// <summary>
        /// Scans the grid rows and compares the first cell's text with the id. When nothing matches
        /// it returns 0, so focus falls to the first row.
        /// </summary>
        private int getCurrentRowIndex(string studentId)
        {
            foreach (DataGridViewRow dr in dgvStudent.Rows)
            {
                if (dr.Cells[0].Value.ToString() == studentId) return dr.Index;
            }

            return 0;
        }

        ///<summary>
        ///撤消
        ///</summary>
        private void tBtnRedo_Click(object sender, EventArgs e)
        {
            try
            {
                //撤消前，先结束单元格编辑
                dgvStudent.CurrentCell = null;

                //退回到加载数据库的状态
                ds.Tables["Stdnt_BaseInfo"].RejectChanges();
                // Rebinding makes the grid show the restored rows.
                dgvStudent.DataSource = dv;
            }
            catch (Exception)
            {
                ucMsg1.Show("抱歉，操作失败了，请重新试一下吧。", 1);
            }
        }

        ///<summary>
        ///批量编辑方式维护考生信息
        ///</summary>
        private void tBtnEdit_Click(object sender, EventArgs e)
        {
            // The dialog gets the grid and the current view, so it works on the rows that are
            // visible under the filter.
            DlgBatchUpdate dlg = new DlgBatchUpdate(dgvStudent,dv);
            
            dlg.ShowDialog();
        }

        private void btnSetGroup_Click(object sender, EventArgs e)
        {
            DlgGroupSet dlg = new DlgGroupSet();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // tblGroup is now the newly fetched table; ds.Tables["Stdnt_Group"] keeps the old
                // one.
                BindGroup(StudentLogic.getGroupList());
            }
        }

        ///<summary>
        ///修改详情时触发，更新记录集
        ///</summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The grid is bound to dv, so CurrentRow.Index is also the row's index in the view.
            // All eight properties are written back, which marks the row as modified and so
            // included in the next Save. Without a current row, the exception is swallowed.
            try
            {
                dv[dgvStudent.CurrentRow.Index].Row["StudentId"] = student.考号;
                dv[dgvStudent.CurrentRow.Index].Row["Name"] = student.姓名;
                dv[dgvStudent.CurrentRow.Index].Row["Sex"] = student.性别;
                dv[dgvStudent.CurrentRow.Index].Row["GroupId"] = student.分组; ;
                dv[dgvStudent.CurrentRow.Index].Row["Role"] = student.部门;
                dv[dgvStudent.CurrentRow.Index].Row["Post"] = student.批次;
                dv[dgvStudent.CurrentRow.Index].Row["CardId"] = student.证件号;
                dv[dgvStudent.CurrentRow.Index].Row["ExamneeId"] = student.密码;
            }
            catch
            {
            }
        }

        /// <summary>
        /// An empty handler stops DataGridView from showing its default error dialog, for example
        /// when a GroupId has no match in the group combo's list.
        /// </summary>
        private void dgvStudent_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void cmbSearchKey_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on focus. The TextChanged this causes runs a search with an
            // empty key, so the search part of the filter is dropped.
            if (cmbSearchKey.Text == "(考号或姓名)")
            {
                cmbSearchKey.Text = "";
            }
        }

        private void cmbSearchKey_Leave(object sender, EventArgs e)
        {
            // Puts the placeholder back when the box is left empty. TextChanged treats the
            // placeholder as no search.
            if (cmbSearchKey.Text == "")
            {
                cmbSearchKey.Text = "(考号或姓名)";
            }
        }

       

        /// <summary>
        /// 新增记录时使保存按钮可用
        /// </summary>
        private void dgvStudent_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            //保存按钮可用
            tBtnSave.Enabled = true;

        }

        private void dgvStudent_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            //显示状态
            foreach (DataGridViewRow row in dgvStudent.Rows)
            {
                // The check skips the grid's new-row line, which has no view row. Rows whose
                // OnlineState is anything other than "1" are shown in red.
                if (row.Index > -1 && row.Index < dv.Count)
                {
                    if (dv[row.Index]["OnlineState"].ToString().Trim() != "1")
                    {
                        row.DefaultCellStyle.ForeColor = Color.Red;
                    }
                }
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // SelectedRows counts only whole selected rows, so the rows must be picked by their
            // headers.
            if (dgvStudent.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in dgvStudent.SelectedRows)
                {
                    // Changes only the DataSet; the new state is stored when Save is used.
                    if (row.Index < dv.Count) dv[row.Index].Row["OnlineState"] = "1";
                }
            }
            else
            {
                MessageBox.Show("请选择要审核的记录（点击或拖动记录行的头部）。");
            }
        }

        private void btnRefuse_Click(object sender, EventArgs e)
        {
            if (dgvStudent.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in dgvStudent.SelectedRows)
                {
                    // Sets the closed state in the DataSet only; like opening, it is stored by
                    // Save.
                    if (row.Index < dv.Count) dv[row.Index].Row["OnlineState"] = "0";
                }
            }
            else
            {
                MessageBox.Show("请选择要审核的记录（点击或拖动记录行的头部）。");
            }
        }

        private void tsDetail_Click(object sender, EventArgs e)
        {
            // Toggles between 20 and 230. Any other width, such as the designer's 220, collapses
            // the panel to 20 on the first click.
            if (pnlDetail.Width == 20) pnlDetail.Width = 230;
            else pnlDetail.Width = 20;
        }

        private void tvGroup_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Level 0 is the synthetic root, which means no group filter.
                if (tvGroup.SelectedNode != null  && tvGroup.SelectedNode.Level!=0)
                {
                    GroupId = tvGroup.SelectedNode.Tag.ToString();
                    GroupName = tvGroup.SelectedNode.Text;

                    lstGroup.Clear();
                    // lstGroup is cleared first because getRecurNodeId only adds to it.
                    getRecurNodeId(tvGroup.SelectedNode);
                    strRowFilter = "GroupId in (" + Func.AddFormat(lstGroup.ToArray()) + ")";
                }
                else
                {
                    GroupId = RootId;
                    GroupName = RootText;
                    strRowFilter = "";
                }

                // Uses the same search condition as cmbSearchKey_TextChanged, so the two handlers
                // build the same filter in either order. An empty box gives like '%%', which
                // matches every row with a non-null StudentId or Name.
                if (cmbSearchKey.Text != "(考号或姓名)")
                {
                    if (strRowFilter != "") strRowFilter += " and ";
                    strRowFilter = strRowFilter + "(StudentId like '%" + cmbSearchKey.Text.Replace("'", "''") + "%' or Name like '%" + cmbSearchKey.Text.Replace("'", "''") + "%')";
                }

                if (dv != null) dv.RowFilter = strRowFilter;


                // The filter may hide every row, so the row-dependent buttons are re-evaluated.
                tBtnSave.Enabled = bbtnBatchEdit.Enabled = bbtnImportPhoto.Enabled = tBtnOutport.Enabled = tBtnPrint.Enabled=tBtnDel.Enabled = dv.Count > 0;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Post-order walk that adds the children before the node. For G1 with children G2 and G3,
        /// lstGroup becomes G2, G3, G1.
        /// </summary>
        private void getRecurNodeId(TreeNode node)
        {
            //递归子级
            foreach (TreeNode cNode in node.Nodes)
            {
                getRecurNodeId(cNode);
            }

            lstGroup.Add(node.Tag.ToString());
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //右键菜单不能对顶层分组做删除和改名

            //选择节点不是顶级分组节点
            if (tvGroup.SelectedNode != null && tvGroup.SelectedNode.Level != 0)
            {
                // Delete and rename are enabled only for real groups, never for the root or when
                // no node is selected.
                mniDelGroup.Enabled = mniRenameGroup.Enabled = true;
            }
            else
            {
                mniDelGroup.Enabled = mniRenameGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Selects the node under the pointer, so that a right-click opens the menu on that node. A
        /// click on empty space clears the selection, which disables Delete and Rename.
        /// </summary>
        private void tvGroup_MouseDown(object sender, MouseEventArgs e)
        {
            TreeViewHitTestInfo info = tvGroup.HitTest(e.X, e.Y);
            if (info.Node != null)
            {
                tvGroup.SelectedNode = info.Node;
            }
            else
            {
                tvGroup.SelectedNode = null;
            }
        }

        private void mniDelGroup_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("您确定要删除该分组吗？", "请确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Deletes by the selected node's Tag and then rebuilds the tree from the database.
                StudentLogic.DelGroup(tvGroup.SelectedNode.Tag.ToString().Trim());
                BindGroup(StudentLogic.getGroupList());
            }
        }

        private void mniRenameGroup_Click(object sender, EventArgs e)
        {
            try
            {

                if (tvGroup.SelectedNode != null)
                {
                    // The dialog gets the filter group id, the target node's id and its current
                    // text. The tree is reloaded however the dialog closes.
                    DlgAddGroup dlg = new DlgAddGroup(GroupId, tvGroup.SelectedNode.Tag.ToString(), tvGroup.SelectedNode.Text);
                    dlg.ShowDialog();
                    BindGroup(StudentLogic.getGroupList());
                }
            }
            catch
            {
            }
        }

        private void tvGroup_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // A null label means the edit was cancelled. Empty labels and labels containing @
                // . , or ! are rejected and the old text stays.
                if (e.Label != null && e.Label != string.Empty && e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) < 0)
                {
                    //保存分组信息
                    StudentLogic.UpdateGroup(e.Node.Tag.ToString(),e.Node.Tag.ToString(),e.Label);
                    // The group keeps its id, which is passed twice; only the name changes before
                    // the tree is rebuilt.
                    BindGroup(StudentLogic.getGroupList());
                }
                else
                {
                    //取消修改
                    e.CancelEdit = true;
                }
            }
            catch
            {
                e.CancelEdit = true;
            }
        }

        private void mniSetGroup_Click(object sender, EventArgs e)
        {
            // Forwards to btnSetGroup_Click.
            btnSetGroup_Click(sender, e);
        }


        /// <summary>
        /// 弹出新增窗口
        /// </summary>
        private void mniAddGroup_Click(object sender, EventArgs e)
        {
            // The group selected in the tree, or the root, becomes the parent of the new group.
            // The toolbar button and the context menu both arrive here.
            DlgAddGroup dlg = new DlgAddGroup(GroupId, GroupName);
            dlg.ItemAdded +=new DlgAddGroup.ItemAddedHandler(Dlg_ItemAdded);

            dlg.ShowDialog();
        }

        /// <summary>
        /// 分组更新，重新绑定分组
        /// </summary>
        private void Dlg_ItemAdded()
        {
            // Raised by DlgAddGroup through ItemAdded, so the tree shows the new group.
            BindGroup(StudentLogic.getGroupList());
        }

        private void miRegChennel_Click(object sender, EventArgs e)
        {
            try
            {
                //非注册状态，注册通道不允许使用
                if (SysEnv.IsReg)
                {
                    // CheckOnClick has already flipped Checked before Click is raised, so this is
                    // the new state.
                    string Flag = miRegChennel.Checked ? "1" : "0";
                    //保存考生是否允许注册标志
                    SchoolLogic.setSysParam("RegistOpenFlag", Flag);
                }
                else
                {
                    // Without registration the toggle is undone and no value is stored.
                    miRegChennel.Checked = false;
                    MessageCenter.Waring("抱歉，此功能需要注册后才能使用!。");
                    return;
                }
            }
            catch
            {
            }
        }

        private void miAllowEditPwd_Click(object sender, EventArgs e)
        {
            try
            {
                // Stored right away as "1" or "0"; if the write fails, the catch leaves the menu
                // checked differently from the stored value.
                string Flag = miAllowEditPwd.Checked ? "1" : "0";
                //保存考生是否允许修改密码标志
                SchoolLogic.setSysParam("UpdatePwdFlag", Flag);
            }
            catch
            {
            }
        }

        private void miAllowEditPwd_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void miRegChennel_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void miClosePwdBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Stored right away, in the same way as the other two flags.
                string Flag = miClosePwdBox.Checked ? "1" : "0";
                //保存是否关闭考试终端登录密码框标志
                SchoolLogic.setSysParam("ClosePwdFlag", Flag);
            }
            catch
            {
            }
        }

        private void tbtnAdd_Click(object sender, EventArgs e)
        {
            DlgAddExamnee dlg = new DlgAddExamnee();
            // The data is reloaded only when the dialog returns OK.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                InitializeData();
            }
        }
    }
}
