<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissSolicitacaoStatusProtocolo, Pelnerex.Dratarel.WsTiss30500" %>
