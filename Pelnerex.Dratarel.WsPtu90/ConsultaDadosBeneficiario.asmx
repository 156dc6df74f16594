<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu90.ConsultaDadosBeneficiario, Pelnerex.Dratarel.WsPtu90" %>
