<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.Cancelamento, Pelnerex.Dratarel.WsPtu90" %>
