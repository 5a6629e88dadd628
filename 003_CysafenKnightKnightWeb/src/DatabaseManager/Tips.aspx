<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Tips.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.Tips" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>提示</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>提示</h3>
    <p><asp:Literal ID="ltTips" runat="server" /></p>
    </form>
</body>
</html>
