<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissVerificaElegibilidade, Pelnerex.Dratarel.WsTiss30303" %>
