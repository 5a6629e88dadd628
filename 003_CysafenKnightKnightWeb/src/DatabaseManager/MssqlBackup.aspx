<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MssqlBackup.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.MssqlBackup" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MSSQL备份还原</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>MSSQL备份还原</h3>
    <fieldset>
        <legend>备份数据库</legend>
        <p>数据库:<asp:DropDownList ID="ddlDatabase" runat="server" /></p>
        <p>备份路径:<asp:TextBox ID="txtPath" runat="server" Columns="50" /></p>
        <p><asp:Button ID="btnBackup" runat="server" Text="备份" OnClick="btnBackup_Click" /> <asp:Label ID="lblMsg" runat="server" /></p>
    </fieldset>
    <fieldset>
        <legend>还原数据库</legend>
        <p>数据库名:<asp:TextBox ID="txtDBNameBackup" runat="server" /></p>
        <p>备份文件:<asp:FileUpload ID="fileBackup" runat="server" /></p>
        <p><asp:Button ID="btnRestore" runat="server" Text="还原" OnClick="btnRestore_Click" /> <asp:Label ID="lblRestoreMsg" runat="server" /></p>
    </fieldset>
    </form>
</body>
</html>
