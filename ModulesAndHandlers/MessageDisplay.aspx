<%@ Page Language="C#" Inherits="ModulesAndHandlers.MessageDisplay" %>
<!DOCTYPE html>
<html>
<head><title>Message</title></head>
<body>
    <asp:Image ID="imgLogo" runat="server" AlternateText="" />
    <h1><asp:Label ID="lblHeader" runat="server" /></h1>
    <p><asp:Label ID="lblMessage" runat="server" /></p>
    <p><asp:Label ID="lblRedirectHyperLink" runat="server" /></p>
</body>
</html>
