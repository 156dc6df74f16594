<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30302.tissCancelaGuia, Pelnerex.Dratarel.WsTiss30302" %>
