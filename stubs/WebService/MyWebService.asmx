<%@ WebService Language="C#" Class="LanriLor.Stubs.WebService.MyWebService, WebService" %>
