<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissSolicitacaoDemonstrativoRetorno, Pelnerex.Dratarel.WsTiss30303" %>
