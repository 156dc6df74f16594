<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServiceOperadora, Pelnerex.Dratarel.WebService" %>
