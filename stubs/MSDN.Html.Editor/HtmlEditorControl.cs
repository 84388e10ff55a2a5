// Stands in for MSDN.Html.Editor.HtmlEditorControl, the HTML editor control of the MSDN sample library:
// a text control holding the HTML, edited as its source. Its text without tags is read through
// HtmlAgilityPack.
using System.Net;
using System.Windows.Forms;
using HtmlAgilityPack;

namespace MSDN.Html.Editor
{
    public class HtmlEditorControl : TextBox
    {
        public HtmlEditorControl()
        {
            Multiline = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            ScrollBars = ScrollBars.Vertical;
        }

        /// <summary>The HTML of the document.</summary>
        public string InnerHtml
        {
            get { return Text; }
            set { Text = value ?? string.Empty; }
        }

        /// <summary>The text of the document without its tags; setting it replaces the document with that text.</summary>
        public string InnerText
        {
            get
            {
                HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
                document.LoadHtml(Text);
                return HtmlEntity.DeEntitize(document.DocumentNode.InnerText).Trim();
            }
            set { Text = WebUtility.HtmlEncode(value ?? string.Empty); }
        }
    }
}
