<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissLoteGuias, Pelnerex.Dratarel.WsTiss40001" %>
