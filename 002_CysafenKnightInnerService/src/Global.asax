<%@ Application Inherits="Cysafen.Knight.InnerService.Global" Language="C#" %>
