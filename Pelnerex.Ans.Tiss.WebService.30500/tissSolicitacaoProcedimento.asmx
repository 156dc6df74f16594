<%@ WebService Language="C#" Class="Pelnerex.Ans.Tiss.WebService._30500.tissSolicitacaoProcedimento, Pelnerex.Ans.Tiss.WebService.30500" %>
