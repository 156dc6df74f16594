<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissSolicitacaoProcedimento, Pelnerex.Dratarel.WsTiss30201" %>
