<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissSolicitacaoStatusAutorizacao, Pelnerex.Dratarel.WsTiss30500" %>
