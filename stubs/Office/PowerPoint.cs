// Stand-in for Microsoft Office interop (Microsoft.Office.Interop.PowerPoint). It is not PowerPoint: a presentation
// (.pptx) is read through DocumentFormat.OpenXml and each property answers what the file holds (shapes, text, colours,
// entrance animations, transitions, click actions). Only the members PowerPointAssist uses exist. Nothing is ever saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using Microsoft.Office.Stub;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpMouseActivation { ppMouseClick = 1 }

    public enum PpActionType
    {
        ppActionNone = 0, ppActionNextSlide = 1, ppActionPreviousSlide = 2, ppActionFirstSlide = 3, ppActionLastSlide = 4,
        ppActionLastSlideViewed = 5, ppActionEndShow = 6, ppActionHyperlink = 7, ppActionRunMacro = 8, ppActionRunProgram = 9
    }

    public enum PpEntryEffect
    {
        ppEffectNone = 0, ppEffectCut = 257, ppEffectCutThroughBlack = 258, ppEffectRandom = 513,
        ppEffectBlindsHorizontal = 769, ppEffectBlindsVertical = 770, ppEffectCheckerboardAcross = 1025,
        ppEffectCheckerboardDown = 1026, ppEffectCoverLeft = 1281, ppEffectCoverUp = 1282, ppEffectCoverRight = 1283,
        ppEffectCoverDown = 1284, ppEffectCoverLeftUp = 1285, ppEffectCoverRightUp = 1286, ppEffectCoverLeftDown = 1287,
        ppEffectCoverRightDown = 1288, ppEffectUncoverLeft = 2049, ppEffectUncoverRight = 2051, ppEffectDissolve = 1537, ppEffectFade = 1793, ppEffectWipeLeft = 2817,
        ppEffectWipeUp = 2818, ppEffectWipeRight = 2819, ppEffectWipeDown = 2820, ppEffectBoxOut = 3073, ppEffectBoxIn = 3074,
        ppEffectFlyFromLeft = 3329, ppEffectFlyFromTop = 3330, ppEffectFlyFromRight = 3331, ppEffectFlyFromBottom = 3332,
        ppEffectFlyFromTopLeft = 3333, ppEffectFlyFromTopRight = 3334, ppEffectFlyFromBottomLeft = 3335,
        ppEffectFlyFromBottomRight = 3336, ppEffectAppear = 3844
    }

    public class Application
    {
        internal Application() { Presentations = new Presentations(); }
        /// <summary>Answers PowerPoint 2007's version, the first to read .pptx.</summary>
        public string Version { get { return "12.0"; } }
        public Presentations Presentations { get; private set; }
        /// <summary>
        /// Quit only closes each open presentation, each of which disposes its package; there is no
        /// process to end here, unlike PowerPoint, where Quit shuts down the application.
        /// </summary>
        public void Quit() { foreach (var p in Presentations.open.ToList()) p.Close(); }
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass() { }
    }

    public class Presentations
    {
        internal readonly List<Presentation> open = new List<Presentation>();

        /// <summary>
        /// ReadOnly, Untitled and WithWindow are ignored in this stub: the package is always opened
        /// without write access and no window exists, whereas PowerPoint honours these arguments. A
        /// file that is missing or not a valid package fails while it is being read, before the
        /// presentation is added to the open list.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse,
            MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var p = new Presentation(this, FileName);
            open.Add(p);
            return p;
        }

        public Presentation OpenOld(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse,
            MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            return Open(FileName, ReadOnly, Untitled, WithWindow);
        }
    }

    public class Presentation
    {
        private readonly Presentations owner;
        internal readonly PresentationDocument pkg;
        internal readonly XElement xml;
        private readonly List<Slide> slides;

        internal Presentation(Presentations owner, string fileName)
        {
            this.owner = owner;
            pkg = PresentationDocument.Open(Ox.Load(fileName), false);
            var part = pkg.PresentationPart;
            xml = Ox.Xml(part);
            slides = Ox.Cs(Ox.C(xml, "sldIdLst"), "sldId")
                .Select(s => new Slide(this, (SlidePart)part.GetPartById(Ox.R(s)))).ToList();
        }

        public Slides Slides { get { return new Slides(slides); } }

        public void Close()
        {
            if (!owner.open.Remove(this)) return;
            pkg.Dispose();
        }
    }

    public class Slides
    {
        private readonly List<Slide> list;
        internal Slides(List<Slide> list) { this.list = list; }
        public int Count { get { return list.Count; } }
        /// <summary>
        /// The index is 1-based as in PowerPoint. This stub takes only an integer, while PowerPoint
        /// also accepts a slide name. An index outside 1..Count throws the list's
        /// ArgumentOutOfRangeException rather than PowerPoint's COM error.
        /// </summary>
        public Slide this[int index] { get { return list[index - 1]; } }
    }

    public class Slide
    {
        internal readonly Presentation pres;
        internal readonly SlidePart part;
        internal readonly XElement xml, layout, master;
        private readonly Dictionary<string, int> theme;
        private readonly Dictionary<string, string> clrMap;

        internal Slide(Presentation pres, SlidePart part)
        {
            this.pres = pres;
            this.part = part;
            xml = Ox.Xml(part);
            var lp = part.SlideLayoutPart;
            layout = Ox.Xml(lp);
            var mp = lp == null ? null : lp.SlideMasterPart;
            master = Ox.Xml(mp);
            theme = Ox.ThemeColors(Ox.Xml(mp == null ? null : mp.ThemePart));
            var map = Ox.C(master, "clrMap");
            clrMap = map == null ? new Dictionary<string, string>() : map.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
        }

        /// <summary>A scheme colour name (tx1, bg1, accent1 ...) as BGR, through the master's colour map and theme.</summary>
        internal int Scheme(string name)
        {
            string mapped;
            if (name != null && clrMap.TryGetValue(name, out mapped)) name = mapped;
            int bgr;
            return name != null && theme.TryGetValue(name, out bgr) ? bgr : -1;
        }

        public Shapes Shapes
        {
            get
            {
                var tree = Ox.P(xml, "cSld", "spTree");
                var list = new List<Shape>();
                if (tree != null)
                    foreach (var e in tree.Elements())
                    {
                        var x = e.Name.LocalName == "AlternateContent" ? Ox.C(e, "Choice")?.Elements().FirstOrDefault() : e;
                        if (x != null && new[] { "sp", "grpSp", "graphicFrame", "cxnSp", "pic" }.Contains(x.Name.LocalName))
                            list.Add(new Shape(this, x));
                    }
                return new Shapes(list);
            }
        }

        public SlideShowTransition SlideShowTransition { get { return new SlideShowTransition(xml); } }

        /// <summary>The slide's background, or its layout's, or its master's.</summary>
        public ShapeRange Background
        {
            get
            {
                foreach (var x in new[] { xml, layout, master })
                {
                    var bg = Ox.P(x, "cSld", "bg");
                    if (bg == null) continue;
                    var c = bg.Descendants().FirstOrDefault(e => e.Name.LocalName.EndsWith("Clr") && e.Name.LocalName != "clrMap");
                    return new ShapeRange(Ox.DrawingColor(c, Scheme));
                }
                return new ShapeRange(16777215);
            }
        }
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> list;
        internal Shapes(List<Shape> list) { this.list = list; }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Shape
    {
        private readonly Slide slide;
        private readonly XElement x;
        internal Shape(Slide slide, XElement x) { this.slide = slide; this.x = x; }

        private XElement NvPr { get { return x.Elements().FirstOrDefault(e => e.Name.LocalName.StartsWith("nv")); } }
        private XElement Ph { get { return Ox.P(NvPr, "nvPr", "ph"); } }

        public MsoShapeType Type
        {
            get
            {
                if (Ph != null) return MsoShapeType.msoPlaceholder;
                switch (x.Name.LocalName)
                {
                    case "pic": return MsoShapeType.msoPicture;
                    case "grpSp": return MsoShapeType.msoGroup;
                    case "cxnSp": return MsoShapeType.msoLine;
                    case "graphicFrame":
                        string uri = Ox.A(x.Descendants().FirstOrDefault(e => e.Name.LocalName == "graphicData"), "uri") ?? "";
                        return uri.EndsWith("/chart") ? MsoShapeType.msoChart : uri.EndsWith("/table") ? MsoShapeType.msoTable
                             : uri.EndsWith("/diagram") ? MsoShapeType.msoSmartArt : MsoShapeType.msoEmbeddedOLEObject;
                    default:
                        return Ox.A(Ox.C(NvPr, "cNvSpPr"), "txBox") == "1" ? MsoShapeType.msoTextBox : MsoShapeType.msoAutoShape;
                }
            }
        }

        internal string Text
        {
            get
            {
                return string.Join("\r", Ox.Cs(Ox.C(x, "txBody"), "p").Select(p => string.Concat(p.Elements().Select(r =>
                    r.Name.LocalName == "br" ? "\v" : r.Name.LocalName == "r" || r.Name.LocalName == "fld" ? (Ox.C(r, "t") != null ? Ox.C(r, "t").Value : "") : ""))));
            }
        }

        /// <summary>The text colour of the first run: its own, else the shape's list style, shape style, or the slide's default text style.</summary>
        internal int FontColor
        {
            get
            {
                Func<XElement, int> fill = rPr => Ox.DrawingColor(Ox.C(rPr, "solidFill"), slide.Scheme);
                var body = Ox.C(x, "txBody");
                var run = body == null ? null : body.Descendants().FirstOrDefault(e => e.Name.LocalName == "r");
                int c = fill(Ox.C(run, "rPr"));
                if (c < 0) c = fill(Ox.P(body, "lstStyle", "lvl1pPr", "defRPr"));
                if (c < 0) c = Ox.DrawingColor(Ox.P(x, "style", "fontRef"), slide.Scheme);
                if (c < 0)
                {
                    XElement styles;
                    if (Ph == null) styles = Ox.C(slide.pres.xml, "defaultTextStyle");
                    else
                    {
                        string t = Ox.A(Ph, "type") ?? "body";
                        styles = Ox.P(slide.master, "txStyles", t == "title" || t == "ctrTitle" ? "titleStyle" : t == "body" || t == "subTitle" || t == "obj" ? "bodyStyle" : "otherStyle");
                    }
                    c = fill(Ox.P(styles, "lvl1pPr", "defRPr"));
                }
                return c >= 0 ? c : Math.Max(0, slide.Scheme("tx1"));
            }
        }

        /// <summary>The outline colour: the shape's own line, else its style's; 0 when neither says.</summary>
        internal int LineColor
        {
            get
            {
                int c = Ox.DrawingColor(Ox.C(Ox.P(x, "spPr", "ln"), "solidFill"), slide.Scheme);
                if (c < 0) c = Ox.DrawingColor(Ox.P(x, "style", "lnRef"), slide.Scheme);
                return Math.Max(0, c);
            }
        }

        /// <summary>
        /// This stub returns a text frame for every shape kind. A picture, line or group therefore
        /// gives empty text and a colour, where PowerPoint throws because the shape has no text
        /// frame.
        /// </summary>
        public TextFrame TextFrame { get { return new TextFrame(this, Ox.P(x, "txBody", "bodyPr")); } }
        /// <summary>
        /// This stub returns the shape's text for any shape. PowerPoint raises an error when
        /// TextEffect is read on a shape that is not WordArt.
        /// </summary>
        public TextEffectFormat TextEffect { get { return new TextEffectFormat(Text); } }
        public LineFormat Line { get { return new LineFormat(LineColor); } }
        public AnimationSettings AnimationSettings { get { return new AnimationSettings(slide.xml, Ox.A(Ox.C(NvPr, "cNvPr"), "id")); } }
        public ActionSettings ActionSettings { get { return new ActionSettings(slide.part, Ox.C(NvPr, "cNvPr")); } }
    }

    public class TextFrame
    {
        private readonly Shape s;
        private readonly XElement bodyPr;
        internal TextFrame(Shape s, XElement bodyPr) { this.s = s; this.bodyPr = bodyPr; }
        public TextRange TextRange { get { return new TextRange(s); } }

        public MsoTextOrientation Orientation
        {
            get
            {
                switch (Ox.A(bodyPr, "vert"))
                {
                    case "vert": return MsoTextOrientation.msoTextOrientationDownward;
                    case "vert270": return MsoTextOrientation.msoTextOrientationUpward;
                    case "eaVert": case "mongolianVert": return MsoTextOrientation.msoTextOrientationVerticalFarEast;
                    case "wordArtVert": case "wordArtVertRtl": return MsoTextOrientation.msoTextOrientationVertical;
                    default: return MsoTextOrientation.msoTextOrientationHorizontal;
                }
            }
        }
    }

    public class TextRange
    {
        private readonly Shape s;
        internal TextRange(Shape s) { this.s = s; }
        /// <summary>Paragraphs joined by "\r", line breaks as "\v", as PowerPoint shows them.</summary>
        public string Text { get { return s.Text; } }
        public Font Font { get { return new Font(s.FontColor); } }
    }

    public class Font
    {
        internal Font(int color) { Color = new ColorFormat(color); }
        public ColorFormat Color { get; private set; }
    }

    public class ColorFormat
    {
        internal ColorFormat(int rgb) { RGB = rgb; }
        /// <summary>Office's BGR number (red = 255).</summary>
        public int RGB { get; private set; }
    }

    public class LineFormat
    {
        internal LineFormat(int color) { ForeColor = new ColorFormat(color); }
        public ColorFormat ForeColor { get; private set; }
    }

    public class ShapeRange
    {
        internal ShapeRange(int color) { Fill = new FillFormat(color < 0 ? 16777215 : color); }
        public FillFormat Fill { get; private set; }
    }

    public class FillFormat
    {
        internal FillFormat(int color) { ForeColor = new ColorFormat(color); }
        public ColorFormat ForeColor { get; private set; }
    }

    public class TextEffectFormat
    {
        internal TextEffectFormat(string text) { Text = text; }
        public string Text { get; private set; }
    }

    public class AnimationSettings
    {
        private readonly XElement slide;
        private readonly string id;
        internal AnimationSettings(XElement slide, string id) { this.slide = slide; this.id = id; }

        /// <summary>The shape's first entrance effect in the slide's timing, as the legacy effect it stands for;
        /// ppEffectNone when it has none or one with no legacy name here.</summary>
        public PpEntryEffect EntryEffect
        {
            get
            {
                var timing = Ox.C(slide, "timing");
                if (timing == null || id == null) return PpEntryEffect.ppEffectNone;
                var ctn = timing.Descendants().FirstOrDefault(e => e.Name.LocalName == "cTn" && Ox.A(e, "presetClass") == "entr"
                    && e.Descendants().Any(t => t.Name.LocalName == "spTgt" && Ox.A(t, "spid") == id));
                if (ctn == null) return PpEntryEffect.ppEffectNone;
                int sub = Ox.I(Ox.A(ctn, "presetSubtype"), 0);
                switch (Ox.I(Ox.A(ctn, "presetID"), 0))
                {
                    case 1: return PpEntryEffect.ppEffectAppear;
                    case 2:
                        switch (sub)
                        {
                            case 1: return PpEntryEffect.ppEffectFlyFromTop;
                            case 2: return PpEntryEffect.ppEffectFlyFromRight;
                            case 3: return PpEntryEffect.ppEffectFlyFromTopRight;
                            case 6: return PpEntryEffect.ppEffectFlyFromBottomRight;
                            case 8: return PpEntryEffect.ppEffectFlyFromLeft;
                            case 9: return PpEntryEffect.ppEffectFlyFromTopLeft;
                            case 12: return PpEntryEffect.ppEffectFlyFromBottomLeft;
                            default: return PpEntryEffect.ppEffectFlyFromBottom;
                        }
                    case 3: return sub == 5 ? PpEntryEffect.ppEffectBlindsVertical : PpEntryEffect.ppEffectBlindsHorizontal;
                    case 4: return sub == 32 ? PpEntryEffect.ppEffectBoxOut : PpEntryEffect.ppEffectBoxIn;
                    case 5: return sub == 5 ? PpEntryEffect.ppEffectCheckerboardDown : PpEntryEffect.ppEffectCheckerboardAcross;
                    case 9: return PpEntryEffect.ppEffectDissolve;
                    case 10: return PpEntryEffect.ppEffectFade;
                    case 22:
                        return sub == 1 ? PpEntryEffect.ppEffectWipeDown : sub == 2 ? PpEntryEffect.ppEffectWipeLeft
                             : sub == 8 ? PpEntryEffect.ppEffectWipeRight : PpEntryEffect.ppEffectWipeUp;
                }
                return PpEntryEffect.ppEffectNone;
            }
        }
    }

    public class SlideShowTransition
    {
        private readonly XElement slide;
        internal SlideShowTransition(XElement slide) { this.slide = slide; }

        /// <summary>The slide's transition as PowerPoint's legacy effect; ppEffectNone when there is none or it has no legacy name here.</summary>
        public PpEntryEffect EntryEffect
        {
            get
            {
                foreach (var t in slide.Descendants().Where(e => e.Name.LocalName == "transition"))
                    foreach (var e in t.Elements())
                    {
                        var fx = Map(e.Name.LocalName, Ox.A(e, "dir"), Ox.A(e, "thruBlk") == "1" || Ox.A(e, "thruBlk") == "true");
                        if (fx != PpEntryEffect.ppEffectNone) return fx;
                    }
                return PpEntryEffect.ppEffectNone;
            }
        }

        private static PpEntryEffect Map(string name, string dir, bool thruBlack)
        {
            switch (name)
            {
                case "blinds": return dir == "vert" ? PpEntryEffect.ppEffectBlindsVertical : PpEntryEffect.ppEffectBlindsHorizontal;
                case "checker": return dir == "vert" ? PpEntryEffect.ppEffectCheckerboardDown : PpEntryEffect.ppEffectCheckerboardAcross;
                case "cover":
                    switch (dir)
                    {
                        case "u": return PpEntryEffect.ppEffectCoverUp;
                        case "r": return PpEntryEffect.ppEffectCoverRight;
                        case "d": return PpEntryEffect.ppEffectCoverDown;
                        case "lu": return PpEntryEffect.ppEffectCoverLeftUp;
                        case "ru": return PpEntryEffect.ppEffectCoverRightUp;
                        case "ld": return PpEntryEffect.ppEffectCoverLeftDown;
                        case "rd": return PpEntryEffect.ppEffectCoverRightDown;
                        default: return PpEntryEffect.ppEffectCoverLeft;
                    }
                case "pull": return string.IsNullOrEmpty(dir) || dir == "l" ? PpEntryEffect.ppEffectUncoverLeft : dir == "r" ? PpEntryEffect.ppEffectUncoverRight : PpEntryEffect.ppEffectNone;
                case "cut": return thruBlack ? PpEntryEffect.ppEffectCutThroughBlack : PpEntryEffect.ppEffectCut;
                case "dissolve": return PpEntryEffect.ppEffectDissolve;
                case "fade": return PpEntryEffect.ppEffectFade;
                case "random": return PpEntryEffect.ppEffectRandom;
                case "zoom": return dir == "in" ? PpEntryEffect.ppEffectBoxIn : PpEntryEffect.ppEffectBoxOut;   // the "box" transitions
                case "wipe":
                    return dir == "u" ? PpEntryEffect.ppEffectWipeUp : dir == "r" ? PpEntryEffect.ppEffectWipeRight
                         : dir == "d" ? PpEntryEffect.ppEffectWipeDown : PpEntryEffect.ppEffectWipeLeft;
            }
            return PpEntryEffect.ppEffectNone;
        }
    }

    public class ActionSettings
    {
        private readonly SlidePart part;
        private readonly XElement cNvPr;
        internal ActionSettings(SlidePart part, XElement cNvPr) { this.part = part; this.cNvPr = cNvPr; }
        public ActionSetting this[PpMouseActivation Index]
        {
            // Any value other than ppMouseClick reads the hover link. A shape with no such link
            // yields an ActionSetting whose Action is ppActionNone and whose Hyperlink address is
            // empty.
            get { return new ActionSetting(part, Ox.C(cNvPr, Index == PpMouseActivation.ppMouseClick ? "hlinkClick" : "hlinkHover")); }
        }
    }

    public class ActionSetting
    {
        private readonly SlidePart part;
        private readonly XElement link;
        internal ActionSetting(SlidePart part, XElement link) { this.part = part; this.link = link; }

        public PpActionType Action
        {
            get
            {
                if (link == null) return PpActionType.ppActionNone;
                string a = Ox.A(link, "action") ?? "";
                if (a.StartsWith("ppaction://hlinkshowjump"))
                {
                    string jump = a.Substring(a.IndexOf('=') + 1).ToLowerInvariant();
                    return jump == "nextslide" ? PpActionType.ppActionNextSlide : jump == "previousslide" ? PpActionType.ppActionPreviousSlide
                         : jump == "firstslide" ? PpActionType.ppActionFirstSlide : jump == "lastslide" ? PpActionType.ppActionLastSlide
                         : jump == "lastslideviewed" ? PpActionType.ppActionLastSlideViewed : PpActionType.ppActionEndShow;
                }
                if (a.StartsWith("ppaction://macro")) return PpActionType.ppActionRunMacro;
                if (a.StartsWith("ppaction://program")) return PpActionType.ppActionRunProgram;
                if (a.StartsWith("ppaction://noaction")) return PpActionType.ppActionNone;
                return PpActionType.ppActionHyperlink;
            }
        }

        public Hyperlink Hyperlink
        {
            get
            {
                string id = Ox.R(link);
                var rel = id == null ? null : part.HyperlinkRelationships.FirstOrDefault(r => r.Id == id);
                return new Hyperlink(rel == null ? "" : rel.Uri.OriginalString);
            }
        }
    }

    public class Hyperlink
    {
        internal Hyperlink(string address) { Address = address; }
        /// <summary>The link's target (a URL or file); empty for a jump inside the presentation.</summary>
        public string Address { get; private set; }
    }
}
