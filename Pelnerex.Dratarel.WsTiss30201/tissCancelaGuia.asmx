<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30201.tissCancelaGuia, Pelnerex.Dratarel.WsTiss30201" %>
