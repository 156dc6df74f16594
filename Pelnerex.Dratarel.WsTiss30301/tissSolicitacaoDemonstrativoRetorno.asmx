<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissSolicitacaoDemonstrativoRetorno, Pelnerex.Dratarel.WsTiss30301" %>
