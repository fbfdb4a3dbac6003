<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="LeadApi.Website.Global" %>
