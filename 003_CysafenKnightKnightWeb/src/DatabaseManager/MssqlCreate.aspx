<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MssqlCreate.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.MssqlCreate" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>创建MSSQL数据库</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>创建MSSQL数据库</h3>
    <fieldset>
        <legend>创建新数据库</legend>
        <p>数据库名:<asp:TextBox ID="txtDBName" runat="server" /></p>
        <p>存放路径:<asp:TextBox ID="txtPath" runat="server" Columns="50" /></p>
        <p>数据库大小:<asp:TextBox ID="txtDBSize" runat="server" Text="10" Columns="6" /> MB</p>
        <p>日志大小:<asp:TextBox ID="txtDBLogSize" runat="server" Text="3" Columns="6" /> MB</p>
        <p><asp:Button ID="btnCreate" runat="server" Text="创建" OnClick="btnCreate_Click" /> <asp:Label ID="lblCreateMsg" runat="server" /></p>
    </fieldset>
    <fieldset>
        <legend>附加数据库</legend>
        <p>数据库文件(.mdf):<asp:FileUpload ID="fileDb" runat="server" /></p>
        <p>日志文件(.ldf):<asp:FileUpload ID="fileDbLog" runat="server" /></p>
        <p><asp:Button ID="btnAdditional" runat="server" Text="附加" OnClick="btnAdditional_Click" /> <asp:Label ID="lblAdditionalMsg" runat="server" /></p>
    </fieldset>
    </form>
</body>
</html>
