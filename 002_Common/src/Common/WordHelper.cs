/*
 * Builds a .docx in memory with the Open XML SDK. Open must come first: it creates the package in
 * a MemoryStream with one empty paragraph, which becomes the current one. Text and images are
 * appended to the current paragraph, and a newline in the text starts a new one. SaveAs closes the
 * package and writes its bytes to disk, while QuitApp drops it. After either, Open must be called
 * again before any further inserts.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 生成 Word 文档（.docx，经 DocumentFormat.OpenXml 写出，无需安装 Word）。
    /// 文本依次写在文末，"\n" 开始新段落。
    /// </summary>
    public class WordHelper
    {
        private MemoryStream stream;
        private WordprocessingDocument doc;
        private Body body;
        /// <summary>
        /// The current paragraph, which the next text or image is appended to.
        /// </summary>
        private Paragraph para;

        /// <summary>新建空文档</summary>
        public void Open()
        {
            stream = new MemoryStream();
            doc = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document);
            doc.AddMainDocumentPart().Document = new Document(body = new Body());
            para = body.AppendChild(new Paragraph());
        }

        public void InsertText(string text)
        {
            InsertText(new FontEntity { strTextContent = text });
        }

        /// <summary>按字体、字号、对齐写入文本</summary>
        public void InsertText(FontEntity fe)
        {
            // E.g. "a\nb" appends a to the current paragraph and b to a new one; a trailing
            // newline leaves a new empty paragraph current for the next call.
            string[] lines = (fe.strTextContent ?? "").Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) para = body.AppendChild(new Paragraph());
                if (lines[i] == "") continue;
                string align = (fe.alignment ?? "").ToLower();
                if (align == "center" || align == "right" || align == "left")
                    para.ParagraphProperties = new ParagraphProperties(new Justification { Val = align == "center" ? JustificationValues.Center : align == "right" ? JustificationValues.Right : JustificationValues.Left });
                RunProperties rp = new RunProperties();
                if (!string.IsNullOrEmpty(fe.fontName))
                    rp.Append(new RunFonts { Ascii = fe.fontName, HighAnsi = fe.fontName, EastAsia = fe.fontName });
                if (fe.fontSize > 0)
                    rp.Append(new FontSize { Val = (fe.fontSize * 2).ToString() });
                // Preserve keeps leading and trailing spaces that Word would otherwise drop.
                para.Append(new Run(rp, new Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve }));
            }
        }

        /// <summary>插入图片（按 96 dpi 的原始大小）</summary>
        public void InsertImage(string file)
        {
            long cx, cy;
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(file))
            {
                // There are 9525 EMU per pixel at 96 dpi (914400 / 96); e.g. a 200×100 image
                // becomes 1905000 × 952500 EMU.
                cx = img.Width * 9525L;
                cy = img.Height * 9525L;
            }
            string ext = Path.GetExtension(file).ToLower();
            // Extensions not listed here are stored as PNG.
            ImagePart part = doc.MainDocumentPart.AddImagePart(ext == ".jpg" || ext == ".jpeg" ? ImagePartType.Jpeg : ext == ".gif" ? ImagePartType.Gif : ext == ".bmp" ? ImagePartType.Bmp : ImagePartType.Png);
            using (FileStream fs = File.OpenRead(file))
                part.FeedData(fs);
            string rid = doc.MainDocumentPart.GetIdOfPart(part);
            // Counting the existing drawings keeps each picture's DocProperties id distinct.
            uint id = (uint)body.Descendants<Drawing>().Count() + 1;
            A.Graphic graphic = new A.Graphic(new A.GraphicData(new PIC.Picture(
                new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = 0U, Name = Path.GetFileName(file) }, new PIC.NonVisualPictureDrawingProperties()),
                new PIC.BlipFill(new A.Blip { Embed = rid }, new A.Stretch(new A.FillRectangle())),
                new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry { Preset = A.ShapeTypeValues.Rectangle })))
            { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" });
            para.Append(new Run(new Drawing(new DW.Inline(new DW.Extent { Cx = cx, Cy = cy }, new DW.DocProperties { Id = id, Name = "图片 " + id }, graphic))));
        }

        public void SaveAs(string file)
        {
            // Disposing the package flushes its parts into the stream, so it must come before
            // ToArray.
            doc.Dispose();
            doc = null;
            File.WriteAllBytes(file, stream.ToArray());
        }

        /// <summary>关闭文档（未保存的内容丢弃）</summary>
        public void QuitApp()
        {
            if (doc != null) doc.Dispose();
            doc = null;
        }
    }
}
