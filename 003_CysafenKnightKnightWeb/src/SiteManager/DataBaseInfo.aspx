<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DataBaseInfo.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SiteManager.DataBaseInfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>数据库信息</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>数据库信息</h3>
    <fieldset>
        <legend runat="server" id="leg"></legend>
        <p>数据库名:<asp:TextBox ID="txtname" runat="server" /></p>
        <p>数据库用户名:<asp:TextBox ID="txtuser" runat="server" /></p>
        <p>数据库密码:<asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnSet" runat="server" Text="设置" OnClick="btnSet_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /> <asp:Literal ID="liTip" runat="server" Visible="false" /></p>
    </fieldset>
    </form>
</body>
</html>
