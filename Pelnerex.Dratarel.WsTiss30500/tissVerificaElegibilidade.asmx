<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissVerificaElegibilidade, Pelnerex.Dratarel.WsTiss30500" %>
