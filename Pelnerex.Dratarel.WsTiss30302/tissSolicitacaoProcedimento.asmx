<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissSolicitacaoProcedimento, Pelnerex.Dratarel.WsTiss30302" %>
