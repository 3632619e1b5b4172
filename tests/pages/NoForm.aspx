<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Flyout2" Assembly="DrameTec.Flyout2" %>
<html>
<head runat="server"><title>No server form</title></head>
<body>
<span id="target">target</span>
<dt:Flyout runat="server" ID="Plain" AttachTo="target"><div>plain</div></dt:Flyout>
</body>
</html>
