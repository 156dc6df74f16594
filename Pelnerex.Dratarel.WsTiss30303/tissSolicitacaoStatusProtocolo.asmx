<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissSolicitacaoStatusProtocolo, Pelnerex.Dratarel.WsTiss30303" %>
