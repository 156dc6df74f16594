<%@ WebService Language="C#" Class="Pelnerex.Ans.Tiss.WebService._30500.tissCancelaGuia, Pelnerex.Ans.Tiss.WebService.30500" %>
