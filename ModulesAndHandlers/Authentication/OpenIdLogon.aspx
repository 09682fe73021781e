<%@ Page Language="C#" Inherits="ModulesAndHandlers.Authentication.OpenIdLogon" %>
<%@ Register Assembly="Westwind" Namespace="Westwind.Web.Controls" TagPrefix="ww" %>
<!DOCTYPE html>
<html>
<head><title>OpenId Logon</title></head>
<body>
    <form id="form1" runat="server">
        <ww:ErrorDisplay ID="ErrorDisplay" runat="server" />
        <label for="openid_identifier">OpenID:</label>
        <input type="text" id="openid_identifier" name="openid_identifier" />
        <input type="submit" value="Log on" />
    </form>
</body>
</html>
