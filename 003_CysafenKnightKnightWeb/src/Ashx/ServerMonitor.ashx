<%@ WebHandler Language="C#" CodeBehind="ServerMonitor.ashx.cs" Class="Cysafen.Knight.KnightWeb.Ashx.ServerMonitor" %>
