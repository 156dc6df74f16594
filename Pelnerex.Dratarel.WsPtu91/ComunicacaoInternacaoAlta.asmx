<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.comunicacaoInternacaoAlta, Pelnerex.Dratarel.WsPtu91" %>
