<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissLoteGuias, Pelnerex.Dratarel.WsTiss30201" %>
