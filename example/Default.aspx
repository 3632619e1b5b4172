<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Flyout2" Assembly="DrameTec.Flyout2" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>DrameTec.Flyout2 example</title>
	<style type="text/css">
		body { position: relative; margin: 20px 140px; font-family: sans-serif; font-size: 14px; }
		.target { display: inline-block; margin: 8px 24px 8px 0; padding: 8px 14px; border: 1px solid #668; background: #eef; cursor: pointer; }
		.box { width: 220px; padding: 10px; border: 1px solid #555; background: #ffd; }
		.handle { margin: -10px -10px 8px; padding: 4px 10px; background: #446; color: #fff; }
	</style>
	<script type="text/javascript">
		function log(text)
		{
			var line = document.createElement("div");
			line.appendChild(document.createTextNode(text));
			document.getElementById("log").appendChild(line);
		}
	</script>
</head>
<body>
<form runat="server">
	<h1>DrameTec.Flyout2</h1>

	<h2>Hover, default effect</h2>
	<span id="hoverTarget" class="target">Hover me</span>
	<dt:Flyout runat="server" ID="HoverFlyout" AttachTo="hoverTarget">
		<div class="box">Opens under its target, centred on it, and closes when the pointer has left both.</div>
	</dt:Flyout>

	<h2>One Flyout, several targets</h2>
	<span id="multiA" class="target">Target A</span>
	<span id="multiB" class="target">Target B</span>
	<span id="multiLabel" class="target">Hover: opens at C</span>
	<span id="multiC" class="target">C</span>
	<dt:Flyout runat="server" ID="MultiFlyout" AttachTo="multiA, multiB, multiLabel[multiC]">
		<div class="box">Each target has its own copy of this flyout.</div>
	</dt:Flyout>

	<h2>Effects</h2>
	<span id="fadeTarget" class="target">Fading</span>
	<span id="slideTarget" class="target">Sliding from the left</span>
	<span id="flyTarget" class="target">Flying from the top left</span>
	<span id="noneTarget" class="target">No effect</span>
	<dt:Flyout runat="server" ID="FadeFlyout" AttachTo="fadeTarget" FadingEffect="true" OpenTime="600" CloseTime="600" Opacity="90">
		<div class="box">Fades in to 90%.</div>
	</dt:Flyout>
	<dt:Flyout runat="server" ID="SlideFlyout" AttachTo="slideTarget" SlidingEffect="LEFT" SlidingRange="80" OpenTime="500">
		<div class="box">Slides in from the left.</div>
	</dt:Flyout>
	<dt:Flyout runat="server" ID="FlyFlyout" AttachTo="flyTarget" FlyingEffect="TOP_LEFT" OpenTime="500">
		<div class="box">Grows out of its top left corner.</div>
	</dt:Flyout>
	<dt:Flyout runat="server" ID="NoneFlyout" AttachTo="noneTarget" NoneEffect="true">
		<div class="box">Appears at once.</div>
	</dt:Flyout>

	<h2>Click, drag panel, modal</h2>
	<span id="dragTarget" class="target">Click: drag panel</span>
	<span id="modalTarget" class="target">Click: modal</span>
	<dt:Flyout runat="server" ID="DragFlyout" AttachTo="dragTarget" OpenEvent="ONCLICK" CloseEvent="ONFOCUSOUT" Position="MIDDLE_RIGHT">
		<div class="box">
			<dt:DragPanel runat="server" ID="DragHandle" DraggingOpacity="60" Cursor="move"><div class="handle">Drag me</div></dt:DragPanel>
			Closes on a click outside it.
		</div>
	</dt:Flyout>
	<dt:Flyout runat="server" ID="ModalFlyout" AttachTo="modalTarget" OpenEvent="ONCLICK" CloseEvent="NONE" IsModal="true" PageColor="#000033" PageOpacity="40" zIndex="100">
		<div class="box">
			The page behind is covered until this closes.
			<input type="button" id="modalClose" value="Close" onclick="<%= ModalFlyout.getClientID() %>.Close();" />
		</div>
	</dt:Flyout>

	<h2>Without AttachTo, driven by script</h2>
	<input type="button" id="freeOpen" value="Open" onclick="<%= FreeFlyout.getClientID() %>.Open();" />
	<input type="button" id="freeClose" value="Close" onclick="<%= FreeFlyout.getClientID() %>.Close();" />
	<dt:Flyout runat="server" ID="FreeFlyout" OpenEvent="NONE" CloseEvent="NONE" Position="MIDDLE_CENTER">
		<div class="box">Placed in the middle of the window; only Open() and Close() drive it.</div>
	</dt:Flyout>

	<h2>Client events</h2>
	<span id="eventTarget" class="target">Hover: logs its events</span>
	<dt:Flyout runat="server" ID="EventFlyout" AttachTo="eventTarget"
		OnClientInit="function(){ log('init'); }"
		OnClientOpen="log('open');"
		OnClientClose="log('close');">
		<div class="box">Watch the log.</div>
	</dt:Flyout>
	<div id="log"></div>
</form>
</body>
</html>
