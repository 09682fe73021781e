using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ModulesAndHandlers.Authentication
{
    public class OpenIdAuthentication :  System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.ValidateUser();
        }

        /// <summary>
        /// Check User status. If the user is not authenticated 
        /// the request is rejected with a 401 status
        /// </summary>
        private void ValidateUser()
        {
            // The null checks come first so that Identity is never read on a null User.
            if ((this.User == null) ||
                 (this.User.Identity == null) ||
                 !this.User.Identity.IsAuthenticated)
            {
                Response.StatusCode = 401;
                // Response.End stops processing here, so an unauthenticated caller gets only the
                // 401 status.
                Response.End();
            }
        }
    }
}
