<%@ WebHandler Language="C#" Class="UploadServer.FileAnalyzer" %>
