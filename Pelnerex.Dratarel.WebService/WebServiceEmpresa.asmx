<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServiceEmpresa, Pelnerex.Dratarel.WebService" %>
