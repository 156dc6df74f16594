<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServicePtu, Pelnerex.Dratarel.WebService" %>
