// The client Flyout2 object: targets, open and close events, placement, modal page and handlers.
'use strict';
var test = require('node:test');
var assert = require('node:assert');
var h = require('./host');

var run = h.setup(test);

// Open: shown, at full opacity and size.
function isOpen(b) { return b.display == 'block' && b.opacity == 1 && b.width > 50; }
function isClosed(b) { return b.display == 'none'; }
function near(a, b) { return Math.abs(a - b) < 1; }
// Just under target and centred on it (BOTTOM_CENTER, MIDDLE).
function under(b, t) { return near(b.top, t.bottom) && near(b.left + b.width / 2, t.left + t.width / 2); }

test('hover opens the flyout under its target, centred, and leaving closes it', async function ()
{
	var page = await h.openPage(run.browser, run.example.url);
	await page.hover('#hoverTarget');
	var t = await h.box(page, 'hoverTarget');
	await h.waitBox(page, 'HoverFlyout_content', function (b) { return isOpen(b) && under(b, t); });
	await page.mouse.move(5, 5);
	await h.waitBox(page, 'HoverFlyout_content', isClosed);
	await page.close();
});

test('the close waits DelayTime after the pointer has left, unless it comes back to the flyout', async function ()
{
	var page = await h.openPage(run.browser, run.pages.url + 'Cases.aspx');
	await page.hover('#slowTarget');
	var b = await h.waitBox(page, 'Slow_content', isOpen);
	await page.mouse.move(5, 300);
	await page.waitForTimeout(400);
	assert.ok(isOpen(await h.box(page, 'Slow_content')), 'closed before DelayTime');
	await page.mouse.move(b.left + 10, b.top + 10);
	await page.waitForTimeout(1800);
	assert.ok(isOpen(await h.box(page, 'Slow_content')), 'closed although the pointer came back');
	await page.mouse.move(5, 300);
	await h.waitBox(page, 'Slow_content', isClosed);
	assert.deepStrictEqual(await page.evaluate('calls'), ['init true', 'open true', 'close true']);
	await page.close();
});

test('ONCLICK opens on a click only, ONFOCUSOUT closes on a mousedown outside', async function ()
{
	var page = await h.openPage(run.browser, run.example.url);
	await page.hover('#dragTarget');
	await page.waitForTimeout(500);
	assert.ok(isClosed(await h.box(page, 'DragFlyout_content')));
	await page.click('#dragTarget');
	var t = await h.box(page, 'dragTarget');
	// MIDDLE_RIGHT: right of the target, centred on it vertically.
	await h.waitBox(page, 'DragFlyout_content', function (b) { return isOpen(b) && near(b.left, t.right) && near(b.top + b.height / 2, t.top + t.height / 2); });
	await page.click('#DragFlyout_content .box');
	await page.waitForTimeout(500);
	assert.ok(isOpen(await h.box(page, 'DragFlyout_content')));
	await page.mouse.click(5, 5);
	await h.waitBox(page, 'DragFlyout_content', isClosed);
	await page.close();
});

test('a flyout without AttachTo opens in the middle of the window through Open() and closes through Close()', async function ()
{
	var page = await h.openPage(run.browser, run.example.url);
	assert.match(await page.getAttribute('#freeOpen', 'onclick'), /^FreeFlyout\.Open\(\);$/);
	await page.click('#freeOpen');
	var size = page.viewportSize();
	await h.waitBox(page, 'FreeFlyout_content', function (b) { return isOpen(b) && near(b.left + b.width / 2, size.width / 2) && near(b.top + b.height / 2, size.height / 2); });
	await page.click('#freeClose');
	await h.waitBox(page, 'FreeFlyout_content', isClosed);
	await page.close();
});

test('each AttachTo target opens its own copy next to itself, and tag[id] opens on tag at id', async function ()
{
	var page = await h.openPage(run.browser, run.example.url);
	var cases = [['multiA', 'multiA', 'MultiFlyout_content'], ['multiB', 'multiB', 'MultiFlyout_contentmultiB'], ['multiLabel', 'multiC', 'MultiFlyout_contentmultiC']];
	for (var i = 0; i < cases.length; i++)
	{
		await page.hover('#' + cases[i][0]);
		var t = await h.box(page, cases[i][1]);
		await h.waitBox(page, cases[i][2], function (b) { return isOpen(b) && under(b, t); });
		await page.mouse.move(5, 5);
		await h.waitBox(page, cases[i][2], isClosed);
	}
	assert.strictEqual(await page.locator('text=Each target has its own copy').count(), 3);
	await page.close();
});

test('a modal flyout covers the window with PageColor at PageOpacity until it closes', async function ()
{
	var page = await h.openPage(run.browser, run.example.url);
	await page.click('#modalTarget');
	await h.waitBox(page, 'ModalFlyout_content', isOpen);
	var size = page.viewportSize();
	var cover = await page.evaluate(function (size)
	{
		var el = document.elementFromPoint(size.width - 5, size.height - 5), s = getComputedStyle(el);
		return [s.backgroundColor, s.opacity, el.offsetWidth == size.width && el.offsetHeight == size.height];
	}, size);
	assert.deepStrictEqual(cover, ['rgb(0, 0, 51)', '0.4', true]);
	// The page behind does not take the click.
	var behind = await h.box(page, 'freeOpen');
	await page.mouse.click(behind.left + 5, behind.top + 5);
	await page.waitForTimeout(500);
	assert.ok(isClosed(await h.box(page, 'FreeFlyout_content')));
	await page.click('#modalClose');
	await h.waitBox(page, 'ModalFlyout_content', isClosed);
	assert.strictEqual(await page.evaluate(function (size) { return getComputedStyle(document.elementFromPoint(size.width - 5, size.height - 5)).backgroundColor; }, size), 'rgba(0, 0, 0, 0)');
	await page.close();
});

test('an AttachTo element that is missing alerts in DebugMode only', async function ()
{
	var page = await h.openPage(run.browser, run.pages.url + 'Cases.aspx');
	assert.strictEqual(page.dialogs.length, 1);
	assert.match(page.dialogs[0], /^Failed to initialize \[Loud\] /);
	await page.close();
});
