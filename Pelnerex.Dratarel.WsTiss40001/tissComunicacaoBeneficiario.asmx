<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss40001.tissComunicacaoBeneficiario, Pelnerex.Dratarel.WsTiss40001" %>
