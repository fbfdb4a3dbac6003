<%@ WebService Language="C#" Class="IntegrationApi.StandIn.IntegrationIo" %>
<%-- Stand-in for the business system's integration API (integration_io), which can't be had here. --%>
