<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.ConsultaDadosPrestador, Pelnerex.Dratarel.WsPtu90" %>
