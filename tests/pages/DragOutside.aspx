<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Flyout2" Assembly="DrameTec.Flyout2" %>
<html>
<head runat="server"><title>DragPanel outside a Flyout</title></head>
<body><form runat="server"><dt:DragPanel runat="server" ID="Lost">handle</dt:DragPanel></form></body>
</html>
