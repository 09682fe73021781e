// Replacement for the Westwind.Web.Controls and Westwind.Utilities members that ModulesAndHandlers
// calls (no version is served by the package registry).
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Westwind.Web.Controls
{
    /// <summary>Shows an error or a message on a page; renders nothing until given one.</summary>
    public class ErrorDisplay : WebControl
    {
        public string Text { get; set; }

        public void ShowError(string message)
        {
            Show(message, "errordisplay-error");
        }

        public void ShowMessage(string message)
        {
            Show(message, "errordisplay-message");
        }

        private void Show(string message, string cssClass)
        {
            Text = message;
            CssClass = cssClass;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Text))
                writer.Write("<div id=\"" + ClientID + "\" class=\"" + CssClass + "\">" + Text + "</div>");
        }
    }

    /// <summary>A page that shows the header, message and link it is given in the request.</summary>
    public class MessageDisplayBase : Page
    {
        public void DisplayPage(Label header, Label message, Label redirectLink)
        {
            header.Text = HttpUtility.HtmlEncode(Request["header"]);
            message.Text = HttpUtility.HtmlEncode(Request["message"]);
            string url = Request["url"];
            redirectLink.Text = string.IsNullOrEmpty(url) ? "" :
                "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(url) + "</a>";
        }
    }
}

namespace Westwind.Utilities
{
    public static class StringUtils
    {
        /// <summary>The text between the first beginDelim and the endDelim after it; empty when either is missing.</summary>
        public static string ExtractString(string source, string beginDelim, string endDelim)
        {
            int begin = source.IndexOf(beginDelim, StringComparison.Ordinal);
            if (begin < 0)
                return "";
            begin += beginDelim.Length;
            int end = source.IndexOf(endDelim, begin, StringComparison.Ordinal);
            return end < 0 ? "" : source.Substring(begin, end - begin);
        }
    }
}
