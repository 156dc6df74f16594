<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissSolicitacaoDemonstrativoRetorno, Pelnerex.Dratarel.WsTiss30201" %>
