<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissRecursoGlosa, Pelnerex.Dratarel.WsTiss30500" %>
