<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.Login" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>登录</title>
</head>
<body>
    <h3>服务器管理面板</h3>
    <p>用户名:<input type="text" id="loginId" /></p>
    <p>密码:<input type="password" id="password" /></p>
    <p id="macRow" style="display:<%= _IsMAC == "True" ? "block" : "none" %>">MAC地址:<input type="text" id="mac" /></p>
    <p><button type="button" onclick="login()">登录</button> <span id="msg" style="color:red"></span></p>
    <script type="text/javascript">
        function login() {
            var data = "act=login&loginId=" + encodeURIComponent(document.getElementById("loginId").value)
                + "&password=" + encodeURIComponent(document.getElementById("password").value)
                + "&mac=" + encodeURIComponent(document.getElementById("mac").value);
            var xhr = new XMLHttpRequest();
            xhr.onload = function () {
                var result = eval("(" + xhr.responseText + ")");
                if (result.success) {
                    location.href = "Index.aspx";
                } else {
                    document.getElementById("msg").innerHTML = result.msg;
                }
            };
            xhr.open("POST", "Ashx/login.ashx", true);
            xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            xhr.send(data);
        }
    </script>
</body>
</html>
