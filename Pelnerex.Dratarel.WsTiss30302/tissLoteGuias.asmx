<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissLoteGuias, Pelnerex.Dratarel.WsTiss30302" %>
