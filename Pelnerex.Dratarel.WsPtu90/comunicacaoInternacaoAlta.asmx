<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.comunicacaoInternacaoAlta, Pelnerex.Dratarel.WsPtu90" %>
