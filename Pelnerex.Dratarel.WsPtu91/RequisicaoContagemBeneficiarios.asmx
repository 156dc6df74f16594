<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.RequisicaoContagemBeneficiarios, Pelnerex.Dratarel.WsPtu91" %>
