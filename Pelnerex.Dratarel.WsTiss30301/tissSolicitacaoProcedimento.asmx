<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissSolicitacaoProcedimento, Pelnerex.Dratarel.WsTiss30301" %>
