<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServiceNfse, Pelnerex.Dratarel.WebService" %>
