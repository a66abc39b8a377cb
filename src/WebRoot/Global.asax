<%@ Application Language="C#" Inherits="Global" CodeBehind="Global.asax.cs" %>
