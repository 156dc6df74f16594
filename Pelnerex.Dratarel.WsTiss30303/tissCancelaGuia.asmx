<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30303.tissCancelaGuia, Pelnerex.Dratarel.WsTiss30303" %>
