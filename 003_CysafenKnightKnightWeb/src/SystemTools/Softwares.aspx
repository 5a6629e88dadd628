<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Softwares.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SystemTools.Softwares" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>软件管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>软件管理</h3>
    <p>服务器已安装的软件。</p>
    </form>
</body>
</html>
