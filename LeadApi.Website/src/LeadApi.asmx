<%@ WebService Language="C#" CodeBehind="LeadApi.asmx.cs" Class="LeadApi.Website.LeadApi" %>
