<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissLoteAnexo, Pelnerex.Dratarel.WsTiss30301" %>
