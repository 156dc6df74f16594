<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.PedidoInsistencia, Pelnerex.Dratarel.WsPtu91" %>
