<%@ WebHandler Language="C#" Class="GartaTec.api" %>
