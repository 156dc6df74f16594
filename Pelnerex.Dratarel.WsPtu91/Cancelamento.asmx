<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.Cancelamento, Pelnerex.Dratarel.WsPtu91" %>
