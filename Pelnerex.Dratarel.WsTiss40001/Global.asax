<%@ Application Inherits="Pelnerex.Dratarel.WsTiss40001.Global" Language="C#" %>
