<%@ Application Inherits="Cysafen.Knight.KnightWeb.Global" Language="C#" %>
