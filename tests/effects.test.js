// Open and close effects, and drag panels.
'use strict';
var test = require('node:test');
var assert = require('node:assert');
var h = require('./host');

var run = h.setup(test);

function near(a, b) { return Math.abs(a - b) < 1; }

// Hovers target, then returns the flyout's box right after opening began and once done(box)
// holds, at full size.
async function opening(page, target, id, done)
{
	await page.hover('#' + target);
	var early = await h.box(page, id);
	var end = await h.waitBox(page, id, function (b) { return b.display == 'block' && b.width == 100 && b.height == 40 && done(b); });
	return [early, end];
}

function opaque(b) { return b.opacity == 1; }

test('a fading flyout starts well below its Opacity and ends at it', async function ()
{
	var page = await h.openPage(run.browser, run.pages.url + 'Effects.aspx');
	var boxes = await opening(page, 'fadeTarget', 'Fade_content', function (b) { return near(b.opacity * 100, 80); });
	assert.ok(boxes[0].opacity < 0.4, 'opacity ' + boxes[0].opacity);
	await page.close();
});

test('a sliding flyout starts offset towards its side and ends in place', async function ()
{
	var page = await h.openPage(run.browser, run.pages.url + 'Effects.aspx');
	var t = await h.box(page, 'slideTarget');
	var boxes = await opening(page, 'slideTarget', 'Slide_content', function (b) { return near(b.top, t.bottom); });
	assert.ok(boxes[0].top < boxes[1].top - 50 && near(boxes[0].left, boxes[1].left), 'top ' + boxes[0].top + ' then ' + boxes[1].top);
	await page.close();
});

test('a flying flyout grows out of the corner that FlyingEffect names', async function ()
{
	var page = await h.openPage(run.browser, run.pages.url + 'Effects.aspx');
	var boxes = await opening(page, 'flyTarget', 'Fly_content', opaque);
	assert.ok(boxes[0].width < 50 && boxes[0].height < 20, 'size ' + boxes[0].width + 'x' + boxes[0].height);
	assert.ok(near(boxes[0].right, boxes[1].right) && near(boxes[0].bottom, boxes[1].bottom));
	await page.close();
});

test('with no effect chosen it grows out of its centre and shrinks back on close', async function ()
{
	var page = await h.openPage(run.browser, run.pages.url + 'Effects.aspx');
	var boxes = await opening(page, 'plainTarget', 'Plain_content', opaque);
	assert.ok(boxes[0].width < 50, 'width ' + boxes[0].width);
	assert.ok(near(boxes[0].left + boxes[0].width / 2, boxes[1].left + 50) && near(boxes[0].top + boxes[0].height / 2, boxes[1].top + 20));
	await page.mouse.move(5, 5);
	await h.waitBox(page, 'Plain_content', function (b) { return b.width < 80; });
	await h.waitBox(page, 'Plain_content', function (b) { return b.display == 'none'; });
	await page.close();
});

test('dragging a DragPanel moves the flyout with the pointer, at DraggingOpacity while the button is down', async function ()
{
	var page = await h.openPage(run.browser, run.example.url);
	await page.click('#dragTarget');
	var start = await h.waitBox(page, 'DragFlyout_content', function (b) { return b.display == 'block' && b.opacity == 1 && b.width >= 242; });
	var panel = await h.box(page, 'DragFlyout_dnd_0dragTarget');
	assert.strictEqual(await page.evaluate('getComputedStyle(document.getElementById("DragFlyout_dnd_0dragTarget")).cursor'), 'move');
	await page.mouse.move(panel.left + 5, panel.top + 5);
	await page.mouse.down();
	await page.mouse.move(panel.left + 125, panel.top + 65, { steps: 5 });
	var moved = await h.box(page, 'DragFlyout_content');
	assert.strictEqual(moved.opacity, 0.6);
	await page.mouse.up();
	var dropped = await h.box(page, 'DragFlyout_content');
	assert.deepStrictEqual([dropped.left - start.left, dropped.top - start.top, dropped.opacity], [120, 60, 1]);
	await page.close();
});
