<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissVerificaElegibilidade, Pelnerex.Dratarel.WsTiss40001" %>
