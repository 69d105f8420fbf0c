/*
 * Runs a wizard that loads one table from a chosen source (a spreadsheet, Access, dbf or XML file,
 * or a SQL Server or MySQL connection), lets the user map its columns onto the columns of a
 * caller's grid, previews the result and passes it to DataImport to be written. The field iStep
 * drives the flow. The Next and Prev handlers change it, and PerformStep shows the matching panel
 * and calls OpenDataFile, then FieldChecked and BrowserData, then CheckData and DoImport, in that
 * order. tblField holds the column mapping shown in dgvSelectedFields. tblData holds the loaded
 * rows, which later steps rename, trim and fill in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace Lorririx.API.Common
{
    public partial class DlgImport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Table listings, source reads and the final ExecuteImport call all go through this one
        /// instance.
        /// </summary>
        DataImport dataImport = new DataImport();
        /// <summary>
        /// Holds one row per source column with Selected, SourceField and TargetField. It is bound
        /// to dgvSelectedFields, so checkbox and combo edits in that grid write straight into these
        /// rows, and FieldChecked queries it with Select filters.
        /// </summary>
        DataTable tblField = new DataTable();
        /// <summary>
        /// OpenDataFile replaces this table on every entry into step 1. BrowserData then renames
        /// and drops its columns in place, so a return to step 1 rereads the source instead of
        /// reusing an already renamed table.
        /// </summary>
        DataTable tblData = new DataTable();
        /// <summary>
        /// Group table behind the caller grid's ColGroup combo column. It stays null when that
        /// column is absent or of another type, because the constructor swallows the exception.
        /// getGroupIdByName then returns group names unchanged.
        /// </summary>
        DataTable tblGroup = null;
        /// <summary>
        /// Holds one MyListItem per caller grid column, with the header text in TextField and the
        /// DataPropertyName in ValueField. It is both the choice list of the target combo column
        /// and the lookup table for automatic matching in OpenDataFile.
        /// </summary>
        System.Collections.ArrayList al = new System.Collections.ArrayList();
        /// <summary>
        /// Values used: 0 choose the source, 1 open and map, 2 preview, 3 import, 4 close. A
        /// failing step decrements it, so the next click retries that same step.
        /// </summary>
        int iStep = 0; //表示导入进行到哪一个步骤   
        /// <summary>
        /// Group id given to imported rows whose group cell is empty; the constructor overwrites
        /// this default with its argument.
        /// </summary>
        String GroupId = "root";
        /// <summary>
        /// InitialUI runs before GroupId and tblGroup are set, and any exception is swallowed. A
        /// failure there leaves GroupId as "root" and tblGroup null while the dialog still opens.
        /// </summary>
        public DlgImport(DataGridView _dgv, String _groupId)
        {
            InitializeComponent();
            try
            {
                InitialUI(_dgv);
                this.GroupId = _groupId;
                // The cast expects the column named ColGroup to be a DataGridViewComboBoxColumn
                // whose DataSource is a DataTable. On a mismatch the cast throws into the empty
                // catch and tblGroup keeps its null.
                tblGroup = (DataTable)((DataGridViewComboBoxColumn)_dgv.Columns["ColGroup"]).DataSource;

            }
            catch { }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="dgv"></param>
        private void InitialUI(DataGridView dgv)
        {
            //各字段的中英文对照列表
            foreach (DataGridViewColumn dc in dgv.Columns)
            {
                MyListItem li = new MyListItem();
                // Header text and property name are trimmed because OpenDataFile compares them
                // with trimmed source column names.
                li.TextField = dc.HeaderText.Trim();
                li.ValueField = dc.DataPropertyName.Trim();
                al.Add(li);
            }

            colTargetField.DisplayMember = "TextField";
            colTargetField.ValueMember = "ValueField";
            // DataSource is set after the member names. The combo therefore shows each grid header
            // but stores the DataPropertyName as the TargetField value, and that value later
            // becomes the renamed column in tblData.
            colTargetField.DataSource = al;

            //用于存储字段对应关系
            DataColumn[] dcs = new DataColumn[4];
            // Only these three columns are created. Their names must match FieldChecked's Select
            // filters and the DataPropertyName of the mapping grid's columns.
            dcs[0] = new DataColumn("Selected");
            dcs[1] = new DataColumn("SourceField");
            dcs[2] = new DataColumn("TargetField");
            tblField.Columns.AddRange(dcs);

            dgvSelectedFields.DataSource = tblField;
            // Index 0 is the spreadsheet entry, which is also what OpenDataFile reads for the
            // standard format, so both modes start on the same source type.
            cmbFileType.SelectedIndex = 0;  //excel 格式
        }

        //取消退出
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 浏览按钮单击
        /// </summary>
        private void btnBrowser_Click(object sender, EventArgs e)
        {
            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    txtFilePath.Text = dlgOpen.FileName;
                    // The extension decides how the table list is filled. EndsWith is
                    // case-sensitive, so for example "a.XLSX" or "a.Xls" matches no branch and the
                    // list keeps its previous contents.
                    if (txtFilePath.Text.EndsWith("xls") || txtFilePath.Text.EndsWith("xlsx") || txtFilePath.Text.EndsWith("XLS"))
                    {
                        txtTableName.DataSource = dataImport.GetExcelTables(txtFilePath.Text.Trim());

                    }
                    else if (txtFilePath.Text.EndsWith("mdb") || txtFilePath.Text.EndsWith("MDB"))
                    {
                        txtTableName.DataSource = dataImport.GetAccessTables(txtFilePath.Text.Trim());
                    }
                    else if (txtFilePath.Text.EndsWith("dbf") || txtFilePath.Text.EndsWith("DBF"))
                    {
                        // A dbf file is itself the table, so its full path is offered as the only
                        // table name.
                        txtTableName.DataSource = new string[] { txtFilePath.Text.Trim() };
                    }
                    else if (txtFilePath.Text.EndsWith("xml") || txtFilePath.Text.EndsWith("XML"))
                    {
                        txtTableName.DataSource = dataImport.GetXMLTables(txtFilePath.Text.Trim());
                    }

                    // Setting the path above already raised TextChanged, but before the table list
                    // was filled. Calling the handler again re-evaluates the Next button now that
                    // txtTableName may hold a name.
                    this.txtFilePath_TextChanged(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised while listing tables are reported here, and the wizard stays
                // on step 0.
                MessageBox.Show("文件打开失败: " + ex.Message);
            }
        }

        /// <summary>
        /// 进入下一步骤
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // PerformStep may undo this increment when the new step fails, so the counter only
            // stays advanced on success.
            iStep++;    
            PerformStep();
        }
        /// <summary>
        /// 返回上一个步骤
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            iStep--;
            // In standard format step 1 has no panel of its own, so going back from the preview (2
            // → 1) moves on to 0 and Prev shows the source panel directly.
            if (rdbStandard.Checked && (iStep == 1)) iStep--;
            // Keeps repeated Prev clicks from going below step 0.
            if (iStep < 0) iStep = 0;
            PerformStep();
        }

        #region  导入向导执行过程
        /// <summary>
        /// 导入向导执行过程
        /// </summary>
        private void PerformStep()
        {
            try
            {
                switch (iStep)
                {
                    #region 导入向导第一步

                    case 0:
                        this.btnNext.Text = "下一步";
                        pnlStep1.Visible = true;
                        pnlStep2.Visible = pnlStep3.Visible = false;
                        // Next is enabled only when both a path and a table name are present, the
                        // same rule that txtFilePath_TextChanged applies.
                        if (this.txtFilePath.Text.Trim() == "" || this.txtTableName.Text == "")
                            this.btnNext.Enabled = false;
                        else this.btnNext.Enabled = true;
                        break;
                    #endregion

                    #region 导入向导第二步

                    case 1:
                        this.btnNext.Text = "下一步";
                        this.btnPrev.Enabled = true;
                        try
                        {
                            // The source is reread on each entry into step 1, which also rebuilds
                            // tblField and discards earlier mapping edits.
                            OpenDataFile();
                            #region 如果是标准格式，则跳过第二步，直接到第三步
                            if (rdbStandard.Checked) //如果是标准格式，则跳过第二步，直接到第三步
                            {
                                // Advancing the counter before jumping leaves it at 2 for the
                                // preview, so the next click lands on import (3) rather than on
                                // the preview again.
                                iStep++;
                                goto case 2;
                            }
                            pnlStep2.Visible = true;
                            pnlStep1.Visible = pnlStep3.Visible = false;
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // On a read error the counter returns to 0. The panels were not
                            // switched yet, so the source panel stays visible.
                            iStep--;
                            MessageBox.Show(ex.Message, "文件打开失败");
                        }
                        break;
                    #endregion

                    #region 导入向导第三步

                    case 2:
                        // A failed check returns the counter to 1 without rereading, so the next
                        // click repeats only the check and the preview.
                        if (FieldChecked())
                        {
                            try
                            {
                                // BrowserData renames and drops tblData columns, so it runs only
                                // after FieldChecked has ruled out a missing key and duplicate
                                // targets.
                                BrowserData();
                                pnlStep3.Visible = true;
                                pnlStep1.Visible = pnlStep2.Visible = false;
                                this.btnPrev.Enabled = true;
                                btnNext.Text = "完成";
                            }
                            catch (Exception ex)
                            {
                                iStep--;
                                MessageBox.Show(ex.Message, "文件打开失败");
                            }
                        }
                        else
                        {
                            iStep--;
                        }
                        break;
                    #endregion

                    #region 导入向导实际导入
                    case 3:
                        // Cancel is hidden and both buttons are disabled while checking and
                        // importing; they are re-enabled below once the check and import return.
                        this.btnCancel.Visible = false;
                        btnPrev.Enabled = false;
                        btnNext.Enabled = false;
                        lblImportMsg.Text = "正在导入...";
                        // CheckData may delete blank rows and fill GroupId and OnlineState before
                        // anything is written.
                        if (CheckData())
                        {
                            try
                            {
                                // DoImport throws when the capacity would be exceeded. The counter
                                // then drops to 2, so Finish retries the import.
                                DoImport();
                                MessageBox.Show("导入成功。");
                                btnNext.Text = "关闭";
                                lblImportMsg.Text = "导入完毕";
                                // When the dialog was opened with ShowDialog, setting DialogResult
                                // closes it and returns OK to the caller.
                                DialogResult = System.Windows.Forms.DialogResult.OK;
                            }
                            catch (Exception ex)
                            {
                                iStep--;
                                MessageBox.Show(ex.Message, "导入失败");
                            }
                        }
                        else
                        {
                            iStep--;
                            lblImportMsg.Text = "请点击[完成]按钮开始导入";
                        }
                        // If the form is still open after a success, the counter stays at 3 and
                        // the next click reaches case 4, which closes it.
                        btnPrev.Enabled = true;
                        btnNext.Enabled = true;

                        break;
                    #endregion

                    #region 导入完毕，关闭窗口
                    case 4:
                        this.Close();
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("对不起，导入出现异常。" + ex.Message);
            }
        }
        #endregion

        #region 打开数据源文件，读取数据

        /// <summary>
        /// 打开数据源文件，读取数据
        /// </summary>
        private void OpenDataFile()
        {
            #region 读取数据源

            // The standard format always reads a spreadsheet and ignores cmbFileType, whose list
            // is disabled in that mode.
            if (rdbStandard.Checked) //标准格式（Excel格式）
            {
                tblData = dataImport.ImportFromExcel(txtFilePath.Text.Trim(), txtTableName.Text.Trim());
            }
            else
            {
                // Case numbers follow the order of cmbFileType's items. For SQL Server and MySQL,
                // txtFilePath holds the connection string built by their handlers, and the table
                // name comes from their own controls.
                switch (cmbFileType.SelectedIndex)
                {
                    case 0: //Excel格式
                        tblData = dataImport.ImportFromExcel(txtFilePath.Text.Trim(), txtTableName.Text.Trim());
                        break;
                    case 1: //Access格式
                        tblData = dataImport.ImportFromAccess(txtFilePath.Text.Trim(), txtTableName.Text.Trim());
                        break;
                    case 2: //Foxpro格式
                        tblData = dataImport.ImportFromFoxpro(txtFilePath.Text.Trim(), txtTableName.Text.Trim());
                        break;
                    case 3: //Sql server格式
                        tblData = dataImport.ImportFromSqlServer(txtFilePath.Text.Trim(), this.cmbSqlTable.Text.Trim());
                        break;
                    case 4: //mysql格式
                        tblData = dataImport.ImportFromMySql(txtFilePath.Text.Trim(), this.txtMySqlTable.Text.Trim());
                        break;
                    case 5: //xml格式
                        tblData = dataImport.ImportFromXml(txtFilePath.Text.Trim(), this.txtTableName.Text.Trim());
                        break;
                }
            }
            #endregion

            // A null table means the read failed, and tblField then keeps the previous mapping.
            if (tblData != null)
            {
                // Clearing first keeps rows from an earlier read from piling up when step 1 is
                // entered again.
                tblField.Clear();
                foreach (DataColumn dc in tblData.Columns)
                {
                    DataRow dr = tblField.NewRow();
                    dr["SourceField"] = dc.ColumnName;
                    // The target starts as the source name. Rows that get no match below keep that
                    // value and stay unchecked.
                    dr["TargetField"] = dc.ColumnName;
                    tblField.Rows.Add(dr);
                }
                tblField.AcceptChanges();

                //检查数据源中列头名称是否跟标准字段匹配？
                foreach (DataGridViewRow dgvr in dgvSelectedFields.Rows)
                {
                    // Each source column is compared with every grid column's header text and
                    // property name, and the first match wins. For example, a source column titled
                    // like a grid header is mapped to that column's DataPropertyName and checked.
                    for (int i = 0; i < al.Count; i++)
                    {
                        MyListItem li = al[i] as MyListItem;
                        //检查列头名称是否匹配关键字
                        if (dgvr.Cells["colSourceField"].Value.ToString().Trim() == li.TextField ||
                            dgvr.Cells["colSourceField"].Value.ToString().Trim() == li.ValueField)
                        {
                            // Writing the cells updates the bound tblField row, so FieldChecked
                            // and BrowserData see the automatic match.
                            dgvr.Cells["colTargetField"].Value = li.ValueField;
                            dgvr.Cells["colCheck"].Value = "1";
                            break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("数据读取失败。");
            }
        }
        #endregion

        #region 检查数据源列头，是否声明了必要的列
        /// <summary>
        /// 检查数据源列头，是否声明了必要的列
        /// </summary>
        /// <returns></returns>
        private bool FieldChecked()
        {
            tblField.AcceptChanges();
            // The mapping row that targets StudentId is forced to selected even if the user
            // unchecked it. If several rows target it, only the first is forced, and the duplicate
            // check below decides.
            DataRow[] drs = tblField.Select("TargetField='StudentId'");      //不允许不选择考号
            if (drs.Length != 0)
            {
                drs[0]["selected"] = "1";
            }
            else
            {
                MessageBox.Show("必须包含 考号 字段。");
                return false;
            }
            //检查选择的字段有无重复
            foreach (DataGridViewRow dgvr in dgvSelectedFields.Rows)
            {
                // Rows whose target shows no text are unchecked here so that BrowserData drops
                // their columns.
                if (dgvr.Cells["colTargetField"].FormattedValue.ToString().Trim() != "")
                {
                    // Counts the selected rows that share this row's target. For example, two
                    // checked source columns both mapped to Name give a count of 2 and stop the
                    // wizard. The check also runs for unchecked rows, but only selected rows are
                    // counted.
                    if (tblField.Select("Selected='1' and TargetField='" + dgvr.Cells["colTargetField"].Value.ToString().Trim() + "'").Length > 1)
                    {
                        MessageBox.Show("字段【" + dgvr.Cells["colTargetField"].FormattedValue.ToString().Trim() + "】重复！");
                        return false;
                    }
                }
                else
                {
                    dgvr.Cells["colCheck"].Value = "";
                }
            }
            return true;
        }
        #endregion

        #region 检查数据源数据有无错误
        /// <summary>
        /// 检查数据源数据有无错误
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            // iCount is the position of the current row among the rows not deleted so far, which
            // equals its row index plus one in the preview grid because deleted rows drop out of
            // the bound view. Example: for rows blank, complete and missing name, iCount goes 0,
            // 1, 2, so record 2 is reported and the grid scrolls to index 1.
            int iCount = 0;
            // Only Name is checked as a column. StudentId exists because FieldChecked forces its
            // mapping to selected and BrowserData renamed the source column to it.
            if (!tblData.Columns.Contains("Name")) { MessageBox.Show("必须包含 姓名 字段。"); return false; }
            // OnlineState and GroupId are added when absent so that every row can be given a value
            // below.
            if (!tblData.Columns.Contains("OnlineState")) tblData.Columns.Add(new DataColumn("OnlineState"));
            if (!tblData.Columns.Contains("GroupId")) tblData.Columns.Add(new DataColumn("GroupId"));
            // BrowserData ended with AcceptChanges, so the rows are Unchanged and Delete only
            // marks them. That leaves the collection intact for this foreach, and AcceptChanges at
            // the end removes the marked rows.
            foreach (DataRow dr in tblData.Rows)
            {
                iCount++;
                if ((dr["StudentId"].ToString().Trim() == "") &&
                    (dr["Name"].ToString().Trim() == ""))
                {
                    dr.Delete();
                    iCount--;
                    continue;
                }
                if ((dr["StudentId"].ToString().Trim() == "") ||
                    (dr["Name"].ToString().Trim() == ""))
                {
                    MessageBox.Show("记录" + iCount.ToString() + "：考号或姓名 不允许为空。");
                    dgvData.FirstDisplayedScrollingRowIndex = iCount - 1;
                    tblData.AcceptChanges();   //移去已删除的空行，再次导入时不致读到它们
                    return false;
                }
                
                // A filled group cell is resolved to an id through getGroupIdByName, which may
                // create the group. An empty cell takes the dialog's GroupId.
                if (dr["GroupId"].ToString().Trim() != string.Empty)
                {
                    dr["GroupId"] = this.getGroupIdByName(dr["GroupId"].ToString().Trim());
                }
                else
                {
                    dr["GroupId"] = this.GroupId;
                }
                dr["OnlineState"] = "1";
            }
            // Removes the deleted blank rows so that DoImport's count and the written table
            // exclude them.
            tblData.AcceptChanges();
            return true;
        }
        #endregion

        #region 预览数据
        /// <summary>
        /// 预览数据
        /// </summary>
        private void BrowserData()
        {
            // Preview columns are rebuilt from scratch on each visit. With automatic generation
            // off, only the mapped columns appear.
            this.dgvData.Columns.Clear();
            dgvData.AutoGenerateColumns = false;
            foreach (DataGridViewRow dr in dgvSelectedFields.Rows)
            {
                // A column is kept only when it is checked and its target combo shows text.
                if ((dr.Cells["colCheck"].Value.ToString().Trim() == "1") &&
                    (dr.Cells["colTargetField"].FormattedValue.ToString().Trim() != ""))
                {
                    // The tblData column is renamed to the target property name; for example, a
                    // source column mapped to StudentId becomes StudentId. CheckData and the
                    // import then see target names.
                    tblData.Columns[dr.Cells["colSourceField"].Value.ToString().Trim()].ColumnName
                        = dr.Cells["colTargetField"].Value.ToString().Trim();

                    DataGridViewTextBoxColumn dgvc = new DataGridViewTextBoxColumn();
                    dgvc.HeaderText = dr.Cells["colTargetField"].FormattedValue.ToString().Trim();
                    dgvc.DataPropertyName = dr.Cells["colTargetField"].Value.ToString().Trim();
                    dgvc.Name = dr.Cells["colTargetField"].Value.ToString().Trim();
                    dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dgvData.Columns.Add(dgvc);
                }
                else
                {
                    // Columns that are not kept are removed from tblData so they are not imported.
                    // Contains skips names that are already gone.
                    if (tblData.Columns.Contains(dr.Cells["colSourceField"].Value.ToString().Trim()))
                        tblData.Columns.Remove(dr.Cells["colSourceField"].Value.ToString().Trim());
                }
            }
            tblData.AcceptChanges();

            dgvData.DataSource = tblData;

            this.lblCount.Text = "共[" + this.tblData.Rows.Count.ToString() + "]条记录";
        }
        #endregion

        /// <summary>
        /// 进行实际导入
        /// </summary>
        private void DoImport()
        {
            // Commits pending row states so that Rows.Count below reflects only the rows that will
            // be written.
            tblData.AcceptChanges();

            int iRecordCount = tblData.Rows.Count;
            int studentCount = Lorririx.NetExam.BLL.StudentLogic.getStudentCount();
            // New rows plus existing students may not exceed SysEnv.Capacity. Example: with a
            // capacity of 500 and 480 existing, 20 rows are allowed, while 21 would give 501 and
            // throw before anything is written.
            if (iRecordCount + studentCount > SysEnv.Capacity)
            {
                throw new Exception(string.Format("抱歉,当前授权最多只能录入 {0} 个考生。",SysEnv.Capacity) );
            }
            else
            {
                // The table is given this name before it is handed to ExecuteImport.
                tblData.TableName = "Stdnt_BaseInfo";               
                dataImport.ExecuteImport(tblData);
            }
            
        }

        /// <summary>
        /// 字段选择表格错误提示
        /// </summary>
        private void dgvSelectedFields_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        #region 选择数据格式，是标准格式还是自定义格式
        /// <summary>
        /// Switching format resets to the first source type and to step 0. The type list is usable
        /// only in custom format.
        /// </summary>
        private void rdbStandard_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFileType.SelectedIndex = 0;
            this.iStep = 0;
            this.cmbFileType.Enabled = rdbSelfDefine.Checked;
        }
        #endregion

        #region 选择数据源类型，如Excel，access，sql server等
        /// <summary>
        /// 根据文件类型，指定浏览文件的缺省格式
        /// </summary>
        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The path is cleared so that a path or connection string for the old type cannot be
            // used with the new one.
            this.txtFilePath.Clear();
            this.pnlSourceSqlServer.Visible = pnlMySql.Visible = false;
            // File types are picked through dlgOpen with a matching filter, while the two database
            // types show their own panels instead.
            switch (this.cmbFileType.SelectedIndex)
            {
                case 0:
                    this.dlgOpen.Filter = "Excel电子表格(*.xls;*.xlsx)|*.xls;*.xlsx";
                    break;
                case 1:
                    this.dlgOpen.Filter = "Aeccess数据库(*.mdb)|*.mdb";
                    break;
                case 2:
                    this.dlgOpen.Filter = "Foxpro文件(*.dbf)|*.dbf";
                    break;
                case 3:
                    pnlSourceSqlServer.Visible = true;
                    break;
                case 4:
                    pnlMySql.Visible = true;
                    break;
                case 5:
                    dlgOpen.Filter = "XML文件(*.xml)|*.xml";
                    break;
            }
        }
        #endregion

        /// <summary>
        ///  选择输入文件后，激活下一步操作
        /// </summary>
        private void txtFilePath_TextChanged(object sender, EventArgs e)
        {
            // Next needs both a path and a table name; the table list is filled by the browse
            // handler or the database handlers.
            if (this.txtFilePath.Text.Trim() == "" || this.txtTableName.Text == "")
                this.btnNext.Enabled = false;
            else this.btnNext.Enabled = true;
        }


        private void chkFailureOnly_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 让进度条前进一格
        /// </summary>
        private void PerformProgress()
        {
            // ProgressBar.Value throws when raised past Maximum, so each call assumes there is
            // room for one more step.
            progressBar1.Value++;
        }
        /// <summary>
        /// 定时器    把进度条向前提一格
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.progressBar1.Value++;
        }

        private void rdbSqlModeWindows_CheckedChanged(object sender, EventArgs e)
        {
            // User name and password are usable only with server authentication; with Windows
            // authentication they stay disabled.
            this.txtSqlUserId.Enabled = this.txtSqlPwd.Enabled = rdbSqlModeServer.Checked;
        }

        private void cmbSqlDataBase_DropDown(object sender, EventArgs e)
        {
            // Databases are fetched only on the first drop-down while the list is empty, so later
            // changes to the server or credentials don't refresh it.
            if (this.cmbSqlDataBase.Items.Count == 0)
            {
                DataTable tblTemp = dataImport.GetSqlDataBases(this.txtServer.Text.Trim(), this.txtSqlUserId.Text.Trim(), this.txtSqlPwd.Text.Trim());
                if (tblTemp != null)
                {
                    cmbSqlDataBase.DisplayMember = "name";
                    cmbSqlDataBase.DataSource = tblTemp;
                }
                else
                {
                    MessageBox.Show("无法连接sql server 数据库！");
                }
            }
        }
        private void cmbSqlDataBase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, as when the list is cleared, skips the table lookup.
            if (this.cmbSqlDataBase.SelectedIndex >= 0)
            {
                DataTable tblTemp = dataImport.GetSqlTables(this.txtServer.Text.Trim(), this.txtSqlUserId.Text.Trim(), 
                    this.txtSqlPwd.Text.Trim(),this.cmbSqlDataBase.Text);
                if (tblTemp != null)
                {
                    this.cmbSqlTable.DisplayMember = "name";
                    this.cmbSqlTable.DataSource = tblTemp;

                    // The connection string goes into txtFilePath, where OpenDataFile passes it to
                    // ImportFromSqlServer and the Next check sees a non-empty path. Example:
                    // server "srv", Windows mode, empty user boxes and database "exam" give
                    // server=srv;integrated security=SSPI;user id=;pwd=;persist security
                    // info=False;initial catalog=exam.
                    txtFilePath.Text = "server=" + txtServer.Text.Trim() +
                                       (rdbSqlModeWindows.Checked ? ";integrated security=SSPI" : "") +
                                       ";user id=" + txtSqlUserId.Text.Trim() +
                                       ";pwd=" + txtSqlPwd.Text.Trim() +
                                       ";persist security info=False;initial catalog=" + this.cmbSqlDataBase.Text;
                }
                else
                {
                    MessageBox.Show("无法连接sql server 数据库！");
                }
            }
        }

        private void cmbSqlTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtTableName.DataSource = new string[] { cmbSqlTable.Text };   //与 MySql 一样，表名框有表名才可下一步
            if (this.cmbSqlTable.SelectedIndex >= 0)
            {
                this.btnNext.Enabled = true;
            }
            else
            {
                this.btnNext.Enabled = false;
            }
        }

        private void txtMySqlServer_TextChanged(object sender, EventArgs e)
        {
            // All five fields must be filled; otherwise the path is emptied, which keeps the path
            // check from enabling Next.
            if (txtMySqlServer.Text.Trim() != "" &&
                txtMySqlDb.Text.Trim() != "" &&
                txtMySqlUid.Text.Trim() != "" &&
                txtMySqlPwd.Text.Trim() != "" &&
                txtMySqlTable.Text.Trim() != "")
            {
                txtTableName.DataSource = new string[] { txtMySqlTable.Text };
                // The ODBC connection string is stored in txtFilePath, and OpenDataFile passes it
                // to ImportFromMySql together with the table box text.
                txtFilePath.Text =
                    "DRIVER={MySQL ODBC 3.51 Driver};SERVER = " + txtMySqlServer.Text.Trim() +
                    ";DATABASE = " + txtMySqlDb.Text.Trim() +
                    ";UID = " + txtMySqlUid.Text.Trim() +
                    ";PASSWORD= " + txtMySqlPwd.Text.Trim() +
                    ";OPTION=3";
            }
            else { txtFilePath.Text = ""; }
        }

        /// <summary>
        /// Resolves a group cell to a group id. Empty text gives the dialog's GroupId, and a name
        /// or id found in tblGroup gives that row's GroupId. An unknown name creates a new group
        /// under "root" and returns its new id, and without tblGroup the text itself is returned.
        /// </summary>
        private String getGroupIdByName(String groupName)
        {
            if (groupName == String.Empty)
            {
                return GroupId;
            }
            else
            {
                if (tblGroup != null)
                {
                    // Single quotes are doubled for the filter expression; for example, O'Hara
                    // becomes O''Hara.
                    String filterName = groupName.Replace("'", "''");
                    // Matching either GroupName or GroupId lets a cell hold an existing id as well
                    // as a name; the first matching row is used.
                    DataRow[] rows = tblGroup.Select("GroupName = '" + filterName + "' or  GroupId = '" + filterName + "'");

                    if (rows.Length != 0)
                    {                       
                        return rows[0]["GroupId"].ToString().Trim();
                    }
                    else
                    {
                        String gId = Func.GetPYString(groupName);

                        //写入本地数据库
                        Lorririx.NetExam.BLL.StudentLogic.AddGroup(gId, groupName, "root");

                        //写入tblGroup
                        DataRow dr = tblGroup.NewRow();
                        // Adding the new group to tblGroup lets later rows with the same name find
                        // it in the Select above instead of creating it again.
                        dr["GroupName"] = groupName;
                        dr["GroupId"] = gId;
                        tblGroup.Rows.Add(dr);
                        tblGroup.AcceptChanges();

                        return gId;
                    }
                }
                else
                {
                    return groupName;
                }
            }
        }
    }
}
