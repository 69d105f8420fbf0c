/*
 * Pairs display text with a key; ToString returns the text, so list controls show TextField.
 */
namespace Lorririx.API.Common
{
    /// <summary>下拉列表项</summary>
    public class MyListItem
    {
        public string TextField { get; set; }
        public string ValueField { get; set; }

        public override string ToString()
        {
            return TextField;
        }
    }
}
