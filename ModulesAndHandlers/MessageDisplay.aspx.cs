/*
 * Code-behind for the message page: on each load it hands its header, message and redirect-link
 * labels to the inherited DisplayPage to fill.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ModulesAndHandlers
{
    public class MessageDisplay : Westwind.Web.Controls.MessageDisplayBase
    {
        protected System.Web.UI.WebControls.Image imgLogo;
        protected Label lblHeader;
        protected Label lblMessage;
        protected Label lblRedirectHyperLink;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.DisplayPage(this.lblHeader, this.lblMessage, this.lblRedirectHyperLink);
        }
    }
}
