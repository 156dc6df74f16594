<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.ConsultaDadosPrestador, Pelnerex.Dratarel.WsPtu91" %>
