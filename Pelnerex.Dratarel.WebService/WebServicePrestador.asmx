<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServicePrestador, Pelnerex.Dratarel.WebService" %>
