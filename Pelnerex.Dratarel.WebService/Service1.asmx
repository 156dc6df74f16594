<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServicePtuBatch, Pelnerex.Dratarel.WebService" %>
