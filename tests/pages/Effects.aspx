<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Flyout2" Assembly="DrameTec.Flyout2" %>
<html>
<head runat="server"><title>Flyout2 effects</title><style type="text/css">p { margin: 120px 0; } span { margin: 0 120px; } .box { width: 100px; height: 40px; }</style></head>
<body>
<form runat="server">
	<p><span id="fadeTarget">fade</span><span id="slideTarget">slide</span></p>
	<p><span id="flyTarget">fly</span><span id="plainTarget">plain</span></p>
	<dt:Flyout runat="server" ID="Fade" AttachTo="fadeTarget" FadingEffect="true" Opacity="80" OpenTime="3000"><div class="box">fade</div></dt:Flyout>
	<dt:Flyout runat="server" ID="Slide" AttachTo="slideTarget" SlidingEffect="TOP" SlidingRange="100" OpenTime="3000"><div class="box">slide</div></dt:Flyout>
	<dt:Flyout runat="server" ID="Fly" AttachTo="flyTarget" FlyingEffect="BOTTOM_RIGHT" OpenTime="3000"><div class="box">fly</div></dt:Flyout>
	<dt:Flyout runat="server" ID="Plain" AttachTo="plainTarget" OpenTime="3000" CloseTime="3000"><div class="box">plain</div></dt:Flyout>
</form>
</body>
</html>
