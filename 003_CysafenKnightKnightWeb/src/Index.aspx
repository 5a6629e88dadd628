<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.Index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>服务器管理面板</title>
    <style type="text/css">
        #menu { float: left; width: 220px; }
        #main { margin-left: 230px; height: 600px; }
        #main iframe { width: 100%; height: 100%; border: 0; }
    </style>
</head>
<body>
    <div id="menu">
        <p>用户:<%= Session["UserName"] %> | <a href="javascript:act('exit')">退出</a> | <a href="javascript:act('RebootOS')">重启服务器</a></p>
        <h4>服务器管理</h4>
        <ul>
            <li><a href="ServerManager/ServerSummary.aspx" target="main">服务器概况</a></li>
            <li><a href="ServerManager/ServerMonitor.aspx" target="main">服务器监控</a></li>
            <li><a href="ServerManager/FirewalManager.aspx" target="main">防火墙</a></li>
            <li><a href="ServerManager/RemoteDesktop.aspx" target="main">远程桌面</a></li>
            <li><a href="Policy/Policy.aspx" target="main">安全策略</a></li>
        </ul>
        <h4>站点管理</h4>
        <ul>
            <li><a href="SiteManager/Add.aspx" target="main">添加站点</a></li>
            <li><a href="SiteManager/SiteList.aspx" target="main">站点列表</a></li>
        </ul>
        <h4>数据库管理</h4>
        <ul>
            <li><a href="DatabaseManager/Index.aspx" target="main">数据库管理</a></li>
            <li><a href="DatabaseManager/DatabaseService.aspx" target="main">数据库服务</a></li>
            <li><a href="DatabaseManager/MysqlIndex.aspx" target="main">MySQL数据库</a> (<a href="DatabaseManager/MysqlConfig.aspx" target="main">链接</a> | <a href="DatabaseManager/MysqlCreate.aspx" target="main">创建</a> | <a href="DatabaseManager/MysqlBackup.aspx" target="main">备份</a> | <a href="DatabaseManager/MysqlExecute.aspx" target="main">SQL</a>)</li>
            <li><a href="DatabaseManager/MssqlIndex.aspx" target="main">MSSQL数据库</a> (<a href="DatabaseManager/MssqlCreate.aspx" target="main">创建</a> | <a href="DatabaseManager/MssqlBackup.aspx" target="main">备份</a> | <a href="DatabaseManager/MssqlZip.aspx" target="main">收缩</a> | <a href="DatabaseManager/MssqlExecute.aspx" target="main">SQL</a>)</li>
            <li><a href="DataBackup/Index.aspx" target="main">数据备份</a></li>
        </ul>
        <h4>环境搭建</h4>
        <ul>
            <li><a href="ServerBuild/index.aspx" target="main">环境搭建</a> (<a href="ServerBuild/install.aspx" target="main">安装</a> | <a href="ServerBuild/setting.aspx" target="main">设置</a>)</li>
            <li><a href="ServerBuild/IisInstall.aspx" target="main">IIS环境</a> | <a href="ServerBuild/iissetting.aspx" target="main">IIS设置</a></li>
            <li><a href="ServerBuild/ApacheInstall.aspx" target="main">Apache环境</a> | <a href="ServerBuild/ApacheSetting.aspx" target="main">Apache设置</a></li>
            <li><a href="ServerBuild/NginxInstall.aspx" target="main">Nginx环境</a> | <a href="ServerBuild/Nginx.aspx" target="main">Nginx设置</a></li>
            <li><a href="ServerBuild/MysqlSetting.aspx" target="main">MySQL设置</a> | <a href="ServerBuild/MssqlSetting.aspx" target="main">MSSQL设置</a> | <a href="ServerBuild/FtpSetting.aspx" target="main">FTP设置</a></li>
        </ul>
        <h4>系统工具</h4>
        <ul>
            <li><a href="SystemTools/Processes.aspx" target="main">进程管理</a></li>
            <li><a href="SystemTools/Softwares.aspx" target="main">软件管理</a></li>
            <li><a href="ModifyPwd.aspx" target="main">修改密码</a></li>
        </ul>
    </div>
    <div id="main"><iframe name="main" src="Welcome.aspx"></iframe></div>
    <script type="text/javascript">
        function act(name) {
            if (name == "RebootOS" && !confirm("确定要重启服务器吗?")) return;
            var xhr = new XMLHttpRequest();
            xhr.onload = function () {
                if (name == "exit") location.href = "Login.aspx";
                else alert("已发送重启命令");
            };
            xhr.open("GET", "Index.aspx?act=" + name, true);
            xhr.send();
        }
    </script>
</body>
</html>
