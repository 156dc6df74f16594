<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WebService.WebServiceBeneficiario, Pelnerex.Dratarel.WebService" %>
