<%@ WebService Language="C#" Class="LanriLor.Stubs.WebService.MyWebService, WebService" %>
<%-- Stand-in for the remote SOAP service MyWebService.asmx; the class is in MyWebService*.cs. --%>
