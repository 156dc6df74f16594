<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissSolicitacaoStatusAutorizacao, Pelnerex.Dratarel.WsTiss30302" %>
