<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.autorizacaoOrdemServico, Pelnerex.Dratarel.WsPtu90" %>
