<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissCancelaGuia, Pelnerex.Dratarel.WsTiss30500" %>
