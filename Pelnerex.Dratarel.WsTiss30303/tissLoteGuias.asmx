<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissLoteGuias, Pelnerex.Dratarel.WsTiss30303" %>
