<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.StatusTransacao, Pelnerex.Dratarel.WsPtu90" %>
