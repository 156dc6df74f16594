<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.TissSolicitacaoStatusProtocolo, Pelnerex.Dratarel.WsTiss40001" %>
