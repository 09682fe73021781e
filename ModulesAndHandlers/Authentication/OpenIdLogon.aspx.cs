/*
 * Shows feedback on the OpenID logon page: any message parameter is HTML-encoded and displayed,
 * and an action parameter of logout signs the user out of forms authentication and confirms it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetOpenAuth.OpenId.Extensions.SimpleRegistration;
using DotNetOpenAuth.OpenId.RelyingParty;
using System.Security.Principal;

namespace ModulesAndHandlers.Authentication
{
    public class OpenIdLogon : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Westwind.Web.Controls.ErrorDisplay ErrorDisplay;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The authentication module redirects here with this parameter on failure; encoding
            // stops request text from rendering as markup.
            var message = Request.Params["message"];
            if (!string.IsNullOrEmpty(message))
                this.ErrorDisplay.ShowError(HttpUtility.HtmlEncode(message));

            string action = Request.Params["action"] ?? "";
            // The empty-string default above keeps ToLower from throwing, and lowering makes
            // "Logout" match too.
            if (action.ToLower() == "logout")
            {
                FormsAuthentication.SignOut();
                this.ErrorDisplay.ShowMessage("You've been logged out of OpenId");
            }
        }        
    }
}
