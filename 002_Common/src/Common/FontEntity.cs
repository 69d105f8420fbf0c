/*
 * Describes one piece of text with its font name, size in points, colour and alignment, as
 * WordHelper.InsertText consumes it.
 */
using System.Collections.Generic;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 一段带格式的文本（导出 Word 用）
    /// </summary>
    public class FontEntity
    {
        public string strTextContent = "";
        public string fontName = "";
        /// <summary>字号（磅），0 为默认</summary>
        public int fontSize;
        public string fontColor = "";
        /// <summary>对齐：Center、Right、left</summary>
        public string alignment = "";
    }

    /// <summary>
    /// Append-only wrapper over a list whose items are read back by index.
    /// </summary>
    public class FontEntityCollection
    {
        private readonly List<FontEntity> items = new List<FontEntity>();

        public void Add(FontEntity fe) { items.Add(fe); }

        public int Count { get { return items.Count; } }

        public FontEntity this[int index] { get { return items[index]; } }
    }
}
