<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.RespostaAuditoria, Pelnerex.Dratarel.WsPtu91" %>
