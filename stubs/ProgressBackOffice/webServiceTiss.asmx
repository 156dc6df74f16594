<%-- Stand-in for the back office ("Progress"): SOAP endpoint webServiceTiss --%>
<%@ WebService Language="C#" Class="ProgressBackOffice.WebServiceTiss, ProgressBackOffice" %>
