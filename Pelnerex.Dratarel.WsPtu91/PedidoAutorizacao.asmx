<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.PedidoAutorizacao, Pelnerex.Dratarel.WsPtu91" %>
