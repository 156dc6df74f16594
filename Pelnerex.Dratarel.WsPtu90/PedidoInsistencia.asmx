<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.PedidoInsistencia, Pelnerex.Dratarel.WsPtu90" %>
