<%@ Page Language="C#" Inherits="ModulesAndHandlers.Admin.Default" %>
<!DOCTYPE html>
<html>
<head><title>Admin</title></head>
<body>
    <form id="form1" runat="server">
        <p>Admin area for <%= HttpUtility.HtmlEncode(User.Identity.Name) %>.</p>
    </form>
</body>
</html>
