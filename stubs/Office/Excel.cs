// Stand-in for Microsoft Office interop (Microsoft.Office.Interop.Excel). It is not Excel: a workbook (.xlsx) is read
// through ClosedXML (cells, styles, sheets) and DocumentFormat.OpenXml (drawings, charts, filters, sort state, names),
// and each property answers what the file holds. Only the members ExcelAssist uses exist. Nothing is ever saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using Microsoft.Office.Stub;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Application keeps a Workbooks list. Its Open loads the file twice, once into a ClosedXML
    /// workbook and once into a read-only OpenXml package. It then builds one Worksheet per
    /// ClosedXML sheet, each paired with its worksheet part, and makes the new workbook active. A
    /// Range is only a sheet plus four 1-based bounds; most of its getters run a function over its
    /// cells, rows or columns through Same, giving the shared value or DBNull when they differ.
    /// Shapes, charts, filters, sort state and defined names are read from the package XML rather
    /// than from ClosedXML. Closing a workbook disposes both readers, makes the last still-open
    /// workbook active and clears ActiveChart.
    /// </summary>
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }
    public enum XlSearchDirection { xlNext = 1 }
    public enum XlSortOrder { xlAscending = 1, xlDescending = 2 }
    public enum XlChartType
    {
        xlArea = 1, xlLine = 4, xlPie = 5, xlColumnClustered = 51, xlColumnStacked = 52, xlColumnStacked100 = 53,
        xl3DColumnClustered = 54, xlBarClustered = 57, xlBarStacked = 58, xlBarStacked100 = 59, xl3DBarClustered = 60,
        xlLineStacked = 63, xlLineStacked100 = 64, xlLineMarkers = 65, xlPieExploded = 69, xlCylinderBarClustered = 95,
        xlCylinderColClustered = 98, xlConeColClustered = 105, xlPyramidColClustered = 112, xl3DColumn = -4100,
        xl3DPie = -4102, xlDoughnut = -4120, xlRadar = -4151, xlXYScatter = -4169
    }

    public class Application
    {
        internal Workbook activeWorkbook;
        internal Chart activeChart;

        /// <summary>
        /// No Excel process is started here, unlike the interop Application, which launches Excel;
        /// the object only tracks the workbooks opened through it.
        /// </summary>
        public Application() { Workbooks = new Workbooks(this); }
        /// <summary>
        /// Visible is only stored, since there is no window; in Excel, setting it to true shows the
        /// application window.
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>Answers Excel 2007's version, the first to read .xlsx.</summary>
        public string Version { get { return "12.0"; } }
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get { return activeWorkbook; } }
        public Chart ActiveChart { get { return activeChart; } }
        public Window ActiveWindow { get { return activeWorkbook == null ? null : new Window(activeWorkbook.active); } }
        /// <summary>
        /// Quit only closes the workbooks held here, whereas in Excel it ends the application
        /// process.
        /// </summary>
        public void Quit() { Workbooks.Close(); }
    }

    public class Workbooks
    {
        private readonly Application app;
        private readonly List<Workbook> open = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }

        /// <summary>
        /// Every argument but Filename is ignored, so a Password does not open an encrypted
        /// workbook and ReadOnly changes nothing. The file must also be an Open XML package that
        /// ClosedXML can read, whereas Excel also opens .xls and .csv files.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null,
            object Local = null, object CorruptLoad = null)
        {
            var wb = new Workbook(app, Filename);
            open.Add(wb);
            app.activeWorkbook = wb;
            return wb;
        }

        public Workbook _Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null)
        {
            return Open(Filename);
        }

        public void Close()
        {
            foreach (var wb in open.ToList()) wb.Close(false);
        }

        internal void Closed(Workbook wb)
        {
            open.Remove(wb);
            if (app.activeWorkbook == wb) app.activeWorkbook = open.LastOrDefault();
            app.activeChart = null;
        }
    }

    public class Workbook
    {
        internal readonly Application app;
        internal XLWorkbook xl;
        internal SpreadsheetDocument pkg;
        internal Worksheet active;
        private readonly List<Worksheet> sheets;

        internal Workbook(Application app, string fileName)
        {
            this.app = app;
            xl = new XLWorkbook(Ox.Load(fileName));
            pkg = SpreadsheetDocument.Open(Ox.Load(fileName), false);
            var wbXml = Ox.Xml(pkg.WorkbookPart);
            var ids = Ox.Cs(Ox.C(wbXml, "sheets"), "sheet").ToDictionary(s => Ox.A(s, "name"), s => Ox.R(s));
            sheets = xl.Worksheets.Select(ws =>
            {
                string id;
                var part = ids.TryGetValue(ws.Name, out id) ? pkg.WorkbookPart.GetPartById(id) as WorksheetPart : null;
                return new Worksheet(this, ws, part);
            }).ToList();
            active = sheets.FirstOrDefault(s => s.ws.TabActive) ?? sheets.FirstOrDefault();
            int localId = 0;
            var sheetNames = Ox.Cs(Ox.C(wbXml, "sheets"), "sheet").Select(s => Ox.A(s, "name")).ToList();
            names = Ox.Cs(Ox.C(wbXml, "definedNames"), "definedName").Select(n =>
            {
                string name = Ox.A(n, "name") ?? "";
                if (name.StartsWith("_xlnm.")) name = name.Substring(6);
                string local = Ox.A(n, "localSheetId");
                if (local != null && int.TryParse(local, out localId) && localId < sheetNames.Count) name = sheetNames[localId] + "!" + name;
                return (Name)new DefinedName(name);
            }).ToList();
        }

        private readonly List<Name> names;
        public Sheets Worksheets { get { return new Sheets(sheets); } }
        public Names Names { get { return new Names(names); } }

        /// <summary>
        /// SaveChanges and Filename are ignored and nothing is written; in Excel, SaveChanges set
        /// to true saves the workbook, under Filename when one is given.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (xl == null) return;
            xl.Dispose();
            pkg.Dispose();
            xl = null;
            app.Workbooks.Closed(this);
        }

        /// <summary>Excel's colour number (BGR) of a ClosedXML colour; automatic is black for fonts and borders, white for fills.</summary>
        internal double Color(XLColor c, bool fill)
        {
            System.Drawing.Color rgb;
            if (c == null || !c.HasValue) return fill ? 16777215 : 0;
            if (c.ColorType == XLColorType.Theme)
            {
                rgb = xl.Theme.ResolveThemeColor(c.ThemeColor).Color;
                if (c.ThemeTint != 0)
                {
                    double l = rgb.GetBrightness();
                    l = c.ThemeTint < 0 ? l * (1 + c.ThemeTint) : l * (1 - c.ThemeTint) + c.ThemeTint;
                    rgb = FromHsl(rgb.GetHue(), rgb.GetSaturation(), l);
                }
            }
            else if (c.ColorType == XLColorType.Indexed)
            {
                if (c.Indexed == 64 || !XLColor.IndexedColors.ContainsKey(c.Indexed)) return fill ? 16777215 : 0;
                rgb = XLColor.IndexedColors[c.Indexed].Color;
            }
            else rgb = c.Color;
            return Ox.Bgr(rgb.R, rgb.G, rgb.B);
        }

        private static System.Drawing.Color FromHsl(double h, double s, double l)
        {
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
            Func<double, int> ch = t =>
            {
                t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;
                double v = t < 1 / 6.0 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - t) * 6 : p;
                return (int)Math.Round(v * 255);
            };
            h /= 360;
            return System.Drawing.Color.FromArgb(ch(h + 1 / 3.0), ch(h), ch(h - 1 / 3.0));
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> list;
        internal Sheets(List<Worksheet> list) { this.list = list; }
        public object this[object Index]
        {
            get
            {
                var name = Index as string;
                // A sheet name that is not found throws InvalidOperationException from First here,
                // where Excel raises a COM error.
                if (name != null) return list.First(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                return list[Convert.ToInt32(Index) - 1];
            }
        }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Worksheet
    {
        internal readonly Workbook wb;
        internal readonly IXLWorksheet ws;
        internal readonly XElement xml;
        private readonly WorksheetPart part;

        internal Worksheet(Workbook wb, IXLWorksheet ws, WorksheetPart part)
        {
            this.wb = wb;
            this.ws = ws;
            this.part = part;
            xml = Ox.Xml(part);
        }

        public string Name { get { return ws.Name; } }
        public Application Application { get { return wb.app; } }
        public void Activate() { wb.active = this; wb.app.activeWorkbook = wb; }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var a = Address(Cell1);
            if (Cell2 == null || Cell2 is System.Reflection.Missing) return new Range(this, a[0], a[1], a[2], a[3]);
            var b = Address(Cell2);
            return new Range(this, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
        }

        /// <summary>Row1, column1, row2, column2 of an A1 reference ("B3", "A1:C4", "A:A", "2:2") or of a defined name.</summary>
        private int[] Address(object cell)
        {
            var r = cell as Range;
            if (r != null) return new[] { r.r1, r.c1, r.r2, r.c2 };
            string s = (cell as string ?? throw new ArgumentException("Not a cell reference.")).Replace("$", "").Trim();
            if (s.Contains("!")) s = s.Substring(s.LastIndexOf('!') + 1);
            IXLRange named = null;
            try { named = s.Length > 0 && !char.IsDigit(s[s.Length - 1]) && !s.Contains(":") ? ws.Workbook.NamedRanges.NamedRange(s)?.Ranges.FirstOrDefault() : null; }
            catch { }
            if (named != null)
                return new[] { named.RangeAddress.FirstAddress.RowNumber, named.RangeAddress.FirstAddress.ColumnNumber,
                               named.RangeAddress.LastAddress.RowNumber, named.RangeAddress.LastAddress.ColumnNumber };
            var parts = s.Split(':');
            if (parts.Length > 2 || s.Length == 0) throw new ArgumentException("Bad cell reference: " + s);
            var p = parts.Select(Cell).ToList();
            var q = p[p.Count - 1];
            return new[] { p[0][0] == 0 ? 1 : p[0][0], p[0][1] == 0 ? 1 : p[0][1],
                           q[0] == 0 ? XLHelper.MaxRowNumber : q[0], q[1] == 0 ? XLHelper.MaxColumnNumber : q[1] };
        }

        private static int[] Cell(string s)
        {
            int i = 0, col = 0, row = 0;
            while (i < s.Length && char.IsLetter(s[i])) col = col * 26 + (char.ToUpperInvariant(s[i++]) - 'A' + 1);
            if (i < s.Length && !int.TryParse(s.Substring(i), out row)) throw new ArgumentException("Bad cell reference: " + s);
            if (col == 0 && row == 0) throw new ArgumentException("Bad cell reference: " + s);
            return new[] { row, col };
        }

        public Range Cells { get { return new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }

        public Shapes Shapes
        {
            get
            {
                var list = new List<Shape>();
                var dp = part == null ? null : part.DrawingsPart;
                var dr = Ox.Xml(dp);
                if (dr != null)
                    foreach (var anchor in dr.Elements())
                    {
                        var sh = anchor.Elements().FirstOrDefault(e => e.Name.LocalName != "from" && e.Name.LocalName != "to"
                            && e.Name.LocalName != "pos" && e.Name.LocalName != "ext" && e.Name.LocalName != "clientData");
                        if (sh != null && sh.Name.LocalName == "AlternateContent") sh = Ox.C(sh, "Choice")?.Elements().FirstOrDefault();
                        if (sh != null) list.Add(new Shape(this, sh, dp));
                    }
                list.AddRange(ws.CellsUsed(XLCellsUsedOptions.All).Where(c => c.HasComment).Select(c => new Shape(this, null, null)));   // comments are shapes too
                return new Shapes(list);
            }
        }

        /// <summary>The sheet's AutoFilter, or null when it has none.</summary>
        public AutoFilter AutoFilter
        {
            get
            {
                var af = Ox.C(xml, "autoFilter");
                return af == null ? null : new AutoFilter(this, af);
            }
        }

        /// <summary>The sort state saved with the sheet (or with its AutoFilter).</summary>
        public Sort Sort
        {
            get { return new Sort(this, Ox.C(xml, "sortState") ?? Ox.P(xml, "autoFilter", "sortState")); }
        }

        /// <summary>Excel's ColumnWidth (characters of the Normal font's digit) from the width saved in the file.</summary>
        internal double ColumnWidth(int col)
        {
            var f = wb.xl.Style.Font;
            string font = f.FontName ?? "";
            double px = Math.Round(f.FontSize * 96 / 72);
            bool cjk = font.Any(ch => ch > 0x2E80) || new[] { "SimSun", "NSimSun", "SimHei", "DengXian", "Microsoft YaHei", "KaiTi", "FangSong" }.Contains(font);
            double mdw = cjk ? Math.Round(px / 2, MidpointRounding.AwayFromZero)
                : Math.Floor(px * (font == "Arial" ? 0.556 : font.StartsWith("Times") ? 0.5 : 0.507));
            if (mdw < 1) mdw = 7;
            var c = Ox.Cs(Ox.C(xml, "cols"), "col").FirstOrDefault(e => Ox.I(Ox.A(e, "min"), 0) <= col && col <= Ox.I(Ox.A(e, "max"), 0));
            double pixels;
            if (c != null && Ox.A(c, "hidden") == "1") return 0;
            if (c != null && Ox.A(c, "width") != null)
            {
                double w = double.Parse(Ox.A(c, "width"), CultureInfo.InvariantCulture);
                pixels = Math.Truncate((256 * w + Math.Truncate(128 / mdw)) / 256 * mdw);
            }
            else
            {
                var fmt = Ox.C(xml, "sheetFormatPr");
                string dflt = Ox.A(fmt, "defaultColWidth");
                if (dflt != null)
                    pixels = Math.Truncate((256 * double.Parse(dflt, CultureInfo.InvariantCulture) + Math.Truncate(128 / mdw)) / 256 * mdw);
                else
                    pixels = Math.Ceiling((Ox.I(Ox.A(fmt, "baseColWidth"), 8) * mdw + 5) / 8) * 8;
            }
            return Math.Max(0, Math.Truncate((pixels - 5) / mdw * 100 + 0.5) / 100);
        }
    }

    public class Range
    {
        internal readonly Worksheet sheet;
        internal readonly int r1, c1, r2, c2;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            this.sheet = sheet; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
        }

        /// <summary>The cells to look at: all of them, or for very large ranges the used ones and the first.</summary>
        internal IEnumerable<IXLCell> Each()
        {
            if ((long)(r2 - r1 + 1) * (c2 - c1 + 1) <= 100000)
                return sheet.ws.Range(r1, c1, r2, c2).Cells(false);
            return new[] { sheet.ws.Cell(r1, c1) }.Concat(sheet.ws.Range(r1, c1, r2, c2).CellsUsed(XLCellsUsedOptions.All));
        }

        /// <summary>The value when every cell agrees, else null as Excel answers it (DBNull).</summary>
        internal object Same<T>(IEnumerable<T> items, Func<T, object> f)
        {
            object first = null;
            bool any = false;
            foreach (var it in items)
            {
                var v = f(it);
                if (!any) { first = v; any = true; }
                else if (!Equals(first, v)) return DBNull.Value;
            }
            return first;
        }

        internal object Same(Func<IXLCell, object> f) { return Same(Each(), f); }

        private IXLCell First { get { return sheet.ws.Cell(r1, c1); } }

        public Range Cells { get { return this; } }
        public int Row { get { return r1; } }
        public int Column { get { return c1; } }
        public Font Font { get { return new Font(this); } }
        public Borders Borders { get { return new Borders(this); } }
        public Interior Interior { get { return new Interior(this); } }

        /// <summary>The cell's comment, or null when it has none (as Excel answers).</summary>
        public Comment Comment { get { return First.HasComment ? new Comment(First.Comment) : null; } }

        /// <summary>The value as shown, formatted by its number format (ExcelNumberFormat, the formatter ClosedXML uses).</summary>
        public object Text { get { return Same(c => Shown(c)); } }

        /// <summary>
        /// Unlike Excel's Text, the result is not cut to the column's width: where Excel shows "#"
        /// marks for a number too wide for its column, the full formatted number is returned.
        /// </summary>
        private static string Shown(IXLCell c)
        {
            var v = c.Value;
            if (v is string) return (string)v;
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            string code = LocalFormat(c.Style.NumberFormat).Replace("G/通用格式", "General").Replace("[红色]", "[Red]");
            if (string.IsNullOrEmpty(c.Style.NumberFormat.Format)) code = code.Replace("￥", "\"￥\"");   // built-in: quote the literal
            try
            {
                var nf = new ExcelNumberFormat.NumberFormat(code);
                if (nf.IsValid) return nf.Format(v, CultureInfo.InvariantCulture);
            }
            catch { }
            return c.GetFormattedString();
        }

        public object Formula
        {
            get
            {
                if (r1 == r2 && c1 == c2) return FormulaOf(First);
                var a = Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++) a.SetValue(FormulaOf(sheet.ws.Cell(r, c)), r - r1 + 1, c - c1 + 1);
                return a;
            }
        }

        private static string FormulaOf(IXLCell c)
        {
            if (c.HasFormula) return "=" + c.FormulaA1;
            var v = c.Value;
            if (v is DateTime) return ((DateTime)v).ToOADate().ToString(CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is double) return ((double)v).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "";
        }

        public object RowHeight
        {
            get
            {
                // Only the first 100000 rows of the range are compared, so a taller range whose
                // later rows differ can still get one height here; Excel checks every row.
                return Same(Enumerable.Range(r1, Math.Min(r2 - r1 + 1, 100000)), r =>
                {
                    var row = sheet.ws.Row(r);
                    return (object)(row.IsHidden ? 0.0 : row.Height);
                });
            }
        }

        public object ColumnWidth
        {
            get { return Same(Enumerable.Range(c1, c2 - c1 + 1), c => (object)sheet.ColumnWidth(c)); }
        }

        /// <summary>The number format as Chinese Excel shows it in NumberFormatLocal (built-in formats by id, "G/通用格式" for General).</summary>
        public object NumberFormatLocal { get { return Same(c => LocalFormat(c.Style.NumberFormat)); } }

        private static readonly Dictionary<int, string> BuiltIn = new Dictionary<int, string>
        {
            {0, "G/通用格式"}, {1, "0"}, {2, "0.00"}, {3, "#,##0"}, {4, "#,##0.00"}, {5, "￥#,##0;￥-#,##0"},
            {6, "￥#,##0;[红色]￥-#,##0"}, {7, "￥#,##0.00;￥-#,##0.00"}, {8, "￥#,##0.00;[红色]￥-#,##0.00"}, {9, "0%"},
            {10, "0.00%"}, {11, "0.00E+00"}, {12, "# ?/?"}, {13, "# ??/??"}, {14, "yyyy/m/d"}, {15, "d-mmm-yy"},
            {16, "d-mmm"}, {17, "mmm-yy"}, {18, "h:mm AM/PM"}, {19, "h:mm:ss AM/PM"}, {20, "h:mm"}, {21, "h:mm:ss"},
            {22, "yyyy/m/d h:mm"}, {37, "#,##0 ;(#,##0)"}, {38, "#,##0 ;[红色](#,##0)"}, {39, "#,##0.00;(#,##0.00)"},
            {40, "#,##0.00;[红色](#,##0.00)"}, {45, "mm:ss"}, {46, "[h]:mm:ss"}, {47, "mm:ss.0"}, {48, "##0.0E+0"}, {49, "@"}
        };

        private static string LocalFormat(IXLNumberFormat nf)
        {
            string f = nf.Format;
            if (string.IsNullOrEmpty(f))
            {
                string s;
                return BuiltIn.TryGetValue(nf.NumberFormatId, out s) ? s : BuiltIn[0];
            }
            if (f == "General") return BuiltIn[0];
            return f.Replace("[Red]", "[红色]").Replace("[Black]", "[黑色]").Replace("[Blue]", "[蓝色]").Replace("[Green]", "[绿色]");
        }

        public object HorizontalAlignment
        {
            get
            {
                return Same(c =>
                {
                    switch (c.Style.Alignment.Horizontal)
                    {
                        case XLAlignmentHorizontalValues.Left: return -4131;
                        case XLAlignmentHorizontalValues.Center: return -4108;
                        case XLAlignmentHorizontalValues.Right: return -4152;
                        case XLAlignmentHorizontalValues.Fill: return 5;
                        case XLAlignmentHorizontalValues.Justify: return -4130;
                        case XLAlignmentHorizontalValues.CenterContinuous: return 7;
                        case XLAlignmentHorizontalValues.Distributed: return -4117;
                        default: return (object)1;
                    }
                });
            }
        }

        public object VerticalAlignment
        {
            get
            {
                return Same(c =>
                {
                    switch (c.Style.Alignment.Vertical)
                    {
                        case XLAlignmentVerticalValues.Top: return -4160;
                        case XLAlignmentVerticalValues.Center: return -4108;
                        case XLAlignmentVerticalValues.Justify: return -4130;
                        case XLAlignmentVerticalValues.Distributed: return -4117;
                        default: return (object)-4107;
                    }
                });
            }
        }

        /// <summary>The next used cell (by rows) whose text contains What, or null. Only xlPart, xlByRows matching.</summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            // With After omitted, the search starts at the range's first used cell, so that cell
            // is found first; Excel starts after the upper-left cell and reaches it last. LookIn,
            // LookAt, SearchOrder, MatchByte and SearchFormat are ignored, so a formula cell is
            // matched on its formula text.
            string what = Convert.ToString(What);
            bool matchCase = MatchCase is bool && (bool)MatchCase;
            var cells = sheet.ws.Range(r1, c1, r2, c2).CellsUsed().OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber).ToList();
            if ((int)SearchDirection == 2) cells.Reverse();   // xlPrevious
            var after = After as Range;
            int start = after == null ? 0 : cells.FindIndex(c => c.Address.RowNumber == after.r1 && c.Address.ColumnNumber == after.c1) + 1;
            for (int i = 0; i < cells.Count; i++)
            {
                var c = cells[(start + i) % cells.Count];
                string text = c.HasFormula ? c.FormulaA1 : c.GetString();
                if (text.IndexOf(what, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0)
                    return new Range(sheet, c.Address.RowNumber, c.Address.ColumnNumber, c.Address.RowNumber, c.Address.ColumnNumber);
            }
            return null;
        }

        /// <summary>Sets the value in memory only; the stand-in never writes the file.</summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            // The value is put into each cell as it is, so a 2-D array is not spread over the
            // cells as Excel does when a range's Value gets an array. RangeValueDataType is
            // ignored.
            foreach (var c in sheet.ws.Range(r1, c1, r2, c2).Cells(false)) c.Value = value;
        }
    }

    public class Font
    {
        private readonly Range r;
        internal Font(Range r) { this.r = r; }
        public object Name { get { return r.Same(c => c.Style.Font.FontName); } }
        public object Size { get { return r.Same(c => c.Style.Font.FontSize); } }
        public object Color { get { return r.Same(c => r.sheet.wb.Color(c.Style.Font.FontColor, false)); } }
        public object Bold { get { return r.Same(c => c.Style.Font.Bold); } }
        public object Italic { get { return r.Same(c => c.Style.Font.Italic); } }
        public object Strikethrough { get { return r.Same(c => c.Style.Font.Strikethrough); } }
        public object Superscript { get { return r.Same(c => c.Style.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Superscript); } }
        public object Subscript { get { return r.Same(c => c.Style.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Subscript); } }

        /// <summary>Excel's XlUnderlineStyle number: none -4142, single 2, double -4119, single accounting 4, double accounting 5.</summary>
        public object Underline
        {
            get
            {
                return r.Same(c =>
                {
                    switch (c.Style.Font.Underline)
                    {
                        case XLFontUnderlineValues.Single: return 2;
                        case XLFontUnderlineValues.Double: return -4119;
                        case XLFontUnderlineValues.SingleAccounting: return 4;
                        case XLFontUnderlineValues.DoubleAccounting: return 5;
                        default: return (object)-4142;
                    }
                });
            }
        }

        /// <summary>The style name in English ("Regular", "Bold", "Italic", "Bold Italic"); Office gives the font's own, localised name.</summary>
        public object FontStyle
        {
            get
            {
                return r.Same(c => c.Style.Font.Bold ? (c.Style.Font.Italic ? "Bold Italic" : "Bold") : c.Style.Font.Italic ? "Italic" : "Regular");
            }
        }
    }

    public class Borders
    {
        private readonly Range r;
        internal Borders(Range r) { this.r = r; }
        public Border this[XlBordersIndex Index] { get { return new Border(r, Index); } }
    }

    public class Border
    {
        private readonly Range r;
        private readonly XlBordersIndex edge;
        internal Border(Range r, XlBordersIndex edge) { this.r = r; this.edge = edge; }

        /// <summary>The edge's colour (BGR). A cell without a line on that side shows its neighbour's line, else 0.</summary>
        public object Color
        {
            get
            {
                var ws = r.sheet.ws;
                bool horizontal = edge == XlBordersIndex.xlEdgeTop || edge == XlBordersIndex.xlEdgeBottom;
                int fixedAt = edge == XlBordersIndex.xlEdgeTop ? r.r1 : edge == XlBordersIndex.xlEdgeBottom ? r.r2 : edge == XlBordersIndex.xlEdgeLeft ? r.c1 : r.c2;
                int from = horizontal ? r.c1 : r.r1, to = Math.Min(horizontal ? r.c2 : r.r2, from + 100000);
                return r.Same(Enumerable.Range(from, to - from + 1), i =>
                {
                    int row = horizontal ? fixedAt : i, col = horizontal ? i : fixedAt;
                    var b = ws.Cell(row, col).Style.Border;
                    XLBorderStyleValues style; XLColor color;
                    switch (edge)
                    {
                        case XlBordersIndex.xlEdgeTop: style = b.TopBorder; color = b.TopBorderColor; break;
                        case XlBordersIndex.xlEdgeBottom: style = b.BottomBorder; color = b.BottomBorderColor; break;
                        case XlBordersIndex.xlEdgeLeft: style = b.LeftBorder; color = b.LeftBorderColor; break;
                        default: style = b.RightBorder; color = b.RightBorderColor; break;
                    }
                    if (style == XLBorderStyleValues.None)
                    {
                        int nr = row + (edge == XlBordersIndex.xlEdgeTop ? -1 : edge == XlBordersIndex.xlEdgeBottom ? 1 : 0);
                        int nc = col + (edge == XlBordersIndex.xlEdgeLeft ? -1 : edge == XlBordersIndex.xlEdgeRight ? 1 : 0);
                        if (nr < 1 || nc < 1 || nr > XLHelper.MaxRowNumber || nc > XLHelper.MaxColumnNumber) return (object)0.0;
                        var n = ws.Cell(nr, nc).Style.Border;
                        switch (edge)
                        {
                            case XlBordersIndex.xlEdgeTop: style = n.BottomBorder; color = n.BottomBorderColor; break;
                            case XlBordersIndex.xlEdgeBottom: style = n.TopBorder; color = n.TopBorderColor; break;
                            case XlBordersIndex.xlEdgeLeft: style = n.RightBorder; color = n.RightBorderColor; break;
                            default: style = n.LeftBorder; color = n.LeftBorderColor; break;
                        }
                        if (style == XLBorderStyleValues.None) return 0.0;
                    }
                    return r.sheet.wb.Color(color, false);
                });
            }
        }
    }

    public class Interior
    {
        private readonly Range r;
        internal Interior(Range r) { this.r = r; }

        /// <summary>The fill colour (BGR); 16777215 (white) when the cell has no fill.</summary>
        public object Color
        {
            get
            {
                return r.Same(c => c.Style.Fill.PatternType == XLFillPatternValues.None
                    ? 16777215.0 : r.sheet.wb.Color(c.Style.Fill.BackgroundColor, true));
            }
        }
    }

    public class Comment
    {
        private readonly IXLComment c;
        internal Comment(IXLComment c) { this.c = c; }

        /// <summary>Returns the comment's whole text (author line included, as saved); inserting text is not supported.</summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            if (Text is string && ((string)Text).Length > 0) throw new NotSupportedException("The Excel stand-in does not edit comments.");
            return c.Text;
        }
    }

    public class Shapes
    {
        private readonly List<Shape> list;
        internal Shapes(List<Shape> list) { this.list = list; }
        public int Count { get { return list.Count; } }
        /// <summary>
        /// Only a 1-based number is accepted here; Excel's Shapes.Item also takes a shape's name.
        /// </summary>
        public Shape Item(object Index) { return list[Convert.ToInt32(Index) - 1]; }
    }

    public class Shape
    {
        private readonly Worksheet sheet;
        private readonly XElement x;
        private readonly DrawingsPart dp;
        internal Shape(Worksheet sheet, XElement x, DrawingsPart dp) { this.sheet = sheet; this.x = x; this.dp = dp; }

        public MsoShapeType Type
        {
            get
            {
                if (x == null) return MsoShapeType.msoComment;
                switch (x.Name.LocalName)
                {
                    case "pic": return MsoShapeType.msoPicture;
                    case "grpSp": return MsoShapeType.msoGroup;
                    case "cxnSp": return MsoShapeType.msoLine;
                    case "graphicFrame": return ChartXml() != null ? MsoShapeType.msoChart : MsoShapeType.msoEmbeddedOLEObject;
                    default:
                        return Ox.A(Ox.P(x, "nvSpPr", "cNvSpPr"), "txBox") == "1" ? MsoShapeType.msoTextBox : MsoShapeType.msoAutoShape;
                }
            }
        }

        private XElement ChartXml()
        {
            var c = x.Descendants().FirstOrDefault(e => e.Name.LocalName == "chart" && Ox.R(e) != null);
            return c == null ? null : Ox.Xml(dp.GetPartById(Ox.R(c)));
        }

        /// <summary>Selecting a chart makes it the application's ActiveChart.</summary>
        public void Select(object Replace = null)
        {
            var xml = x == null || x.Name.LocalName != "graphicFrame" ? null : ChartXml();
            sheet.wb.app.activeChart = xml == null ? null : new Chart(xml);
        }
    }

    public class Chart
    {
        private readonly XElement xml;
        internal Chart(XElement xml) { this.xml = xml; }

        /// <summary>The type of the chart's first plot, read from the chart part; xlColumnClustered when not recognised.</summary>
        public XlChartType ChartType
        {
            get
            {
                var plot = xml.Descendants().FirstOrDefault(e => e.Name.LocalName == "plotArea");
                var t = plot == null ? null : plot.Elements().FirstOrDefault(e => e.Name.LocalName.EndsWith("Chart"));
                if (t == null) return XlChartType.xlColumnClustered;
                string grouping = Ox.A(Ox.C(t, "grouping"), "val") ?? "clustered";
                bool bar = Ox.A(Ox.C(t, "barDir"), "val") == "bar";
                switch (t.Name.LocalName)
                {
                    case "barChart":
                        if (grouping == "stacked") return bar ? XlChartType.xlBarStacked : XlChartType.xlColumnStacked;
                        if (grouping == "percentStacked") return bar ? XlChartType.xlBarStacked100 : XlChartType.xlColumnStacked100;
                        return bar ? XlChartType.xlBarClustered : XlChartType.xlColumnClustered;
                    case "bar3DChart":
                        string shape = Ox.A(Ox.C(t, "shape"), "val") ?? Ox.A(t.Descendants().FirstOrDefault(e => e.Name.LocalName == "shape"), "val") ?? "box";
                        if (grouping == "standard") return XlChartType.xl3DColumn;
                        if (shape == "cylinder") return bar ? XlChartType.xlCylinderBarClustered : XlChartType.xlCylinderColClustered;
                        if (shape == "cone") return XlChartType.xlConeColClustered;
                        if (shape.StartsWith("pyramid")) return XlChartType.xlPyramidColClustered;
                        return bar ? XlChartType.xl3DBarClustered : XlChartType.xl3DColumnClustered;
                    case "lineChart":
                    case "line3DChart":
                        grouping = Ox.A(Ox.C(t, "grouping"), "val") ?? "standard";
                        if (grouping == "stacked") return XlChartType.xlLineStacked;
                        if (grouping == "percentStacked") return XlChartType.xlLineStacked100;
                        bool markers = Ox.Cs(t, "ser").Any(s => Ox.A(Ox.P(s, "marker", "symbol"), "val") != "none")
                                       && Ox.A(Ox.C(t, "marker"), "val") != "0";
                        return markers ? XlChartType.xlLineMarkers : XlChartType.xlLine;
                    case "pieChart":
                        return t.Descendants().Any(e => e.Name.LocalName == "explosion" && Ox.I(Ox.A(e, "val"), 0) > 0) ? XlChartType.xlPieExploded : XlChartType.xlPie;
                    case "pie3DChart": return XlChartType.xl3DPie;
                    case "doughnutChart": return XlChartType.xlDoughnut;
                    case "areaChart": return XlChartType.xlArea;
                    case "scatterChart": return XlChartType.xlXYScatter;
                    case "radarChart": return XlChartType.xlRadar;
                }
                return XlChartType.xlColumnClustered;
            }
        }
    }

    public class Window
    {
        private readonly Worksheet sheet;
        internal Window(Worksheet sheet) { this.sheet = sheet; }
        /// <summary>
        /// This property is read-only here, whereas in Excel DisplayGridlines can also be set to
        /// show or hide the grid.
        /// </summary>
        public bool DisplayGridlines { get { return sheet == null || sheet.ws.ShowGridLines; } }
    }

    public class AutoFilter
    {
        private readonly XElement af;
        internal AutoFilter(Worksheet sheet, XElement af) { this.af = af; }

        /// <summary>True when some column of the filter has criteria.</summary>
        public bool FilterMode { get { return Ox.Cs(af, "filterColumn").Any(fc => fc.HasElements); } }

        /// <summary>Filters[i] is the i-th column of the filtered range (1-based).</summary>
        public Filters Filters { get { return new Filters(af); } }
    }

    public class Filters
    {
        private readonly XElement af;
        internal Filters(XElement af) { this.af = af; }
        public Filter this[int Index]
        {
            get
            {
                return new Filter(Ox.Cs(af, "filterColumn").FirstOrDefault(fc => Ox.I(Ox.A(fc, "colId"), -1) == Index - 1));
            }
        }
    }

    public class Filter
    {
        private readonly List<object> criteria = new List<object>();

        internal Filter(XElement fc)
        {
            var vals = Ox.C(fc, "filters");
            var custom = Ox.C(fc, "customFilters");
            if (vals != null)
            {
                var list = Ox.Cs(vals, "filter").Select(f => "=" + Ox.A(f, "val")).ToList();
                if (Ox.A(vals, "blank") == "1") list.Add("=");
                if (list.Count > 2) criteria.Add(list.ToArray());
                else criteria.AddRange(list);
            }
            else if (custom != null)
            {
                var ops = new Dictionary<string, string> { { "equal", "=" }, { "lessThan", "<" }, { "lessThanOrEqual", "<=" },
                    { "notEqual", "<>" }, { "greaterThanOrEqual", ">=" }, { "greaterThan", ">" } };
                foreach (var f in Ox.Cs(custom, "customFilter"))
                {
                    string op;
                    criteria.Add((ops.TryGetValue(Ox.A(f, "operator") ?? "equal", out op) ? op : "=") + Ox.A(f, "val"));
                }
            }
        }

        /// <summary>The first criterion ("=value"); throws when the column is not filtered, as Excel does.</summary>
        public object Criteria1 { get { return At(0); } }

        /// <summary>The second criterion; throws when there is none, as Excel does.</summary>
        public object Criteria2 { get { return At(1); } }

        private object At(int i)
        {
            if (i >= criteria.Count) throw new InvalidOperationException("Application-defined or object-defined error.");
            return criteria[i];
        }
    }

    public class Sort
    {
        private readonly Worksheet sheet;
        private readonly XElement state;
        internal Sort(Worksheet sheet, XElement state) { this.sheet = sheet; this.state = state; }

        /// <summary>The range last sorted; throws when the file holds no sort state.</summary>
        public Range Rng
        {
            get
            {
                if (state == null) throw new InvalidOperationException("Application-defined or object-defined error.");
                return sheet.get_Range(Ox.A(state, "ref"));
            }
        }

        public SortFields SortFields { get { return new SortFields(Ox.Cs(state, "sortCondition").ToList()); } }
    }

    public class SortFields
    {
        private readonly List<XElement> list;
        internal SortFields(List<XElement> list) { this.list = list; }
        public int Count { get { return list.Count; } }
        public SortField this[object Index] { get { return new SortField(list[Convert.ToInt32(Index) - 1]); } }
    }

    public class SortField
    {
        private readonly XElement x;
        internal SortField(XElement x) { this.x = x; }
        public XlSortOrder Order { get { return Ox.A(x, "descending") == "1" || Ox.A(x, "descending") == "true" ? XlSortOrder.xlDescending : XlSortOrder.xlAscending; } }
    }

    public class Names
    {
        private readonly List<Name> list;
        internal Names(List<Name> list) { this.list = list; }
        public int Count { get { return list.Count; } }
        /// <summary>
        /// IndexLocal and RefersTo are ignored, so a name is found only by Index, as a name or a
        /// 1-based number. Excel can also look a name up by its local name or by what it refers to.
        /// </summary>
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            var s = Index as string;
            return s != null ? list.First(n => string.Equals(n.Name, s, StringComparison.OrdinalIgnoreCase)) : list[Convert.ToInt32(Index) - 1];
        }
    }

    /// <summary>An interface as in the interop assembly (a class may not have a member named like itself).</summary>
    public interface Name
    {
        string Name { get; }
    }

    internal class DefinedName : Name
    {
        internal DefinedName(string name) { Name = name; }
        public string Name { get; private set; }
    }
}
