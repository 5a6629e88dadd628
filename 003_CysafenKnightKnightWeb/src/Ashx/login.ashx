<%@ WebHandler Language="C#" CodeBehind="loginapi.ashx.cs" Class="Cysafen.Knight.KnightWeb.Ashx.login" %>
