<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.PedidoAutorizacao, Pelnerex.Dratarel.WsPtu90" %>
