<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissSolicitacaoProcedimento, Pelnerex.Dratarel.WsTiss40001" %>
