<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissSolicitacaoStatusProtocoloRecurso, Pelnerex.Dratarel.WsTiss40001" %>
