<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissLoteAnexo, Pelnerex.Dratarel.WsTiss30500" %>
