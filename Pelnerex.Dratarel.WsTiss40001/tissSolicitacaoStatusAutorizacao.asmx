<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissSolicitacaoStatusAutorizacao, Pelnerex.Dratarel.WsTiss40001" %>
