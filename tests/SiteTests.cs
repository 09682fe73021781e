/*
 * Walks the ModulesAndHandlers site over HTTP with an HttpClient that keeps cookies, checking the
 * path finally reached after redirects and the text of that page. Each instance makes its own
 * identifier, so the users it creates in the site's Users.xml never clash, and a new SiteTests
 * acts as a second browser without the first one's cookies. Logon posts an identifier to the logon
 * page, while the tests that put openid.mode in a query string send the provider's answer
 * themselves.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Goes through the ModulesAndHandlers site served by serve.sh on 127.0.0.1:8080, as a browser would.</summary>
    public class SiteTests
    {
        const string Site = "http://127.0.0.1:8080";
        /// <summary>
        /// The handler follows redirects by default, so the response's RequestMessage.RequestUri is
        /// the last page reached.
        /// </summary>
        readonly HttpClient browser = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site) };
        /// <summary>
        /// Unique per instance, so each test logs on as a user not yet stored.
        /// </summary>
        readonly string identifier = "http://user" + Guid.NewGuid().ToString("N") + ".example.com";

        Tuple<string, string> Get(string url)
        {
            var response = browser.GetAsync(url).Result;
            return Tuple.Create(response.RequestMessage.RequestUri.PathAndQuery, response.Content.ReadAsStringAsync().Result);
        }

        Tuple<string, string> Logon(string returnUrl, string openId)
        {
            var form = new FormUrlEncodedContent(new[] { Tuple.Create("openid_identifier", openId) }.ToDictionary(t => t.Item1, t => t.Item2));
            // ReturnUrl is escaped into the query string and left off when null, which lets the
            // tests reach the default landing page.
            var response = browser.PostAsync("/Authentication/OpenIdLogon.aspx" + (returnUrl == null ? "" : "?ReturnUrl=" + Uri.EscapeDataString(returnUrl)), form).Result;
            return Tuple.Create(response.RequestMessage.RequestUri.PathAndQuery, response.Content.ReadAsStringAsync().Result);
        }

        static string StoredName(string openId)
        {
            // Reads Users.xml straight from the site's folder on disk; Assert.Single fails when
            // the identifier is stored zero times or more than once.
            var users = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../ModulesAndHandlers/App_Data/Users.xml"));
            return (string)Assert.Single(users.Root.Elements("user").Where(u => (string)u.Attribute("openId") == openId)).Attribute("fullName");
        }

        [Fact]
        public void LogonFromAdminCreatesTheUserOnceAndReturnsToAdmin()
        {
            // Without the cookie the admin page redirects to the logon page with itself as
            // ReturnUrl.
            var refused = Get("/Admin/Default.aspx");
            Assert.StartsWith("/Authentication/OpenIdLogon.aspx?ReturnUrl=", refused.Item1);

            var landed = Logon("/Admin/Default.aspx", identifier);
            Assert.Equal("/Admin/Default.aspx", landed.Item1);
            Assert.Contains("Admin area for " + identifier + ".", landed.Item2);

            // A second logon with the same identifier from a fresh client; the Single check in
            // StoredName confirms it added no second entry.
            new SiteTests().Logon(null, identifier);
            Assert.Equal("New Account  (example)", StoredName(identifier));
        }

        [Fact]
        public void LogonFollowsOnlyLocalReturnUrls()
        {
            Assert.Equal("/Authentication/OpenIdAuthentication.aspx", Logon(null, identifier).Item1);
            Assert.Equal("/MessageDisplay.aspx?header=local", new SiteTests().Logon("/MessageDisplay.aspx?header=local", identifier).Item1);
            // Only the local path is followed: a protocol-relative URL, one starting with a slash
            // and a backslash, and an absolute URL all fall back to the authentication page.
            Assert.Equal("/Authentication/OpenIdAuthentication.aspx", new SiteTests().Logon("//elsewhere.example/", identifier).Item1);
            Assert.Equal("/Authentication/OpenIdAuthentication.aspx", new SiteTests().Logon("/\\elsewhere.example/", identifier).Item1);
            Assert.Equal("/Authentication/OpenIdAuthentication.aspx", new SiteTests().Logon("http://elsewhere.example/", identifier).Item1);
        }

        [Fact]
        public void UsersWithTheSameNicknameGetTicketsOfTheirOwn()
        {
            var other = new SiteTests();
            foreach (var user in new[] { this, other })
            {
                // Both users send the same nickname Carol in an id_res answer; each must see its
                // own identifier and get its own entry named Carol.
                var page = user.Get("/Authentication/OpenIdLogon.aspx?openid.mode=id_res&openid.sreg.nickname=Carol&openid.claimed_id=" + Uri.EscapeDataString(user.identifier));
                Assert.Contains("You are logged on as " + user.identifier + ".", page.Item2);
                Assert.Equal("Carol", StoredName(user.identifier));
            }
        }

        [Fact]
        public void CancelledOrFailedAnswerShowsTheErrorOnTheLogonPage()
        {
            var cancelled = Get("/Authentication/OpenIdLogon.aspx?openid.mode=cancel");
            // A cancel answer redirects back to the logon page with the reason carried in a
            // message parameter.
            Assert.StartsWith("/Authentication/OpenIdLogon.aspx?message=", cancelled.Item1);
            Assert.Contains("OpenId Logon failed: Canceled", cancelled.Item2);
            Assert.Contains("OpenId Logon failed: bad signature", Get("/Authentication/OpenIdLogon.aspx?openid.mode=error&openid.error=bad+signature").Item2);
            // An identifier of spaces only is refused as if none were given.
            Assert.Contains("OpenId Logon failed: An OpenID identifier is required.", Logon(null, "   ").Item2);
            // None of these failures leaves a logon cookie behind, so the admin page still
            // redirects.
            Assert.StartsWith("/Authentication/OpenIdLogon.aspx", Get("/Admin/Default.aspx").Item1);
        }

        [Fact]
        public void LogoutSignsOutAndAdminIsRefusedAgain()
        {
            Logon(null, identifier);
            Assert.Equal("/Admin/Default.aspx", Get("/Admin/Default.aspx").Item1);
            // The logout action on the logon page signs the client out, so the admin page
            // redirects again.
            Assert.Contains("You've been logged out of OpenId", Get("/Authentication/OpenIdLogon.aspx?action=logout").Item2);
            Assert.StartsWith("/Authentication/OpenIdLogon.aspx?ReturnUrl=", Get("/Admin/Default.aspx").Item1);
        }

        [Fact]
        public void AuthenticationPageIsShownOnlyWithTheCookie()
        {
            Assert.StartsWith("/Authentication/OpenIdLogon.aspx?ReturnUrl=", Get("/Authentication/OpenIdAuthentication.aspx").Item1);
            Logon(null, identifier);
            var shown = Get("/Authentication/OpenIdAuthentication.aspx");
            Assert.Equal("/Authentication/OpenIdAuthentication.aspx", shown.Item1);
            Assert.Contains("You are logged on as " + identifier + ".", shown.Item2);
        }

        [Fact]
        public void MessageDisplayShowsHeaderMessageAndLinkEncoded()
        {
            // The message holds an ampersand and url an escaped path; the expected markup shows
            // the message HTML-encoded and the link built from the decoded path.
            var page = Get("/MessageDisplay.aspx?header=Saved&message=Tom+%26+Jerry&url=%2FAdmin%2FDefault.aspx").Item2;
            Assert.Contains("<span id=\"lblHeader\">Saved</span>", page);
            Assert.Contains("<span id=\"lblMessage\">Tom &amp; Jerry</span>", page);
            Assert.Contains("<a href=\"/Admin/Default.aspx\">/Admin/Default.aspx</a>", page);
        }
    }
}
