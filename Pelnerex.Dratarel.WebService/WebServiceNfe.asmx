<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServiceNfe, Pelnerex.Dratarel.WebService" %>
