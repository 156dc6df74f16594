<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissSolicitacaoStatusProtocolo, Pelnerex.Dratarel.WsTiss30302" %>
