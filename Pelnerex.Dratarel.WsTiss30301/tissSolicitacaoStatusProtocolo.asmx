<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissSolicitacaoStatusProtocolo, Pelnerex.Dratarel.WsTiss30301" %>
