// Stand-in for Microsoft Office interop (Microsoft.Office.Interop.Word). It is not Word: a document (.docx) is read
// through DocumentFormat.OpenXml, its text and formatting (styles, defaults and direct formatting resolved) are laid out
// as Word's Range.Text would show them, and each property answers what the file holds. Only the members WordAssist
// uses exist. Nothing is ever saved: Find/Replace and Range.Text changes stay in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using Microsoft.Office.Stub;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
    public enum WdReplace { wdReplaceAll = 2 }
    public enum WdFindWrap { wdFindContinue = 1 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
    public enum WdColor { wdColorAutomatic = -16777216, wdColorRed = 255, wdColorGreen = 32768, wdColorYellow = 65535, wdColorBlue = 16711680 }
    public enum WdUnderline
    {
        wdUnderlineNone = 0, wdUnderlineSingle = 1, wdUnderlineWords = 2, wdUnderlineDouble = 3, wdUnderlineDotted = 4,
        wdUnderlineThick = 6, wdUnderlineDash = 7, wdUnderlineDotDash = 9, wdUnderlineDotDotDash = 10, wdUnderlineWavy = 11,
        wdUnderlineDottedHeavy = 20, wdUnderlineDashHeavy = 23, wdUnderlineDotDashHeavy = 25, wdUnderlineDotDotDashHeavy = 26,
        wdUnderlineWavyHeavy = 27, wdUnderlineDashLong = 39, wdUnderlineWavyDouble = 43, wdUnderlineDashLongHeavy = 55
    }
    public enum WdAnimation
    {
        wdAnimationNone = 0, wdAnimationLasVegasLights = 1, wdAnimationBlinkingBackground = 2, wdAnimationSparkleText = 3,
        wdAnimationMarchingBlackAnts = 4, wdAnimationMarchingRedAnts = 5, wdAnimationShimmer = 6
    }
    public enum WdParagraphAlignment
    {
        wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3,
        wdAlignParagraphDistribute = 4
    }
    public enum WdEmphasisMark
    {
        wdEmphasisMarkNone = 0, wdEmphasisMarkOverSolidCircle = 1, wdEmphasisMarkOverComma = 2,
        wdEmphasisMarkOverWhiteCircle = 3, wdEmphasisMarkUnderSolidCircle = 4
    }
    public enum WdLineSpacing
    {
        wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3,
        wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5
    }
    public enum WdInlineShapeType
    {
        wdInlineShapeEmbeddedOLEObject = 1, wdInlineShapePicture = 3, wdInlineShapeLinkedPicture = 4,
        wdInlineShapeChart = 12, wdInlineShapeSmartArt = 15
    }

    public class _Application
    {
        internal Document active;

        internal _Application()
        {
            Documents = new Documents(this);
            Selection = new Selection(this);
            Options = new Options();
        }

        /// <summary>Answers Word 2007's version, the first to read .docx.</summary>
        public string Version { get { return "12.0"; } }
        public Documents Documents { get; private set; }
        public Selection Selection { get; private set; }
        public Options Options { get; private set; }
        public Application Application { get { return (Application)this; } }

        public Document ActiveDocument
        {
            get
            {
                // Word reports this case as a COMException with this message; the stub throws
                // InvalidOperationException, so a handler that catches only COMException misses
                // it.
                if (active == null) throw new InvalidOperationException("This command is not available because no document is open.");
                return active;
            }
        }

        /// <summary>
        /// The stub ignores all three arguments: it closes every open document without saving and
        /// the object stays usable. Word honours SaveChanges and then exits.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            object m = null;
            foreach (var d in Documents.open.ToList()) d.Close(ref m, ref m, ref m);
        }
    }

    public class Application : _Application
    {
        internal Application() { }
    }

    public class ApplicationClass : Application
    {
        /// <summary>
        /// Creating this starts no process. The interop ApplicationClass starts Word through COM.
        /// </summary>
        public ApplicationClass() { }
    }

    public class Options
    {
        public bool AnimateScreenMovements { get; set; }
    }

    public class Documents
    {
        private readonly _Application app;
        internal readonly List<Document> open = new List<Document>();
        internal Documents(_Application app) { this.app = app; }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName is read here; ReadOnly, Visible, the passwords, Format and the rest
            // are ignored. The file must be an Open XML package. Word also opens other formats and
            // honours these arguments.
            var d = new Document(app, new WDoc(Ox.Load(FileName)));
            open.Add(d);
            app.active = d;
            app.Selection.Start = app.Selection.End = 0;
            return d;
        }

        public Document Open2000(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible)
        {
            object m = null;
            return Open(ref FileName, ref ConfirmConversions, ref ReadOnly, ref AddToRecentFiles, ref PasswordDocument, ref PasswordTemplate,
                ref Revert, ref WritePasswordDocument, ref WritePasswordTemplate, ref Format, ref Encoding, ref Visible, ref m, ref m, ref m, ref m);
        }
    }

    public class _Document
    {
        internal readonly _Application app;
        internal readonly WDoc w;
        internal _Document(_Application app, WDoc w) { this.app = app; this.w = w; }

        public void Activate() { app.active = (Document)this; }

        /// <summary>
        /// SaveChanges is ignored and nothing is written, whereas in Word it decides whether
        /// changes are saved.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            app.Documents.open.Remove((Document)this);
            if (app.active == this) app.active = app.Documents.open.LastOrDefault();
            w.pkg.Dispose();
        }

        /// <summary>The stand-in never writes a document.</summary>
        public void Save() { throw new NotSupportedException("The Word stand-in does not save documents."); }

        public Sections Sections { get { return new Sections(w); } }
        public Paragraphs Paragraphs { get { return new Paragraphs(w, w.Main); } }
        public Range Content { get { return new Range(w.Main); } }
        public PageSetup PageSetup { get { return new PageSetup(w, w.Sections); } }
        public Tables Tables { get { return new Tables(w); } }
        public InlineShapes InlineShapes { get { return new InlineShapes(w); } }
        public Shapes Shapes { get { return new Shapes(w); } }
    }

    public class Document : _Document
    {
        internal Document(_Application app, WDoc w) : base(app, w) { }
    }

    public class Selection
    {
        private readonly _Application app;
        internal int Start, End;
        internal Selection(_Application app) { this.app = app; Find = new Find(app, this); }

        internal WDoc Doc { get { return app.ActiveDocument.w; } }
        public void SetRange(int Start, int End) { this.Start = Math.Max(0, Start); this.End = Math.Max(this.Start, End); }
        public Find Find { get; private set; }
        public Font Font { get { return new Font(Doc.Main.Fmts(Start, End)); } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(Doc.Main.ParasIn(Start, End)); } }
    }

    public class Find
    {
        private readonly _Application app;
        private readonly Selection sel;
        internal Find(_Application app, Selection sel) { this.app = app; this.sel = sel; Replacement = new Replacement(); Forward = true; }

        public string Text { get; set; }
        public WdFindWrap Wrap { get; set; }
        public bool Forward { get; set; }
        public Replacement Replacement { get; private set; }
        /// <summary>
        /// Does nothing, because this Find never matches on formatting; Word's ClearFormatting
        /// removes formatting criteria set earlier.
        /// </summary>
        public void ClearFormatting() { }

        /// <summary>Searches the main text from the selection (plain text; ^p ^t ^l ^m ^^ understood) and selects what it finds;
        /// with Replace it replaces in memory only.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            // Only FindText, MatchCase, Forward, Wrap, ReplaceWith and Replace are read.
            // MatchWholeWord, MatchWildcards, Format and the other options are ignored, whereas
            // Word applies them.
            string what = Special(FindText as string ?? Text ?? "");
            if (what.Length == 0) return false;
            var cmp = MatchCase is bool && (bool)MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            bool forward = Forward is bool ? (bool)Forward : this.Forward;
            var wrap = Wrap == null || Wrap is System.Reflection.Missing ? this.Wrap : (WdFindWrap)Convert.ToInt32(Wrap);
            int replace = Replace == null || Replace is System.Reflection.Missing ? 0 : Convert.ToInt32(Replace);
            string with = Special(ReplaceWith as string ?? Replacement.Text ?? "");
            var story = sel.Doc.Main;
            if (replace == (int)WdReplace.wdReplaceAll) return story.ReplaceAll(what, with, cmp) > 0;
            string text = story.Text;
            int at = forward ? text.IndexOf(what, Math.Min(sel.End, text.Length), cmp)
                             : sel.Start - what.Length < 0 ? -1 : text.LastIndexOf(what, sel.Start - 1, cmp);
            if (at < 0 && wrap == WdFindWrap.wdFindContinue)
                at = forward ? text.IndexOf(what, cmp) : text.LastIndexOf(what, cmp);
            if (at < 0) return false;
            sel.SetRange(at, at + what.Length);
            if (replace == 1)   // wdReplaceOne
            {
                story.ReplaceAt(at, what.Length, with);
                sel.SetRange(at, at + with.Length);
            }
            return true;
        }

        private static string Special(string s)
        {
            return s.Replace("^^", "\u0000").Replace("^p", "\r").Replace("^t", "\t").Replace("^l", "\v").Replace("^m", "\f").Replace("\u0000", "^");
        }
    }

    public class Replacement
    {
        public string Text { get; set; }
        public void ClearFormatting() { }
    }

    /// <summary>A piece of text: a document's Content, a header or footer, a text box.</summary>
    public class Range
    {
        private readonly Story story;
        internal Range(Story story) { this.story = story; }

        /// <summary>The text as Word shows it in Range.Text ("\r" ends paragraphs). Setting it changes the memory copy only.</summary>
        public string Text
        {
            get { return story.Text; }
            set { story.SetText(value); }
        }
    }

    public class Font
    {
        private readonly List<RunFmt> f;
        internal Font(IEnumerable<RunFmt> fmts) { f = fmts.Distinct().ToList(); if (f.Count == 0) f.Add(new RunFmt()); }

        private const int Undefined = 9999999;
        private T Same<T>(Func<RunFmt, T> get, T mixed)
        {
            var v = get(f[0]);
            return f.All(x => Equals(get(x), v)) ? v : mixed;
        }
        private int Flag(Func<RunFmt, bool> get) { return Same(x => get(x) ? -1 : 0, Undefined); }

        public string Name { get { return Same(x => x.Name, ""); } }
        public float Size { get { return Same(x => x.Size, Undefined); } }
        public WdColor Color { get { return (WdColor)Same(x => x.Color, Undefined); } }
        public int Bold { get { return Flag(x => x.Bold); } }
        public int Italic { get { return Flag(x => x.Italic); } }
        public int StrikeThrough { get { return Flag(x => x.Strike); } }
        public int DoubleStrikeThrough { get { return Flag(x => x.DStrike); } }
        public int Shadow { get { return Flag(x => x.Shadow); } }
        public int Outline { get { return Flag(x => x.Outline); } }
        public int Emboss { get { return Flag(x => x.Emboss); } }
        public int Engrave { get { return Flag(x => x.Imprint); } }
        public int SmallCaps { get { return Flag(x => x.SmallCaps); } }
        public int AllCaps { get { return Flag(x => x.Caps); } }
        public int Hidden { get { return Flag(x => x.Vanish); } }
        public int Superscript { get { return Flag(x => x.VertAlign == "superscript"); } }
        public int Subscript { get { return Flag(x => x.VertAlign == "subscript"); } }
        public float Kerning { get { return Same(x => x.Kern, Undefined); } }
        /// <summary>Raised (+) or lowered (-) points; half points are rounded.</summary>
        public int Position { get { return Same(x => (int)Math.Round(x.Position / 2.0, MidpointRounding.AwayFromZero), Undefined); } }
        public Borders Borders { get { return new Borders(Same(x => x.BorderColor, Undefined)); } }

        private static readonly Dictionary<string, int> Underlines = new Dictionary<string, int>
        {
            {"none", 0}, {"single", 1}, {"words", 2}, {"double", 3}, {"dotted", 4}, {"thick", 6}, {"dash", 7}, {"dotDash", 9},
            {"dotDotDash", 10}, {"wave", 11}, {"dottedHeavy", 20}, {"dashedHeavy", 23}, {"dashDotHeavy", 25},
            {"dashDotDotHeavy", 26}, {"wavyHeavy", 27}, {"dashLong", 39}, {"wavyDouble", 43}, {"dashLongHeavy", 55}
        };
        public WdUnderline Underline
        {
            get { return (WdUnderline)Same(x => { int u; return Underlines.TryGetValue(x.Underline, out u) ? u : 1; }, Undefined); }
        }

        private static readonly string[] Effects = { "none", "lights", "blinkBackground", "sparkle", "antsBlack", "antsRed", "shimmer" };
        public WdAnimation Animation { get { return (WdAnimation)Same(x => Math.Max(0, Array.IndexOf(Effects, x.Effect)), Undefined); } }

        private static readonly string[] Marks = { "none", "dot", "comma", "circle", "underDot" };
        public WdEmphasisMark EmphasisMark { get { return (WdEmphasisMark)Same(x => Math.Max(0, Array.IndexOf(Marks, x.Em)), Undefined); } }
    }

    public class Borders
    {
        private readonly int color;
        internal Borders(int color) { this.color = color; }
        /// <summary>The colour of the text border; automatic when the text has none.</summary>
        public WdColor OutsideColor { get { return (WdColor)color; } }
    }

    public class ParagraphFormat
    {
        private readonly List<WPara> paras;
        internal ParagraphFormat(IEnumerable<WPara> paras) { this.paras = paras.ToList(); }
        public WdParagraphAlignment Alignment
        {
            get
            {
                if (paras.Count == 0) return WdParagraphAlignment.wdAlignParagraphLeft;
                var a = paras[0].F.Alignment;
                return paras.All(p => p.F.Alignment == a) ? a : (WdParagraphAlignment)9999999;
            }
        }
    }

    public class Paragraphs
    {
        private readonly Story story;
        internal Paragraphs(WDoc w, Story story) { this.story = story; }
        public int Count { get { return story.Paras.Count; } }
        /// <summary>
        /// An index outside 1..Count throws ArgumentOutOfRangeException from the list; Word raises
        /// a COMException for a missing collection member.
        /// </summary>
        public Paragraph this[int Index] { get { return new Paragraph(story.Paras[Index - 1]); } }
    }

    public class Paragraph
    {
        private readonly ParaFmt f;
        internal Paragraph(WPara p) { f = p.F; }
        public float LeftIndent { get { return f.Left; } }
        public float RightIndent { get { return f.Right; } }
        public float FirstLineIndent { get { return f.First; } }
        public WdParagraphAlignment Alignment { get { return f.Alignment; } }
        public float SpaceBefore { get { return f.Before; } }
        public float SpaceAfter { get { return f.After; } }
        public WdLineSpacing LineSpacingRule { get { return f.Rule; } }
        public float LineSpacing { get { return f.LineSpacing; } }
    }

    public class Sections : IEnumerable
    {
        private readonly WDoc w;
        internal Sections(WDoc w) { this.w = w; }
        public Section this[int Index] { get { return new Section(w, Index - 1); } }
        public IEnumerator GetEnumerator() { return Enumerable.Range(0, w.Sections.Count).Select(i => new Section(w, i)).GetEnumerator(); }
    }

    public class Section
    {
        private readonly WDoc w;
        private readonly int i;
        internal Section(WDoc w, int i) { this.w = w; this.i = i; }
        public HeadersFooters Headers { get { return new HeadersFooters(w, i, "headerReference"); } }
        public HeadersFooters Footers { get { return new HeadersFooters(w, i, "footerReference"); } }
        public PageSetup PageSetup { get { return new PageSetup(w, new[] { w.Sections[i] }); } }
    }

    public class HeadersFooters
    {
        private readonly WDoc w;
        private readonly int section;
        private readonly string kind;
        internal HeadersFooters(WDoc w, int section, string kind) { this.w = w; this.section = section; this.kind = kind; }
        public HeaderFooter this[WdHeaderFooterIndex Index] { get { return new HeaderFooter(w, section, kind, Index); } }
    }

    public class HeaderFooter
    {
        private readonly WDoc w;
        private readonly XElement sectPr;
        private readonly Story story;

        internal HeaderFooter(WDoc w, int section, string kind, WdHeaderFooterIndex index)
        {
            this.w = w;
            sectPr = w.Sections[section];
            string type = index == WdHeaderFooterIndex.wdHeaderFooterPrimary ? "default" : (int)index == 2 ? "first" : "even";
            for (int s = section; s >= 0 && story == null; s--)   // a section without its own header continues the previous one
            {
                var rf = Ox.Cs(w.Sections[s], kind).FirstOrDefault(r => (Ox.A(r, "type") ?? "default") == type);
                if (rf != null) story = w.PartStory(Ox.R(rf));
            }
            // A section chain with no such header gets a fresh empty story on each access, so text
            // set on it is not kept. Setting the text in Word creates the header.
            if (story == null) story = w.EmptyStory();
        }

        public Range Range { get { return new Range(story); } }
        public PageNumbers PageNumbers { get { return new PageNumbers(sectPr); } }
    }

    public class PageNumbers
    {
        private readonly XElement sectPr;
        internal PageNumbers(XElement sectPr) { this.sectPr = sectPr; }
        /// <summary>The section's "start at" page number; 0 when the section continues the numbering.</summary>
        public int StartingNumber { get { return Ox.I(Ox.A(Ox.C(sectPr, "pgNumType"), "start"), 0); } }
    }

    /// <summary>A section's page setup; the document's answers 9999999 (wdUndefined) where its sections differ, as Word does.</summary>
    public class PageSetup
    {
        private readonly WDoc w;
        private readonly List<XElement> sects;
        internal PageSetup(WDoc w, IEnumerable<XElement> sects) { this.w = w; this.sects = sects.ToList(); }

        private T Same<T>(Func<XElement, T> get, T mixed)
        {
            var v = get(sects[0]);
            return sects.All(x => Equals(get(x), v)) ? v : mixed;
        }
        private float Pt(string child, string a, int dflt) { return Same(x => Ox.I(Ox.A(Ox.C(x, child), a), dflt) / 20f, 9999999f); }

        public float TopMargin { get { return Pt("pgMar", "top", 1440); } }
        public float BottomMargin { get { return Pt("pgMar", "bottom", 1440); } }
        public float LeftMargin { get { return Pt("pgMar", "left", 1800); } }
        public float RightMargin { get { return Pt("pgMar", "right", 1800); } }
        public float Gutter { get { return Pt("pgMar", "gutter", 0); } }
        public float HeaderDistance { get { return Pt("pgMar", "header", 720); } }
        public float FooterDistance { get { return Pt("pgMar", "footer", 720); } }
        public float PageWidth { get { return Pt("pgSz", "w", 12240); } }
        public float PageHeight { get { return Pt("pgSz", "h", 15840); } }
        public bool GutterOnTop { get { var g = Ox.C(w.Settings, "gutterAtTop"); return g != null && Ox.On(g); } }
        public TextColumns TextColumns { get { return new TextColumns(Same(x => new TextColumns(Ox.C(x, "cols")).Count, 9999999)); } }
    }

    public class TextColumns
    {
        internal TextColumns(int count) { Count = count; }
        internal TextColumns(XElement cols)
        {
            int n = Ox.Cs(cols, "col").Count();
            Count = Ox.A(cols, "equalWidth") == "0" && n > 0 ? n : Math.Max(1, Ox.I(Ox.A(cols, "num"), 1));
        }
        public int Count { get; private set; }
    }

    public class Tables
    {
        private readonly WDoc w;
        internal Tables(WDoc w) { this.w = w; }
        public int Count { get { return w.Tables.Count; } }
        public Table this[int Index] { get { return new Table(w.Tables[Index - 1]); } }
    }

    public class Table
    {
        private readonly XElement t;
        internal Table(XElement t) { this.t = t; }
        public Rows Rows { get { return new Rows(Ox.Cs(t, "tr").Count()); } }
        public Columns Columns { get { return new Columns(t); } }
    }

    public class Rows
    {
        internal Rows(int count) { Count = count; }
        public int Count { get; private set; }
    }

    public class Columns
    {
        private readonly XElement t;
        internal Columns(XElement t) { this.t = t; }
        /// <summary>The columns of the table grid.</summary>
        public int Count { get { return Math.Max(Ox.Cs(Ox.C(t, "tblGrid"), "gridCol").Count(), Ox.Cs(t, "tr").Select(r => Ox.Cs(r, "tc").Count()).DefaultIfEmpty(0).Max()); } }
        public Column this[int Index] { get { return new Column(t, Index); } }
    }

    public class Column
    {
        private readonly XElement t;
        private readonly int index;
        internal Column(XElement t, int index) { this.t = t; this.index = index; }

        /// <summary>The preferred width (tcW) of the column's cells in points, or percent; 9999999 when the cells differ.</summary>
        public float PreferredWidth
        {
            get
            {
                var widths = new List<float>();
                foreach (var tr in Ox.Cs(t, "tr"))
                {
                    int col = 1 + Ox.I(Ox.A(Ox.P(tr, "trPr", "gridBefore"), "val"), 0);
                    foreach (var tc in Ox.Cs(tr, "tc"))
                    {
                        if (col == index)
                        {
                            var w = Ox.P(tc, "tcPr", "tcW");
                            string type = Ox.A(w, "type") ?? "dxa";
                            float v = type == "dxa" ? Ox.I(Ox.A(w, "w"), 0) / 20f : type == "pct" ? Ox.I(Ox.A(w, "w"), 0) / 50f : 0;
                            widths.Add(v);
                        }
                        col += Math.Max(1, Ox.I(Ox.A(Ox.P(tc, "tcPr", "gridSpan"), "val"), 1));
                    }
                }
                if (widths.Count == 0) return 0;
                return widths.All(x => x == widths[0]) ? widths[0] : 9999999;
            }
        }
    }

    public class InlineShapes
    {
        private readonly WDoc w;
        internal InlineShapes(WDoc w) { this.w = w; }
        public int Count { get { return w.Inline.Count; } }
        public InlineShape this[int Index] { get { return new InlineShape(w, w.Inline[Index - 1]); } }
    }

    public class InlineShape
    {
        private readonly WDoc w;
        private readonly XElement x;
        internal InlineShape(WDoc w, XElement x) { this.w = w; this.x = x; }

        /// <summary>Picture, linked picture, chart, SmartArt or OLE object as the file says; 0 for other kinds (e.g. inline WordArt).</summary>
        public WdInlineShapeType Type
        {
            get
            {
                if (x.Name.LocalName == "object") return WdInlineShapeType.wdInlineShapeEmbeddedOLEObject;
                var uri = Ox.A(x.Descendants().FirstOrDefault(e => e.Name.LocalName == "graphicData"), "uri") ?? "";
                var blip = x.Descendants().FirstOrDefault(e => e.Name.LocalName == "blip");
                if (uri.EndsWith("/picture"))
                    return blip != null && Ox.A(blip, "embed") == null && Ox.A(blip, "link") != null
                        ? WdInlineShapeType.wdInlineShapeLinkedPicture : WdInlineShapeType.wdInlineShapePicture;
                if (uri.EndsWith("/chart")) return WdInlineShapeType.wdInlineShapeChart;
                if (uri.EndsWith("/diagram")) return WdInlineShapeType.wdInlineShapeSmartArt;
                if (x.Name.LocalName == "pict" && x.Descendants().Any(e => e.Name.LocalName == "imagedata")
                    && !x.Descendants().Any(e => e.Name.LocalName == "textpath"))
                    return WdInlineShapeType.wdInlineShapePicture;
                return 0;
            }
        }

        /// <summary>The same object seen as a Shape; nothing in the document changes.</summary>
        public Shape ConvertToShape() { return new Shape(w, x); }
    }

    public class Shapes
    {
        private readonly WDoc w;
        internal Shapes(WDoc w) { this.w = w; }
        public int Count { get { return w.Floating.Count; } }
        /// <summary>
        /// Index is read only as a number. Word also accepts a shape's name or an array of indexes
        /// or names.
        /// </summary>
        public ShapeRange Range(ref object Index) { return new ShapeRange(new Shape(w, w.Floating[Convert.ToInt32(Index) - 1])); }
    }

    public class ShapeRange
    {
        private readonly Shape s;
        internal ShapeRange(Shape s) { this.s = s; }
        public TextFrame TextFrame { get { return new TextFrame(s.TextStory()); } }
    }

    public class TextFrame
    {
        private readonly Story story;
        internal TextFrame(Story story) { this.story = story; }
        public Range TextRange { get { return new Range(story); } }
    }

    public class Shape
    {
        private readonly WDoc w;
        private readonly XElement x;
        internal Shape(WDoc w, XElement x) { this.w = w; this.x = x; }

        public MsoShapeType Type
        {
            get
            {
                var all = x.Descendants().Select(e => e.Name.LocalName).ToList();
                string uri = Ox.A(x.Descendants().FirstOrDefault(e => e.Name.LocalName == "graphicData"), "uri") ?? "";
                if (all.Contains("textpath")) return MsoShapeType.msoTextEffect;
                if (uri.EndsWith("/picture") || (x.Name.LocalName == "pict" && all.Contains("imagedata"))) return MsoShapeType.msoPicture;
                if (uri.EndsWith("/chart")) return MsoShapeType.msoChart;
                if (uri.EndsWith("/diagram")) return MsoShapeType.msoSmartArt;
                if (x.Name.LocalName == "object") return MsoShapeType.msoEmbeddedOLEObject;
                if (all.Contains("wgp") || all.Contains("group")) return MsoShapeType.msoGroup;
                if (all.Contains("txbxContent")) return MsoShapeType.msoTextBox;
                return MsoShapeType.msoAutoShape;
            }
        }

        public TextEffectFormat TextEffect { get { return new TextEffectFormat(this); } }
        /// <summary>
        /// Returns a view of the same element and leaves the document unchanged, whereas Word moves
        /// the shape into the text as an inline shape.
        /// </summary>
        public InlineShape ConvertToInlineShape() { return new InlineShape(w, x); }

        internal string TextPath { get { return Ox.A(x.Descendants().FirstOrDefault(e => e.Name.LocalName == "textpath"), "string"); } }

        internal Story TextStory()
        {
            var box = x.Descendants().FirstOrDefault(e => e.Name.LocalName == "txbxContent");
            // A new Story is built from the XML on every call, so text set through
            // TextFrame.TextRange is lost on the next access; in Word it changes the text box.
            return box == null ? w.EmptyStory() : w.Build(box, false);
        }
    }

    public class TextEffectFormat
    {
        private readonly Shape s;
        internal TextEffectFormat(Shape s) { this.s = s; }
        /// <summary>WordArt's text, or the shape's text box text (without the final paragraph mark).</summary>
        public string Text { get { return s.TextPath ?? s.TextStory().Text.TrimEnd('\r'); } }
    }

    // ---------------------------------------------------------------- the model read from the file

    internal sealed class RunFmt
    {
        public string Name = "Times New Roman", NameFE, Underline = "none", Effect = "none", VertAlign = "baseline", Em = "none";
        public float Size = 10, Kern;
        public int Color = (int)WdColor.wdColorAutomatic, BorderColor = (int)WdColor.wdColorAutomatic, Position;
        public bool Bold, Italic, Strike, DStrike, Shadow, Outline, Emboss, Imprint, SmallCaps, Caps, Vanish;
        public RunFmt Clone() { return (RunFmt)MemberwiseClone(); }
    }

    internal sealed class ParaFmt
    {
        public string Jc = "left", LineRule = "auto";
        public int Line = 240;
        public int? LeftTw, RightTw, FirstTw, BeforeTw, AfterTw;        // twips (FirstTw < 0: hanging)
        public int? LeftCh, RightCh, FirstCh, BeforeLn, AfterLn;        // hundredths of a character / of a line
        public float Left, Right, First, Before, After;                 // points, as Word answers them
        public ParaFmt Clone() { return (ParaFmt)MemberwiseClone(); }

        public WdParagraphAlignment Alignment
        {
            get
            {
                switch (Jc)
                {
                    case "center": return WdParagraphAlignment.wdAlignParagraphCenter;
                    case "right": case "end": return WdParagraphAlignment.wdAlignParagraphRight;
                    case "both": return WdParagraphAlignment.wdAlignParagraphJustify;
                    case "distribute": return WdParagraphAlignment.wdAlignParagraphDistribute;
                    default: return WdParagraphAlignment.wdAlignParagraphLeft;
                }
            }
        }

        public WdLineSpacing Rule
        {
            get
            {
                if (LineRule == "exact") return WdLineSpacing.wdLineSpaceExactly;
                if (LineRule == "atLeast") return WdLineSpacing.wdLineSpaceAtLeast;
                return Line == 240 ? WdLineSpacing.wdLineSpaceSingle : Line == 360 ? WdLineSpacing.wdLineSpace1pt5
                     : Line == 480 ? WdLineSpacing.wdLineSpaceDouble : WdLineSpacing.wdLineSpaceMultiple;
            }
        }

        /// <summary>Points: exact / at-least spacing as saved, multiples of single spacing as 12 points per line.</summary>
        public float LineSpacing { get { return LineRule == "exact" || LineRule == "atLeast" ? Line / 20f : Line / 240f * 12f; } }
    }

    /// <summary>A paragraph of a story: its text (ending in its mark), one resolved run format per character.</summary>
    internal sealed class WPara
    {
        public ParaFmt F;
        public RunFmt Mark;
        public readonly StringBuilder T = new StringBuilder();
        public readonly List<RunFmt> R = new List<RunFmt>();
        public void Add(string s, RunFmt f) { T.Append(s); for (int i = 0; i < s.Length; i++) R.Add(f); }
    }

    /// <summary>A story (the main text, a header, a text box) as Word's Range.Text shows it.</summary>
    internal sealed class Story
    {
        public readonly List<WPara> Paras = new List<WPara>();
        public string Text { get { return string.Concat(Paras.Select(p => p.T.ToString())); } }

        /// <summary>The formats of the characters in [s, e); a collapsed range gives the character at s.</summary>
        public IEnumerable<RunFmt> Fmts(int s, int e)
        {
            if (e <= s) e = s + 1;
            int pos = 0;
            foreach (var p in Paras)
            {
                int n = p.T.Length;
                for (int i = Math.Max(s - pos, 0); i < Math.Min(e - pos, n); i++) yield return p.R[i];
                pos += n;
                if (pos >= e) yield break;
            }
        }

        public IEnumerable<WPara> ParasIn(int s, int e)
        {
            if (e <= s) e = s + 1;
            int pos = 0;
            foreach (var p in Paras)
            {
                if (pos + p.T.Length > s && pos < e) yield return p;
                pos += p.T.Length;
            }
        }

        /// <summary>
        /// The search runs one paragraph at a time, so text that spans a paragraph mark, such as
        /// "a^pb", is never replaced. Word can match across paragraphs.
        /// </summary>
        public int ReplaceAll(string what, string with, StringComparison cmp)
        {
            int count = 0;
            foreach (var p in Paras)
                for (int i = p.T.ToString().IndexOf(what, cmp); i >= 0; i = p.T.ToString().IndexOf(what, i + with.Length, cmp))
                {
                    Splice(p, i, what.Length, with);
                    count++;
                }
            return count;
        }

        public void ReplaceAt(int at, int length, string with)
        {
            int pos = 0;
            foreach (var p in Paras)
            {
                if (at < pos + p.T.Length) { Splice(p, at - pos, Math.Min(length, p.T.Length - (at - pos)), with); return; }
                pos += p.T.Length;
            }
        }

        private static void Splice(WPara p, int i, int length, string with)
        {
            var f = p.R[i];
            p.T.Remove(i, length).Insert(i, with);
            p.R.RemoveRange(i, length);
            p.R.InsertRange(i, Enumerable.Repeat(f, with.Length));
        }

        /// <summary>Replaces the whole text, keeping the first paragraph's and first character's formats; the story keeps a final mark.</summary>
        public void SetText(string text)
        {
            var first = Paras.FirstOrDefault();
            var pf = first != null ? first.F : new ParaFmt();
            var rf = first != null && first.R.Count > 0 ? first.R[0] : new RunFmt();
            var mark = first != null && first.Mark != null ? first.Mark : rf;
            Paras.Clear();
            text = text ?? "";
            if (!text.EndsWith("\r")) text += "\r";
            foreach (var piece in text.Substring(0, text.Length - 1).Split('\r'))
            {
                var p = new WPara { F = pf, Mark = mark };
                p.Add(piece, rf);
                p.Add("\r", mark);
                Paras.Add(p);
            }
        }
    }

    /// <summary>The document read from the file: styles, numbering and theme, the main story, sections, tables and shapes.</summary>
    internal sealed class WDoc
    {
        internal readonly WordprocessingDocument pkg;
        internal readonly XElement Settings;
        internal readonly Story Main;
        internal readonly List<XElement> Sections = new List<XElement>(), Tables = new List<XElement>(),
                                         Inline = new List<XElement>(), Floating = new List<XElement>();
        private readonly Dictionary<string, XElement> styles = new Dictionary<string, XElement>();
        private readonly XElement docDefaults, numbering, theme;
        private readonly string defaultPStyle;
        private readonly Dictionary<string, int> themeColors;
        private readonly Dictionary<string, RunFmt> baseRun = new Dictionary<string, RunFmt>();
        private readonly Dictionary<string, ParaFmt> basePara = new Dictionary<string, ParaFmt>();
        private readonly Dictionary<string, Story> parts = new Dictionary<string, Story>();
        private readonly float linePitch = 15.6f;   // points per "line" of spacing: the document grid's pitch

        internal WDoc(System.IO.Stream file)
        {
            pkg = WordprocessingDocument.Open(file, false);
            var main = pkg.MainDocumentPart;
            var st = Ox.Xml(main.StyleDefinitionsPart);
            foreach (var x in Ox.Cs(st, "style"))
            {
                string id = Ox.A(x, "styleId");
                if (id != null) styles[id] = x;
            }
            defaultPStyle = Ox.Cs(st, "style").Where(x => Ox.A(x, "type") == "paragraph" && Ox.A(x, "default") == "1")
                              .Select(x => Ox.A(x, "styleId")).FirstOrDefault();
            docDefaults = Ox.C(st, "docDefaults");
            numbering = Ox.Xml(main.NumberingDefinitionsPart);
            theme = Ox.Xml(main.ThemePart);
            themeColors = Ox.ThemeColors(theme);
            Settings = Ox.Xml(main.DocumentSettingsPart);
            var body = Ox.C(Ox.Xml(main), "body");
            var grid = body.Descendants().FirstOrDefault(e => e.Name.LocalName == "docGrid");
            if (Ox.A(grid, "linePitch") != null) linePitch = Ox.I(Ox.A(grid, "linePitch"), 312) / 20f;
            Main = Build(body, true);
            if (Sections.Count == 0) Sections.Add(new XElement("sectPr"));
        }

        internal Story EmptyStory() { return Build(new XElement("empty"), false); }

        internal Story PartStory(string relId)
        {
            Story s;
            if (relId == null) return EmptyStory();
            if (!parts.TryGetValue(relId, out s))
                parts[relId] = s = Build(Ox.Xml(pkg.MainDocumentPart.GetPartById(relId)), false);
            return s;
        }

        internal Story Build(XElement container, bool main)
        {
            var s = new Story();
            Block(container, s, main, 0);
            if (s.Paras.Count == 0)
            {
                var mark = ResolveRun(defaultPStyle, null);
                var p = new WPara { F = ResolvePara(defaultPStyle, null, mark.Size), Mark = mark };
                p.Add("\r", mark);
                s.Paras.Add(p);
            }
            return s;
        }

        private void Block(XElement c, Story s, bool main, int depth)
        {
            if (c == null) return;
            foreach (var e in c.Elements())
                switch (e.Name.LocalName)
                {
                    case "p": Para(e, s, main); break;
                    case "tbl":
                        if (main && depth == 0) Tables.Add(e);
                        foreach (var tr in Ox.Cs(e, "tr"))
                        {
                            WPara last = null;
                            foreach (var tc in Ox.Cs(tr, "tc"))
                            {
                                Block(tc, s, main, depth + 1);
                                last = s.Paras.LastOrDefault();
                                if (last != null) last.Add("\a", last.Mark);   // end of cell: "\r\a"
                            }
                            if (last == null) continue;
                            var rowEnd = new WPara { F = last.F, Mark = last.Mark };
                            rowEnd.Add("\r\a", last.Mark);
                            s.Paras.Add(rowEnd);
                        }
                        break;
                    case "sdt": Block(Ox.C(e, "sdtContent"), s, main, depth); break;
                    case "customXml": Block(e, s, main, depth); break;
                    case "AlternateContent": Block(Ox.C(e, "Choice"), s, main, depth); break;
                    case "sectPr": if (main && depth == 0) Sections.Add(e); break;
                }
        }

        private void Para(XElement e, Story s, bool main)
        {
            var pPr = Ox.C(e, "pPr");
            string style = Ox.A(Ox.C(pPr, "pStyle"), "val") ?? defaultPStyle;
            var mark = ResolveRun(style, Ox.C(pPr, "rPr"));
            var p = new WPara { F = ResolvePara(style, pPr, mark.Size), Mark = mark };
            s.Paras.Add(p);
            InlineContent(e, p, style, main);
            var sect = main ? Ox.C(pPr, "sectPr") : null;
            if (sect != null) Sections.Add(sect);
            p.Add(sect != null ? "\f" : "\r", mark);   // a section break shows as a page break character
        }

        private void InlineContent(XElement c, WPara p, string style, bool main)
        {
            if (c == null) return;
            foreach (var e in c.Elements())
                switch (e.Name.LocalName)
                {
                    case "r": RunContent(e, p, ResolveRun(style, Ox.C(e, "rPr")), main); break;
                    case "hyperlink": case "smartTag": case "fldSimple": case "ins": case "customXml":
                    case "moveTo": case "dir": case "bdo":
                        InlineContent(e, p, style, main); break;
                    case "sdt": InlineContent(Ox.C(e, "sdtContent"), p, style, main); break;
                    case "AlternateContent": InlineContent(Ox.C(e, "Choice"), p, style, main); break;
                }
        }

        private void RunContent(XElement r, WPara p, RunFmt f, bool main)
        {
            if (r == null) return;
            foreach (var k in r.Elements())
                switch (k.Name.LocalName)
                {
                    case "t": p.Add(k.Value, f); break;
                    case "tab": case "ptab": p.Add("\t", f); break;
                    case "br":
                        string type = Ox.A(k, "type");
                        p.Add(type == "page" ? "\f" : type == "column" ? "\u000e" : "\v", f);
                        break;
                    case "cr": p.Add("\v", f); break;
                    case "noBreakHyphen": p.Add("\u001e", f); break;
                    case "softHyphen": p.Add("\u001f", f); break;
                    case "sym": p.Add("(", f); break;                 // Word's Range.Text shows symbols as "("
                    case "footnoteReference": case "endnoteReference": p.Add("\u0002", f); break;
                    case "drawing": AddShape(k, Ox.C(k, "inline") != null, p, f, main); break;
                    case "pict":
                        var v = k.Elements().FirstOrDefault(x => Ox.A(x, "style") != null);
                        string style = (Ox.A(v, "style") ?? "").Replace(" ", "");
                        AddShape(k, !style.Contains("position:absolute"), p, f, main);
                        break;
                    case "object": AddShape(k, true, p, f, main); break;
                    case "AlternateContent": RunContent(Ox.C(k, "Choice"), p, f, main); break;
                }
        }

        private void AddShape(XElement k, bool inline, WPara p, RunFmt f, bool main)
        {
            if (inline) p.Add("\u0001", f);
            if (main) (inline ? Inline : Floating).Add(k);
        }

        private List<XElement> Chain(string id)
        {
            var list = new List<XElement>();
            XElement s;
            while (id != null && styles.TryGetValue(id, out s) && !list.Contains(s))
            {
                list.Insert(0, s);
                id = Ox.A(Ox.C(s, "basedOn"), "val");
            }
            return list;
        }

        private RunFmt ResolveRun(string style, XElement rPr)
        {
            RunFmt b;
            if (!baseRun.TryGetValue(style ?? "", out b))
            {
                b = new RunFmt();
                ApplyRun(b, Ox.P(docDefaults, "rPrDefault", "rPr"));
                foreach (var s in Chain(style)) ApplyRun(b, Ox.C(s, "rPr"));
                baseRun[style ?? ""] = b;
            }
            if (rPr == null) return b;
            var f = b.Clone();
            foreach (var s in Chain(Ox.A(Ox.C(rPr, "rStyle"), "val"))) ApplyRun(f, Ox.C(s, "rPr"));
            ApplyRun(f, rPr);
            return f;
        }

        private void ApplyRun(RunFmt f, XElement rPr)
        {
            if (rPr == null) return;
            foreach (var e in rPr.Elements())
            {
                string v = Ox.A(e, "val");
                switch (e.Name.LocalName)
                {
                    case "rFonts":
                        f.Name = ThemeFont(Ox.A(e, "asciiTheme")) ?? Ox.A(e, "ascii") ?? f.Name;
                        f.NameFE = ThemeFont(Ox.A(e, "eastAsiaTheme")) ?? Ox.A(e, "eastAsia") ?? f.NameFE;
                        break;
                    case "b": f.Bold = Ox.On(e); break;
                    case "i": f.Italic = Ox.On(e); break;
                    case "strike": f.Strike = Ox.On(e); break;
                    case "dstrike": f.DStrike = Ox.On(e); break;
                    case "shadow": f.Shadow = Ox.On(e); break;
                    case "outline": f.Outline = Ox.On(e); break;
                    case "emboss": f.Emboss = Ox.On(e); break;
                    case "imprint": f.Imprint = Ox.On(e); break;
                    case "smallCaps": f.SmallCaps = Ox.On(e); break;
                    case "caps": f.Caps = Ox.On(e); break;
                    case "vanish": f.Vanish = Ox.On(e); break;
                    case "sz": f.Size = Ox.I(v, 20) / 2f; break;
                    case "color": f.Color = Color(v, Ox.A(e, "themeColor")); break;
                    case "u": f.Underline = v ?? "single"; break;
                    case "bdr": f.BorderColor = v == null || v == "none" || v == "nil" ? (int)WdColor.wdColorAutomatic : Color(Ox.A(e, "color"), Ox.A(e, "themeColor")); break;
                    case "effect": f.Effect = v ?? "none"; break;
                    case "kern": f.Kern = Ox.I(v, 0) / 2f; break;
                    case "vertAlign": f.VertAlign = v ?? "baseline"; break;
                    case "em": f.Em = v ?? "none"; break;
                    case "position": f.Position = Ox.I(v, 0); break;
                }
            }
        }

        private int Color(string val, string themeColor)
        {
            int bgr = Ox.Bgr(val);
            if (bgr >= 0) return bgr;
            if (themeColor == null) return (int)WdColor.wdColorAutomatic;
            var names = new Dictionary<string, string> { { "dark1", "dk1" }, { "light1", "lt1" }, { "dark2", "dk2" }, { "light2", "lt2" },
                { "text1", "dk1" }, { "background1", "lt1" }, { "text2", "dk2" }, { "background2", "lt2" },
                { "hyperlink", "hlink" }, { "followedHyperlink", "folHlink" } };
            string key;
            if (!names.TryGetValue(themeColor, out key)) key = themeColor;
            return themeColors.TryGetValue(key, out bgr) ? bgr : (int)WdColor.wdColorAutomatic;
        }

        private string ThemeFont(string name)
        {
            if (name == null || theme == null) return null;
            var fonts = theme.Descendants().FirstOrDefault(e => e.Name.LocalName == (name.StartsWith("major") ? "majorFont" : "minorFont"));
            if (name.EndsWith("EastAsia"))
            {
                string ea = Ox.A(Ox.C(fonts, "ea"), "typeface");
                return string.IsNullOrEmpty(ea) ? Ox.A(Ox.Cs(fonts, "font").FirstOrDefault(x => Ox.A(x, "script") == "Hans"), "typeface") : ea;
            }
            string latin = Ox.A(Ox.C(fonts, "latin"), "typeface");
            return string.IsNullOrEmpty(latin) ? null : latin;
        }

        private ParaFmt ResolvePara(string style, XElement pPr, float markSize)
        {
            ParaFmt b;
            if (!basePara.TryGetValue(style ?? "", out b))
            {
                b = new ParaFmt();
                ApplyPara(b, Ox.P(docDefaults, "pPrDefault", "pPr"));
                foreach (var s in Chain(style)) ApplyPara(b, Ox.C(s, "pPr"));
                basePara[style ?? ""] = b;
            }
            var f = b.Clone();
            var numPr = Ox.C(pPr, "numPr") ?? Chain(style).Select(s => Ox.P(s, "pPr", "numPr")).LastOrDefault(x => x != null);
            if (numPr != null) ApplyPara(f, Ox.C(NumLevel(numPr), "pPr"));   // style, then numbering, then direct formatting
            ApplyPara(f, pPr);
            f.Left = f.LeftCh.HasValue ? f.LeftCh.Value / 100f * markSize : (f.LeftTw ?? 0) / 20f;
            f.Right = f.RightCh.HasValue ? f.RightCh.Value / 100f * markSize : (f.RightTw ?? 0) / 20f;
            f.First = f.FirstCh.HasValue ? f.FirstCh.Value / 100f * markSize : (f.FirstTw ?? 0) / 20f;
            f.Before = f.BeforeLn.HasValue ? f.BeforeLn.Value / 100f * linePitch : (f.BeforeTw ?? 0) / 20f;
            f.After = f.AfterLn.HasValue ? f.AfterLn.Value / 100f * linePitch : (f.AfterTw ?? 0) / 20f;
            return f;
        }

        private XElement NumLevel(XElement numPr)
        {
            string numId = Ox.A(Ox.C(numPr, "numId"), "val"), ilvl = Ox.A(Ox.C(numPr, "ilvl"), "val") ?? "0";
            var num = Ox.Cs(numbering, "num").FirstOrDefault(n => Ox.A(n, "numId") == numId);
            string abs = Ox.A(Ox.C(num, "abstractNumId"), "val");
            var an = Ox.Cs(numbering, "abstractNum").FirstOrDefault(a => Ox.A(a, "abstractNumId") == abs);
            return Ox.Cs(an, "lvl").FirstOrDefault(l => Ox.A(l, "ilvl") == ilvl);
        }

        private static void ApplyPara(ParaFmt f, XElement pPr)
        {
            if (pPr == null) return;
            foreach (var e in pPr.Elements())
                switch (e.Name.LocalName)
                {
                    case "jc": f.Jc = Ox.A(e, "val") ?? f.Jc; break;
                    case "ind":
                        Pick(e, ref f.LeftTw, ref f.LeftCh, Ox.A(e, "left") ?? Ox.A(e, "start"), Ox.A(e, "leftChars") ?? Ox.A(e, "startChars"), 1);
                        Pick(e, ref f.RightTw, ref f.RightCh, Ox.A(e, "right") ?? Ox.A(e, "end"), Ox.A(e, "rightChars") ?? Ox.A(e, "endChars"), 1);
                        if (Ox.A(e, "hanging") != null || Ox.A(e, "hangingChars") != null)
                            Pick(e, ref f.FirstTw, ref f.FirstCh, Ox.A(e, "hanging"), Ox.A(e, "hangingChars"), -1);
                        else
                            Pick(e, ref f.FirstTw, ref f.FirstCh, Ox.A(e, "firstLine"), Ox.A(e, "firstLineChars"), 1);
                        break;
                    case "spacing":
                        Pick(e, ref f.BeforeTw, ref f.BeforeLn, Ox.A(e, "before"), Ox.A(e, "beforeLines"), 1);
                        Pick(e, ref f.AfterTw, ref f.AfterLn, Ox.A(e, "after"), Ox.A(e, "afterLines"), 1);
                        if (Ox.A(e, "line") != null) f.Line = Ox.I(Ox.A(e, "line"), 240);
                        if (Ox.A(e, "line") != null || Ox.A(e, "lineRule") != null) f.LineRule = Ox.A(e, "lineRule") ?? "auto";
                        break;
                }
        }

        /// <summary>A value given in twips and/or in hundredths of characters (lines): a non-zero character value wins, as in Word.</summary>
        private static void Pick(XElement e, ref int? twips, ref int? chars, string tw, string ch, int sign)
        {
            if (ch != null && Ox.I(ch, 0) != 0) { chars = sign * Ox.I(ch, 0); return; }
            if (ch != null) chars = null;
            if (tw != null) { twips = sign * Ox.I(tw, 0); chars = null; }
        }
    }
}
