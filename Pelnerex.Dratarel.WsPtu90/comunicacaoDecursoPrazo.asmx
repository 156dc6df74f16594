<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.comunicacaoDecursoPrazo, Pelnerex.Dratarel.WsPtu90" %>
