<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissSolicitacaoDemonstrativoRetorno, Pelnerex.Dratarel.WsTiss30500" %>
