<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissEnvioDocumentos, Pelnerex.Dratarel.WsTiss40001" %>
