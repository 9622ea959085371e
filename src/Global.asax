<%@ Application Inherits="Galdator.WCF.Global" Language="C#" %>
