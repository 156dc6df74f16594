<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissSolicitacaoStatusAutorizacao, Pelnerex.Dratarel.WsTiss30201" %>
