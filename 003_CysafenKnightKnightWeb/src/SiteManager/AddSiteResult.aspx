<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="AddSiteResult.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SiteManager.AddSiteResult" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>添加站点结果</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>添加站点结果</h3>
    <p><asp:Literal ID="msg" runat="server" /></p>
    <p><a href="SiteList.aspx">返回站点列表</a> | <a href="Add.aspx">继续添加站点</a></p>
    </form>
</body>
</html>
