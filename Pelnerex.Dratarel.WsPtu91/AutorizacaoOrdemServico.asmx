<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.autorizacaoOrdemServico, Pelnerex.Dratarel.WsPtu91" %>
