<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissSolicitacaoStatusAutorizacao, Pelnerex.Dratarel.WsTiss30301" %>
