<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissSolicitacaoDemonstrativoRetorno, Pelnerex.Dratarel.WsTiss30302" %>
