<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissSolicitacaoStatusProtocoloRecurso, Pelnerex.Dratarel.WsTiss30500" %>
