<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FTPinfo.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SiteManager.FTPinfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>FTP信息</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>FTP信息</h3>
    <asp:Panel ID="pnlFtp" runat="server">
        <fieldset>
            <legend runat="server" id="leg"></legend>
            <p>FTP用户名:<asp:TextBox ID="txtuser" runat="server" /></p>
            <p>FTP密码:<asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
            <p>空间大小(MB):<asp:TextBox ID="txtSize" runat="server" Text="100" /></p>
            <p><asp:Button ID="btnSet" runat="server" Text="设置" OnClick="btnSet_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /> <asp:Literal ID="liTip" runat="server" Visible="false" /></p>
        </fieldset>
    </asp:Panel>
    </form>
</body>
</html>
