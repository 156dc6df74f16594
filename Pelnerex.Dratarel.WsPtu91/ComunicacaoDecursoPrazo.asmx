<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.comunicacaoDecursoPrazo, Pelnerex.Dratarel.WsPtu91" %>
