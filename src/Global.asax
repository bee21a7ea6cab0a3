<%@ Application Codebehind="Global.asax.cs" Inherits="TorvoTro.WebApiApplication" Language="C#" %>
