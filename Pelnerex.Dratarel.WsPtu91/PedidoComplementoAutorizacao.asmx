<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.PedidoComplementoAutorizacao, Pelnerex.Dratarel.WsPtu91" %>
