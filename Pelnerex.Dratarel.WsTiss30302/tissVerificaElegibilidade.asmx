<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissVerificaElegibilidade, Pelnerex.Dratarel.WsTiss30302" %>
