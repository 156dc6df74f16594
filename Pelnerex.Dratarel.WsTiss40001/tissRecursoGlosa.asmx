<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissRecursoGlosa, Pelnerex.Dratarel.WsTiss40001" %>
