<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissSolicitacaoStatusAutorizacao, Pelnerex.Dratarel.WsTiss30303" %>
