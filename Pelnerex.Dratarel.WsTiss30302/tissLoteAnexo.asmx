<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissLoteAnexo, Pelnerex.Dratarel.WsTiss30302" %>
