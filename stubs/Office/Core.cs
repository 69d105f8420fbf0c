// Stand-in for Microsoft Office interop (office.dll, Microsoft.Office.Core). It is not Office: the Word, Excel and
// PowerPoint stand-ins read the files themselves through ClosedXML / DocumentFormat.OpenXml. Only the enum values the
// project's code uses are declared, plus the few the stand-ins answer (values are Office's own).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }

    public enum MsoShapeType
    {
        msoAutoShape = 1, msoChart = 3, msoComment = 4, msoGroup = 6, msoEmbeddedOLEObject = 7, msoLine = 9,
        msoPicture = 13, msoPlaceholder = 14, msoTextEffect = 15, msoTextBox = 17, msoTable = 19, msoSmartArt = 24
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2, msoTextOrientationDownward = 3,
        msoTextOrientationVerticalFarEast = 4, msoTextOrientationVertical = 5
    }
}

namespace Microsoft.Office.Stub
{
    /// <summary>Small helpers shared by the stand-ins: reading a file, XML of a package part, colours.</summary>
    internal static class Ox
    {
        /// <summary>The file's bytes, read while others may still have it open (the stand-ins never write it).</summary>
        internal static MemoryStream Load(object fileName)
        {
            string path = fileName as string;
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("No file name.");
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var ms = new MemoryStream();
                fs.CopyTo(ms);
                ms.Position = 0;
                return ms;
            }
        }

        internal static XElement Xml(OpenXmlPart part)
        {
            if (part == null) return null;
            using (var s = part.GetStream(FileMode.Open, FileAccess.Read)) return XDocument.Load(s).Root;
        }

        /// <summary>Attribute by local name, whatever its namespace.</summary>
        internal static string A(XElement e, string name)
        {
            if (e == null) return null;
            foreach (var a in e.Attributes()) if (a.Name.LocalName == name) return a.Value;
            return null;
        }

        /// <summary>The r:id attribute (a relationship id).</summary>
        internal static string R(XElement e)
        {
            return e == null ? null : (string)e.Attribute(XName.Get("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships"));
        }

        /// <summary>First child by local name.</summary>
        internal static XElement C(XElement e, string name)
        {
            return e == null ? null : e.Elements().FirstOrDefault(x => x.Name.LocalName == name);
        }

        internal static IEnumerable<XElement> Cs(XElement e, string name)
        {
            return e == null ? Enumerable.Empty<XElement>() : e.Elements().Where(x => x.Name.LocalName == name);
        }

        /// <summary>Descendant path by local names, e.g. P(sp, "nvSpPr", "cNvPr").</summary>
        internal static XElement P(XElement e, params string[] names)
        {
            foreach (var n in names) e = C(e, n);
            return e;
        }

        internal static int I(string s, int dflt)
        {
            double d;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : dflt;
        }

        internal static bool On(XElement e)
        {
            string v = A(e, "val");
            return v == null || !(v == "0" || v == "false" || v == "off");
        }

        /// <summary>"RRGGBB" or "AARRGGBB" to Office's BGR integer (red = 255), or -1.</summary>
        internal static int Bgr(string hex)
        {
            if (hex == null) return -1;
            if (hex.Length == 8) hex = hex.Substring(2);
            int rgb;
            if (hex.Length != 6 || !int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb)) return -1;
            return ((rgb >> 16) & 0xFF) | (rgb & 0xFF00) | ((rgb & 0xFF) << 16);
        }

        internal static int Bgr(int r, int g, int b) { return r | (g << 8) | (b << 16); }

        /// <summary>The colour scheme of a DrawingML theme: dk1, lt1, dk2, lt2, accent1..6, hlink, folHlink as BGR.</summary>
        internal static Dictionary<string, int> ThemeColors(XElement theme)
        {
            var d = new Dictionary<string, int>();
            var scheme = theme == null ? null : theme.Descendants().FirstOrDefault(x => x.Name.LocalName == "clrScheme");
            if (scheme == null) return d;
            foreach (var c in scheme.Elements())
            {
                var v = c.Elements().FirstOrDefault();
                if (v == null) continue;
                int bgr = v.Name.LocalName == "sysClr" ? Bgr(A(v, "lastClr")) : Bgr(A(v, "val"));
                if (bgr >= 0) d[c.Name.LocalName] = bgr;
            }
            return d;
        }

        /// <summary>A DrawingML colour element (srgbClr, schemeClr, sysClr, prstClr) as BGR, or -1. Luminance modifiers are ignored.</summary>
        internal static int DrawingColor(XElement fillOrColor, Func<string, int> scheme)
        {
            if (fillOrColor == null) return -1;
            var c = fillOrColor.Name.LocalName.EndsWith("Clr") ? fillOrColor : fillOrColor.Elements().FirstOrDefault(x => x.Name.LocalName.EndsWith("Clr"));
            if (c == null) return -1;
            switch (c.Name.LocalName)
            {
                case "srgbClr": return Bgr(A(c, "val"));
                case "sysClr": return Bgr(A(c, "lastClr"));
                case "schemeClr": return scheme == null ? -1 : scheme(A(c, "val"));
                case "prstClr":
                    var k = System.Drawing.Color.FromName(A(c, "val") ?? "");
                    return k.IsKnownColor ? Bgr(k.R, k.G, k.B) : -1;
                case "scrgbClr":
                    Func<string, int> pc = n => (int)Math.Round(I(A(c, n), 0) / 100000.0 * 255);
                    return Bgr(pc("r"), pc("g"), pc("b"));
            }
            return -1;
        }
    }
}
