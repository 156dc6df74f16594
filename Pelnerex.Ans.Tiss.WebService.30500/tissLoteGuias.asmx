<%@ WebService Language="C#" Class="Pelnerex.Ans.Tiss.WebService._30500.tissLoteGuias, Pelnerex.Ans.Tiss.WebService.30500" %>
