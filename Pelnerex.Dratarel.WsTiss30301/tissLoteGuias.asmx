<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissLoteGuias, Pelnerex.Dratarel.WsTiss30301" %>
