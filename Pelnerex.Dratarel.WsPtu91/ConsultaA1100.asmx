<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.ConsultaA1100, Pelnerex.Dratarel.WsPtu91" %>
