<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.RespostaAuditoria, Pelnerex.Dratarel.WsPtu90" %>
