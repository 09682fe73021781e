/*
 * An HTTP module that runs OpenID logon during AuthenticateRequest for requests whose extension is
 * in the configured list and that have no authenticated user. When the logon form posts
 * openid_identifier, it builds a relying-party request that asks for email and nickname and
 * redirects to the provider. When the request carries a positive assertion, ValidateUser stores
 * the user and issues a forms-auth cookie, and the browser is sent to a local ReturnUrl or the
 * default page. Failures go back to the logon page with a message. _context holds the current
 * request for the helper methods, so onAuthenticateUser sets it before calling them.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ModulesAndHandlers
{
    public class OpenIdAuthenticationModule : IHttpModule {
        /// <summary>
        /// Reassigned at the start of every AuthenticateRequest call; ReturnError and
        /// IssueAuthTicket read it and only work once it is set.
        /// </summary>
        private HttpContext _context = null;

        private string DefaultRedirectUrl = "~/Authentication/OpenIdAuthentication.aspx";
        private string LoginUrl = "~/Authentication/OpenIdLogon.aspx";
        /// <summary>
        /// Comma-separated extensions, each with its leading dot, that the module handles; all
        /// other requests pass through untouched.
        /// </summary>
        private string ExtensionsToCheck = ".aspx";

        public void onAuthenticateUser(object source,EventArgs e) 
        {    
            _context = ((HttpApplication)source).Context;

            // *** Only authenticate requests for the configured extensions
            string Extension = Path.GetExtension(
                                    _context.Request.FilePath.ToLower() );

            // Commas on both sides force whole-entry matches: "/Admin/Default.aspx" gives
            // ",.aspx," which is found in ",.aspx,", while a path with no extension gives ",," and
            // is skipped.
            if (!("," + ExtensionsToCheck + ",").Contains("," + Extension + ","))
                return;


            // Requests that already have an authenticated identity skip the whole OpenID path.
            if ( (_context.User == null) || 
                 (_context.User.Identity == null) ||
                  !_context.User.Identity.IsAuthenticated ) 
            {
                // *** Create OpenID RelyingParty instance
                var rp = new DotNetOpenAuth.OpenId.RelyingParty.OpenIdRelyingParty();


                // *** Check whether a logon request was posted
                string providerUrl = _context.Request.Form["openid_identifier"];
                // A posted identifier means the logon form was submitted, so a new request to the
                // provider is started.
                if (!string.IsNullOrEmpty(providerUrl))
                {
                    DotNetOpenAuth.OpenId.RelyingParty.IAuthenticationRequest req;
                    try
                    {
                        // *** Parse the claimed id
                        var id = DotNetOpenAuth.OpenId.Identifier.Parse(providerUrl);

                        // *** Initiate login
                        req = rp.CreateRequest(id);
                    }
                    catch (Exception ex)
                    {
                        // Parse or discovery errors send the user back to the logon page with the
                        // exception text.
                        this.ReturnError(ex.Message);
                        return;
                    }

                    // *** Get user details
                    var claimsRequest = new DotNetOpenAuth.OpenId.Extensions.SimpleRegistration.ClaimsRequest();
                    // Require asks the provider for both values, but the assertion may still lack
                    // them, so the claims response is checked for null below.
                    claimsRequest.Email = DotNetOpenAuth.OpenId.Extensions.SimpleRegistration.DemandLevel.Require;
                    claimsRequest.Nickname = DotNetOpenAuth.OpenId.Extensions.SimpleRegistration.DemandLevel.Require;

                    req.AddExtension(claimsRequest);

                    req.RedirectToProvider();
                }            

                // Returns the provider's assertion when the current request carries one, and null
                // otherwise, such as on an ordinary page request.
                var authRes = rp.GetResponse();
                // *** If OpenID returns get nickname and validate the user
                if (authRes != null && authRes.Status == DotNetOpenAuth.OpenId.RelyingParty.AuthenticationStatus.Authenticated)
                {
                    // *** Nickname available?
                    var claim = authRes.GetExtension<DotNetOpenAuth.OpenId.Extensions.SimpleRegistration.ClaimsResponse>();
                    string nickname = null;
                    string email = null;
                    if (claim != null)
                    {
                        nickname = claim.Nickname;
                        email = claim.Email;
                    }

                    ValidationResults validationResult = 
                        this.ValidateUser(authRes.ClaimedIdentifier, nickname, email);
                    // Failed means the user record could not be saved; New and Found both go on to
                    // the redirect.
                    if (validationResult == ValidationResults.Failed || 
                        validationResult == ValidationResults.NotMatched)
                        this.ReturnError("User doesn't exist in OpenId provider.");

                    string redirUrl = _context.Request.QueryString["ReturnUrl"];
                    if (!string.IsNullOrEmpty(redirUrl))
                        redirUrl = HttpUtility.UrlDecode(redirUrl);

                    // Only a local ReturnUrl is followed; anything else goes to the default
                    // authenticated page.
                    if (IsLocalUrl(redirUrl))
                    {
                        _context.Response.Redirect(redirUrl);
                    }
                    else
                        _context.Response.Redirect(this.DefaultRedirectUrl);                
                }
                // *** The OpenId failed - report the error
                else if (authRes != null && authRes.Status != DotNetOpenAuth.OpenId.RelyingParty.AuthenticationStatus.Authenticated)
                {
                    // Uses the exception text when there is one, otherwise the status name, for
                    // example Canceled when the user declines at the provider.
                    ReturnError(authRes.Exception != null ? authRes.Exception.Message : authRes.Status.ToString());
                }
                else if ((_context.User == null) || (_context.User.Identity == null))
                {
                    _context.User = null;
                }
            }
        }

        /// <summary>
        /// Finds the user by claimed identifier or creates one, overwrites name and email with any
        /// non-empty claims, saves, and only after a successful save issues the forms ticket.
        /// Returns New for a created user, Found for an existing one and Failed if the save fails.
        /// </summary>
        private ValidationResults ValidateUser(string claimedIdentifier, string nickName, string email)
        {
            ValidationResults results = ValidationResults.Found;

            var repository = new UserRepository();
            var user = repository.GetUserFromOpenId(claimedIdentifier);

            // *** New user entry
            if (user == null)
            {
                user = new User()
                {
                    OpenId = claimedIdentifier,
                    Email = email,
                    FullName = nickName,
                };
                results = ValidationResults.New;
            }

            if (!string.IsNullOrEmpty(nickName))
                user.FullName = nickName;

            if (!string.IsNullOrEmpty(email))
                user.Email = email;

            string domain;
            if (string.IsNullOrEmpty(user.FullName))
            {
                // The domain is wrapped in parentheses only when the extraction returns text;
                // otherwise the name becomes "New Account " with a trailing space.
                domain = Westwind.Utilities.StringUtils.ExtractString(claimedIdentifier, ".", ".com");
                if (!string.IsNullOrEmpty(domain))
                    domain = " (" + domain + ")";

                user.FullName = "New Account " + domain;
            }

            bool result = repository.Save(user);
            if (!result)
                return ValidationResults.Failed;

            // Always non-persistent here, so the cookie lasts only for the browser session.
            this.IssueAuthTicket(user.OpenId, false);
            
            return results;
        }


        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            if (url.StartsWith("~/"))
                return true;
            return url.StartsWith("/") && !url.StartsWith("//") && !url.StartsWith("/\\");
        }

        private void ReturnError(string message)
        {
            // The prefix and the message are URL-encoded together into the logon page's message
            // parameter, which that page HTML-encodes before display.
            _context.Response.Redirect(this.LoginUrl +  "?message=" + HttpUtility.UrlEncode("OpenId Logon failed: " + message));
        }

        /// <summary>
        /// Builds a 20-minute ticket whose user data repeats the user name and encrypts it into the
        /// forms cookie. It also sets the request's User, so later stages of this same request
        /// already see an authenticated identity.
        /// </summary>
        private FormsAuthenticationTicket IssueAuthTicket(string userName, bool rememberMe)
        {
            // *** Create the forms authentication ticket 
            FormsAuthenticationTicket authTicket =
                new FormsAuthenticationTicket(
                    1,                             // version
                    userName,                      // user_name
                    DateTime.Now,                  // issue_date
                    DateTime.Now.AddMinutes(20),   // expiration
                    rememberMe,                    // persistent
                    userName);          // user_data

            string encTicket = FormsAuthentication.Encrypt(authTicket);

            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName,
                                               encTicket);
            // Without rememberMe the cookie has no expiry and ends with the browser session, while
            // the ticket still expires after 20 minutes.
            if (rememberMe)
                cookie.Expires = DateTime.Now.AddDays(10);

            this._context.User = new System.Security.Principal.GenericPrincipal(new FormsIdentity(authTicket), null);

            _context.Response.Cookies.Add(cookie);
            return authTicket;
        }

        #region IHttpModule Members

        public void Init(HttpApplication context)
        {
            // The only event the module handles, so onAuthenticateUser runs once for each request.
            context.AuthenticateRequest += new EventHandler(onAuthenticateUser);
        }

        public void Dispose()
        {            
        }

        #endregion
    }
}
