/*
 * Turns HTML into plain text with three regex passes followed by entity decoding.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace Lorririx.API.Common
{
    /// <summary>
    /// HTML 转纯文本：去掉脚本、样式与标记，换行标记转为换行，解码字符实体
    /// </summary>
    public class HtmlToText
    {
        public string Convert(string html)
        {
            RegexOptions opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            // The backreference makes each block end at the closing tag of the same name, and the
            // block's content is dropped along with it.
            string s = Regex.Replace(html ?? "", @"<(script|style)\b.*?</\1\s*>", "", opt);
            s = Regex.Replace(s, @"<(br|/p|/div|/li|/tr)\b[^>]*>", "\n", opt);
            // Entities are decoded last so that text such as &lt;b&gt; is not removed as a tag;
            // e.g. "a<br/>b&amp;c" gives a, a newline, then "b&c".
            return WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", ""));
        }
    }
}
