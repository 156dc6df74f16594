<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissVerificaElegibilidade, Pelnerex.Dratarel.WsTiss30201" %>
