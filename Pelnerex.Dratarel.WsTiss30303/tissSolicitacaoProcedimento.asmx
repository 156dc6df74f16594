<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissSolicitacaoProcedimento, Pelnerex.Dratarel.WsTiss30303" %>
