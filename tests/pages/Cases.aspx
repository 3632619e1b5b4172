<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Flyout2" Assembly="DrameTec.Flyout2" %>
<html>
<head runat="server"><title>Flyout2 cases</title><style type="text/css">p { margin: 40px 120px; }</style><script type="text/javascript">var calls = [];</script></head>
<body>
<form runat="server">
	<p><span id="slowTarget">slow</span></p>
	<dt:Flyout runat="server" ID="Slow" AttachTo="slowTarget" DelayTime="1500" NoneEffect="true"
		OnClientInit="function () { calls.push('init ' + (this instanceof Flyout2)); }"
		OnClientOpen="calls.push('open ' + (this === SlowslowTarget));"
		OnClientClose="function () { calls.push('close ' + (this === SlowslowTarget)); }">
		<div style="width:100px;height:40px">slow</div>
	</dt:Flyout>
	<p><span id="lostTag">lost</span></p>
	<dt:Flyout runat="server" ID="Loud" AttachTo="nowhere"><div>loud</div></dt:Flyout>
	<dt:Flyout runat="server" ID="Quiet" AttachTo="lostTag[nowhere]" DebugMode="false"><div>quiet</div></dt:Flyout>
</form>
</body>
</html>
