<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissLoteAnexo, Pelnerex.Dratarel.WsTiss40001" %>
