/*
 * Prints a DataGridView through a maximized print preview. Each page gets a shaded header row,
 * then as many data rows as fit. DrawRow scales the visible columns to fill the margin width, and
 * VisibleColumns, which the Excel export also uses, gives their on-screen order. A row cursor
 * shared by both event handlers carries the printing from page to page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 打印表格：可见的列按列宽排满一页宽，列标题在每页的顶部；先打印预览
    /// </summary>
    public static class DataGridViewPrinter
    {
        public static void Print_DataGridView(DataGridView dgv)
        {
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                dlg.Document = Document(dgv);
                dlg.WindowState = FormWindowState.Maximized;
                dlg.ShowDialog();
            }
        }

        /// <summary>表格的打印文档：每页先画列标题，再画尽量多的行</summary>
        internal static PrintDocument Document(DataGridView dgv)
        {
            List<DataGridViewColumn> cols = VisibleColumns(dgv);
            float total = 0;
            foreach (DataGridViewColumn c in cols) total += c.Width;
            // BeginPrint resets this row cursor so each run, such as the preview and a print
            // started from it, begins at row 0.
            int next = 0;
            PrintDocument doc = new PrintDocument();
            doc.BeginPrint += delegate { next = 0; };
            doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                Rectangle m = e.MarginBounds;
                Font font = dgv.Font;
                // Row height is the font height plus 8. For example, a 1000-high margin with h =
                // 20 holds the header and 49 data rows, since each row needs y + h <= Bottom.
                float h = font.GetHeight(e.Graphics) + 8, y = m.Top;
                StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
                DrawRow(e.Graphics, font, sf, cols, total, m, y, h, delegate(DataGridViewColumn c) { return c.HeaderText; }, true);
                for (y += h; next < dgv.Rows.Count && y + h <= m.Bottom; next++)
                {
                    if (dgv.Rows[next].IsNewRow) continue;
                    DataGridViewRow row = dgv.Rows[next];
                    DrawRow(e.Graphics, font, sf, cols, total, m, y, h, delegate(DataGridViewColumn c) { return Convert.ToString(row.Cells[c.Index].FormattedValue); }, false);
                    y += h;
                }
                // The trailing new-row placeholder on its own does not start another page.
                e.HasMorePages = next < dgv.Rows.Count && !dgv.Rows[next].IsNewRow;
            };
            return doc;
        }

        /// <summary>表格中可见的列，按显示顺序</summary>
        internal static List<DataGridViewColumn> VisibleColumns(DataGridView dgv)
        {
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn c in dgv.Columns)
                if (c.Visible) cols.Add(c);
            // The Columns collection is in Index order, which differs from screen order once
            // columns are reordered; cells are still read by c.Index.
            cols.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            return cols;
        }

        private static void DrawRow(Graphics g, Font font, StringFormat sf, List<DataGridViewColumn> cols, float total,
                                    Rectangle m, float y, float h, Func<DataGridViewColumn, string> text, bool header)
        {
            float x = m.Left;
            foreach (DataGridViewColumn c in cols)
            {
                // For example, widths 100 and 160 on a 650-wide margin give 250 and 400; total is
                // a float, so fractions are kept.
                RectangleF cell = new RectangleF(x, y, m.Width * c.Width / total, h);
                if (header) g.FillRectangle(Brushes.Gainsboro, cell);
                g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                // The text is inset 2 pixels on each side.
                g.DrawString(text(c), font, Brushes.Black, new RectangleF(cell.X + 2, cell.Y, cell.Width - 4, cell.Height), sf);
                x += cell.Width;
            }
        }
    }
}
