<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissLoteGuias, Pelnerex.Dratarel.WsTiss30500" %>
