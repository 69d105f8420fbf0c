/*
 * A multi-select drop-down: a read-only text box shows the checked items, and a click on the box,
 * its arrow picture or the control itself opens or closes a checkbox TreeView placed on the
 * top-level form just below the control. DataBind fills the tree's root nodes from DataSource,
 * taking each node's Text from DisplayMember and its Tag from ValueMember, and sizes the tree from
 * ItemHeight and MaxDropDownItems. Each mouse release on the tree rewrites the text box from the
 * checked node texts, while SelectedValue joins the checked Tags. The visible flag is shared by
 * Dropdown, Close and lst_Leave and decides whether the next click opens or closes the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    public class ComboBoxExt : UserControl
    {
        /// <summary>
        /// Row budget for the popup height, applied only when DataBind runs.
        /// </summary>
        private int maxDropDownItems;
        /// <summary>
        /// Node height in pixels, copied to the tree and used in the height formula in DataBind.
        /// </summary>
        private int itemHeight;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        /// <summary>
        /// The popup list; it is not added to this control's own Controls but to the top-level form
        /// in Dropdown, so it can extend past this control's 21-pixel height.
        /// </summary>
        private TreeView lst = new TreeView();
        /// <summary>
        /// True while the popup is shown; Dropdown sets it, and Close and lst_Leave clear it.
        /// </summary>
        private bool visible = false;
        /// <summary>
        /// Text shown in the box whenever no node is checked.
        /// </summary>
        private string _defultText = "(不限)";
        /// <summary>
        /// Value SelectedValue returns when no node is checked.
        /// </summary>
        private string _defultValue = "_all_";
        private IContainer components = null;

        public ComboBoxExt()
        {
            InitializeComponent();
            maxDropDownItems = 8;
            itemHeight = 16;
            // The tree's key and mouse events are routed back here so Ctrl+A and the text refresh
            // work while the tree has focus.
            lst.KeyUp += new KeyEventHandler(lst_KeyUp);
            lst.MouseUp += new MouseEventHandler(lst_MouseUp);
            lst.Leave += new EventHandler(lst_Leave);
            lst.CheckBoxes = true;
            lst.ShowLines = false;
            lst.ShowPlusMinus = false;
            lst.ShowRootLines = false;
            lst.Scrollable = true;
            textBox1.Text = _defultText;
        }

        private void Lst_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// Hides the popup when focus leaves the tree, keeping visible in step so the next click
        /// opens it again.
        /// </summary>
        private void lst_Leave(object sender, EventArgs e)
        {
            lst.Hide();
            visible = false;
        }

        /// <summary>
        /// 选定项的值
        /// </summary>
        [Description("选定项的值")]
        [Category("Data")]
        public List<TreeNode> SelectedItems
        {
            get
            {
                // Only root nodes are scanned, which matches DataBind adding every item as a root
                // node.
                List<TreeNode> selNodes = new List<TreeNode>();
                foreach (TreeNode node in lst.Nodes)
                {
                    if (node.Checked)
                    {
                        selNodes.Add(node);
                    }
                }
                return selNodes;
            }
        }

        public string SelectedValue
        {
            // Joins the Tag strings of the checked nodes in node order; for example, checked nodes
            // tagged "1" and "3" give "1,3", and none checked gives _defultValue.
            get
            {
                bool bFind=false;
                string val = "";
                foreach (TreeNode node in lst.Nodes)
                {
                    if (node.Checked)
                    {
                        if (val != string.Empty) 
                            val += ",";
                        val += node.Tag.ToString();
                        bFind = true;
                    }
                }
                if (bFind)
                    return val;
                else
                    return _defultValue;
            }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        [Description("数据源")]
        [Category("Data")]
        public object DataSource
        {
            get;
            set;
        }


        /// <summary>
        /// 显示属性名称
        /// </summary>
        [Description("显示字段")]
        [Category("Data")]
        public string DisplayMember
        {
            get;
            set;
        }

        /// <summary>
        /// 值属性名称
        /// </summary>
        [Description("值字段")]
        [Category("Data")]
        public string ValueMember
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the text box directly, so what it returns is the display text and not
        /// the selected values.
        /// </summary>
        public string Text
        {
            get
            {
                return this.textBox1.Text;
            }
            set
            {
                this.textBox1.Text = value;
            }
        }

        public string DefaultText
        {
            get
            {
                return _defultText;
            }
            // Overwrites the shown text at once, even if nodes are checked at that moment.
            set
            {
                _defultText = value;
                this.textBox1.Text = _defultText;
            }
        }

        public string DefaultValue
        {
            get
            {
                return _defultValue;
            }
            set
            {
                _defultValue = value;
            }
        }

        /// <summary>
        /// A change takes effect on the tree only at the next DataBind.
        /// </summary>
        public int ItemHeight
        {
            get { return this.itemHeight; }
            set { this.itemHeight = value; }
        }

        public int MaxDropDownItems
        {
            get { return this.maxDropDownItems; }
            set { this.maxDropDownItems = value; }
        }
        
        /// <summary>
        /// Converts the control's bottom-left corner from screen coordinates to coordinates
        /// relative to the top-level control, because the tree is hosted there rather than inside
        /// this control.
        /// </summary>
        public void Dropdown()
        {
            Point dropDownLocation = this.PointToScreen(new Point(0, 0));
            dropDownLocation.Y += this.Height;
            Point formLocation = this.TopLevelControl.PointToScreen(new Point(0, 0));

            dropDownLocation.X = dropDownLocation.X - formLocation.X;
            dropDownLocation.Y = dropDownLocation.Y - formLocation.Y;
            this.lst.Location = dropDownLocation;

            this.TopLevelControl.Controls.Add(this.lst);
            // BringToFront keeps the popup above sibling controls on the form that it overlaps.
            this.lst.BringToFront();
            this.lst.Show();
            visible = true;
        }

        public void Close()
        {
            lst.Hide();
            visible = false;
        }

        /// <summary>
        /// Rebuilds the nodes from DataSource, so checks made before the call are lost; a null
        /// DataSource leaves the tree empty but still resized.
        /// </summary>
        public void DataBind()
        {
            lst.BeginUpdate();
            lst.Nodes.Clear();

            if (this.DataSource != null)
            {
                // A reader is loaded into a new DataTable, which reads it forward to fill the
                // table.
                if (this.DataSource is IDataReader)
                {
                    DataTable dataTable = new DataTable();
                    dataTable.Load(this.DataSource as IDataReader);
                    DataBindToDataTable(dataTable);
                }
                else if (this.DataSource is DataView || this.DataSource is DataSet || this.DataSource is DataTable)
                {
                    DataTable dt = null;
                    if (this.DataSource is DataView)
                    {
                        dt = ((DataView)this.DataSource).ToTable();
                    }
                    else if (this.DataSource is DataSet)
                    {
                        // Only the first table of a DataSet is bound.
                        dt = ((DataSet)this.DataSource).Tables[0];
                    }
                    else
                    {
                        dt = (DataTable)this.DataSource;
                    }

                    DataBindToDataTable(dt);
                }
                else if (this.DataSource is System.Collections.IEnumerable)
                {
                    DataBindToEnumerable((System.Collections.IEnumerable)this.DataSource);
                }
                else
                {
                    throw new Exception("DataSource doesn't support data type: " + DataSource.GetType().ToString());
                }
            }

            // Height example with the defaults: 16 * (8 - 1) - 16 / 2 = 112 - 8 = 104 pixels.
            lst.ItemHeight = this.ItemHeight;
            lst.BorderStyle = BorderStyle.FixedSingle;
            lst.Size = new Size(this.Width,
               this.ItemHeight * (this.MaxDropDownItems - 1) - this.ItemHeight / 2);

            // Binding always ends with the popup hidden and visible cleared.
            this.Close();

            lst.EndUpdate();
        }

        /// <summary>
        /// Unchecks every node but keeps them, unlike Clear, which removes them.
        /// </summary>
        public void Reset()
        {
            foreach (TreeNode node in lst.Nodes)
                node.Checked = false;

            textBox1.Text = _defultText;
        }
        public void Clear()
        {
            lst.Nodes.Clear();
            textBox1.Text = _defultText;
        }

        /// <summary>
        /// If only one of DisplayMember or ValueMember is set, that column supplies both Text and
        /// Tag; if neither is set, the call throws before any node is added.
        /// </summary>
        private void DataBindToDataTable(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                TreeNode item = new TreeNode();
                if (!string.IsNullOrEmpty(DisplayMember) && !string.IsNullOrEmpty(ValueMember))
                {
                    item.Text = row[DisplayMember].ToString();
                    item.Tag = row[ValueMember].ToString();
                }
                else if (!string.IsNullOrEmpty(DisplayMember))
                {
                    item.Text = row[DisplayMember].ToString();
                    item.Tag = row[DisplayMember].ToString();
                }
                else if (!string.IsNullOrEmpty(ValueMember))
                {
                    item.Text = row[ValueMember].ToString();
                    item.Tag = row[ValueMember].ToString();
                }
                else
                {
                    throw new Exception("ValueMember和DisplayMember至少保证有一项有值");
                }
                item.Checked = false;
                lst.Nodes.Add(item);
            }
        }

        private void DataBindToEnumerable(System.Collections.IEnumerable enumerable)
        {
            System.Collections.IEnumerator enumerator = enumerable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                object item = enumerator.Current;
                lst.Nodes.Add(this.CreateListItem(item));
            }
        }

        /// <summary>
        /// Strings are used as their own text and value; for other objects each member is read by
        /// reflection when named, and ToString is used otherwise.
        /// </summary>
        private TreeNode CreateListItem(object obj)
        {
            TreeNode item = new TreeNode();
            if (obj is string)
            {
                item.Text = obj.ToString();
                item.Tag = obj.ToString();
            }
            else
            {
                if (!string.IsNullOrEmpty(DisplayMember))
                {
                    item.Text = this.GetPropertyValue(obj, DisplayMember);
                }
                else
                {
                    item.Text = obj.ToString();
                }
                if (!string.IsNullOrEmpty(ValueMember))
                {
                    item.Tag = this.GetPropertyValue(obj, ValueMember);
                }
                else
                {
                    item.Tag = obj.ToString();
                }
            }
            return item;
        }

        private string GetPropertyValue(object obj, string propertyName)
        {
            object value = null;
            value = ObjectUtil.GetPropertyValueFormObject(obj, propertyName);
            // A missing property or a null value both become an empty string.
            return value == null ? string.Empty : value.ToString();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Ctrl+A checks every node and lists all node texts in the box, comma-separated.
            bool ctrl_A = e.Control && (e.KeyCode == Keys.A);
            if (ctrl_A)
            {
                Text = "";
                for (int p = 0; p < lst.Nodes.Count; p++)
                {
                    lst.Nodes[p].Checked = true;
                    if (Text != "")
                    {
                        Text += ",";
                    }
                    Text += lst.Nodes[p].Text;
                }
            }
        }

        /// <summary>
        /// Clicking the control's own surface toggles the popup, the same as clicking the text box
        /// or picture.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (visible)
            {
                this.Close();
            }
            else
            {
                this.Dropdown();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
        }

        private void lst_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        /// <summary>
        /// Runs after each mouse release on the tree, so the box shows the comma-joined texts of
        /// the checked nodes, or the default text when none is checked.
        /// </summary>
        private void lst_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Text = "";
                for (int i = 0; i < lst.Nodes.Count; i++)
                {
                    if (lst.Nodes[i].Checked)
                    {
                        if (Text != "")
                        {
                            Text += ",";
                        }
                        Text += lst.Nodes[i].Text;
                    }
                }
                if (this.textBox1.Text == "")
                    this.textBox1.Text = _defultText;
            }
            catch
            {
                Text = "";
            }
        }

        /// <summary>
        /// Click handler shared by the text box and the picture, wired up in InitializeComponent.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (visible)
            {
                this.Close();
            }
            else
            {
                this.Dropdown();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ComboBoxExt));
            this.textBox1 = new TextBox();
            this.pictureBox1 = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.BorderStyle = BorderStyle.FixedSingle;
            this.textBox1.Location = new Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(154, 21);
            this.textBox1.TabIndex = 0;
            this.textBox1.Click += new EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(136, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.button1_Click);
            // 
            // ComboBoxExt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.textBox1);
            this.Name = "ComboBoxExt";
            this.Size = new Size(154, 21);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
