<%@ Application Inherits="Pelnerex.LorlaTec.Api.Global" Language="C#" %>
