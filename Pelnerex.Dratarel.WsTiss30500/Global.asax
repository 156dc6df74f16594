<%@ Application Inherits="Pelnerex.Dratarel.WsTiss30303.Global" Language="C#" %>
