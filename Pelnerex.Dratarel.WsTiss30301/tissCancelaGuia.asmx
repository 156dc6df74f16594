<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30301.tissCancelaGuia, Pelnerex.Dratarel.WsTiss30301" %>
