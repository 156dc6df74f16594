<%@ WebService Language="C#" Class="Pelnerex.Dratarel.WsPtu91.ConsultaDadosBeneficiario, Pelnerex.Dratarel.WsPtu91" %>
