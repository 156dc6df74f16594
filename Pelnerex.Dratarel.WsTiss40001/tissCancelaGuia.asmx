<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissCancelaGuia, Pelnerex.Dratarel.WsTiss40001" %>
