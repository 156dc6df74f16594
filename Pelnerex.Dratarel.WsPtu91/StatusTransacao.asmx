<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.StatusTransacao, Pelnerex.Dratarel.WsPtu91" %>
