<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissLoteAnexo, Pelnerex.Dratarel.WsTiss30303" %>
