<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.PedidoComplementoAutorizacao, Pelnerex.Dratarel.WsPtu90" %>
