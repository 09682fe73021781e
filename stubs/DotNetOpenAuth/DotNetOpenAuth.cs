// Replacement for the DotNetOpenAuth relying-party types that ModulesAndHandlers calls (no version is
// served by the package registry). The OpenID provider is a sign-in service and gets a plain
// stand-in: RedirectToProvider sends the browser straight back to the page with a positive
// assertion for the identifier; GetResponse reads the OpenID fields of the current request.
using System;
using System.Linq;
using System.Web;
using DotNetOpenAuth.OpenId.Extensions.SimpleRegistration;

namespace DotNetOpenAuth.OpenId
{
    public class Identifier
    {
        private readonly string _uri;

        private Identifier(string uri)
        {
            _uri = uri;
        }

        /// <summary>A user-supplied identifier; one without a scheme is taken as an http URL.</summary>
        public static Identifier Parse(string identifier)
        {
            if (string.IsNullOrEmpty(identifier = (identifier ?? "").Trim()))
                throw new ArgumentException("An OpenID identifier is required.", "identifier");
            return new Identifier(identifier.Contains("://") ? identifier : "http://" + identifier);
        }

        public override string ToString()
        {
            return _uri;
        }

        public static implicit operator string(Identifier identifier)
        {
            return identifier == null ? null : identifier._uri;
        }
    }
}

namespace DotNetOpenAuth.OpenId.Extensions.SimpleRegistration
{
    public enum DemandLevel
    {
        NoRequest,
        Request,
        Require,
    }

    public class ClaimsRequest
    {
        public DemandLevel Email { get; set; }
        public DemandLevel Nickname { get; set; }
    }

    public class ClaimsResponse
    {
        public string Email { get; set; }
        public string Nickname { get; set; }
    }
}

namespace DotNetOpenAuth.OpenId.RelyingParty
{
    public enum AuthenticationStatus
    {
        Canceled,
        Failed,
        Authenticated,
    }

    public interface IAuthenticationRequest
    {
        void AddExtension(ClaimsRequest extension);
        void RedirectToProvider();
    }

    public interface IAuthenticationResponse
    {
        AuthenticationStatus Status { get; }
        Identifier ClaimedIdentifier { get; }
        Exception Exception { get; }
        T GetExtension<T>() where T : class;
    }

    public class OpenIdRelyingParty
    {
        public IAuthenticationRequest CreateRequest(Identifier userSuppliedIdentifier)
        {
            return new AuthenticationRequest(userSuppliedIdentifier);
        }

        /// <summary>The provider's answer carried by the current request, or null when it carries none.</summary>
        public IAuthenticationResponse GetResponse()
        {
            HttpRequest request = HttpContext.Current.Request;
            string mode = request.Params["openid.mode"];
            if (string.IsNullOrEmpty(mode))
                return null;
            if (mode == "id_res")
            {
                var claims = request.Params["openid.sreg.nickname"] == null && request.Params["openid.sreg.email"] == null ? null
                    : new ClaimsResponse { Nickname = request.Params["openid.sreg.nickname"], Email = request.Params["openid.sreg.email"] };
                return new AuthenticationResponse(AuthenticationStatus.Authenticated, Identifier.Parse(request.Params["openid.claimed_id"]), null, claims);
            }
            if (mode == "cancel")
                return new AuthenticationResponse(AuthenticationStatus.Canceled, null, null, null);
            return new AuthenticationResponse(AuthenticationStatus.Failed, null, new Exception(request.Params["openid.error"] ?? "Unexpected OpenID mode " + mode), null);
        }
    }

    class AuthenticationRequest : IAuthenticationRequest
    {
        private readonly Identifier _identifier;

        public AuthenticationRequest(Identifier identifier)
        {
            _identifier = identifier;
        }

        /// <summary>The stand-in provider answers no claims, so the request keeps none.</summary>
        public void AddExtension(ClaimsRequest extension)
        {
        }

        /// <summary>
        /// The stand-in provider asserts the identifier at once: back to the page's own URL, its
        /// query kept.
        /// </summary>
        public void RedirectToProvider()
        {
            HttpContext context = HttpContext.Current;
            var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
            foreach (string key in query.AllKeys.Where(k => k != null && k.StartsWith("openid.")).ToList())
                query.Remove(key);
            query["openid.mode"] = "id_res";
            query["openid.claimed_id"] = _identifier;
            context.Response.Redirect(context.Request.Path + "?" + query);
        }
    }

    class AuthenticationResponse : IAuthenticationResponse
    {
        private readonly object _extension;

        public AuthenticationResponse(AuthenticationStatus status, Identifier claimedIdentifier, Exception exception, object extension)
        {
            Status = status;
            ClaimedIdentifier = claimedIdentifier;
            Exception = exception;
            _extension = extension;
        }

        public AuthenticationStatus Status { get; private set; }
        public Identifier ClaimedIdentifier { get; private set; }
        public Exception Exception { get; private set; }

        public T GetExtension<T>() where T : class
        {
            return _extension as T;
        }
    }
}
