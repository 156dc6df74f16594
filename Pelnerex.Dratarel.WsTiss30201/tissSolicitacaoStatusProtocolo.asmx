<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissSolicitacaoStatusProtocolo, Pelnerex.Dratarel.WsTiss30201" %>
