<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissLoteAnexo, Pelnerex.Dratarel.WsTiss30201" %>
