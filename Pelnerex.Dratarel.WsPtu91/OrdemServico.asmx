<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.OrdemServico, Pelnerex.Dratarel.WsPtu91" %>
