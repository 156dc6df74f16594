<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsTiss30500.tissComunicacaoBeneficiario, Pelnerex.Dratarel.WsTiss30500" %>
