<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.RequisicaoContagemBeneficiarios, Pelnerex.Dratarel.WsPtu90" %>
