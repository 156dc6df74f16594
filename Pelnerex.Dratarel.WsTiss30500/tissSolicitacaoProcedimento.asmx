<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissSolicitacaoProcedimento, Pelnerex.Dratarel.WsTiss30500" %>
