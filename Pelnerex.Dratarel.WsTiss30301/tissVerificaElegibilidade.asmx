<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissVerificaElegibilidade, Pelnerex.Dratarel.WsTiss30301" %>
