<%@ Page Language="C#" Inherits="ModulesAndHandlers.Authentication.OpenIdAuthentication" %>
<!DOCTYPE html>
<html>
<head><title>OpenId Authentication</title></head>
<body>
    <form id="form1" runat="server">
        <p>You are logged on as <%= HttpUtility.HtmlEncode(User.Identity.Name) %>.</p>
    </form>
</body>
</html>
