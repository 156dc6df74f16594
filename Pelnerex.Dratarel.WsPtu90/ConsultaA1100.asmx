<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.ConsultaA1100, Pelnerex.Dratarel.WsPtu90" %>
