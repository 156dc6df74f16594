<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissSolicitacaoDemonstrativoRetorno, Pelnerex.Dratarel.WsTiss40001" %>
