<%@ WebService Language="C#" Class="UploadServer.Upload" %>
