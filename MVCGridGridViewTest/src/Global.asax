<%@ Application Codebehind="Global.asax.cs" Inherits="MVCGridGridViewTest.MvcApplication" Language="C#" %>
