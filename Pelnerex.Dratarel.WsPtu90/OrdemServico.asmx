<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.OrdemServico, Pelnerex.Dratarel.WsPtu90" %>
