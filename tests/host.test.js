// The build, the embedded client script and the host: what every page of the library rests on.
'use strict';
var test = require('node:test');
var assert = require('node:assert');
var fs = require('fs');
var path = require('path');
var h = require('./host');

var run = h.setup(test);

test('the example page includes the embedded script and builds one client object per AttachTo target', async function ()
{
	var html = await (await fetch(run.example.url)).text();
	// The src as the browser reads it from the attribute.
	var src = /<script[^>]* src="([^"]*WebResource\.axd[^"]*)"/.exec(html)[1].replace(/&amp;/g, '&');
	var script = await fetch(new URL(src, run.example.url));
	assert.strictEqual(script.status, 200);
	assert.strictEqual(await script.text(), fs.readFileSync(path.join(__dirname, '..', 'src', 'script', 'flyout2.min.js'), 'utf8'));
	var names = Array.from(html.matchAll(/=new Flyout2\('(\w+)'/g), function (m) { return m[1]; });
	assert.deepStrictEqual(names.filter(function (n) { return n.indexOf('MultiFlyout') == 0; }),
		['MultiFlyoutmultiC', 'MultiFlyoutmultiB', 'MultiFlyoutmultiA']);
	var page = await h.openPage(run.browser, run.example.url);
	assert.deepStrictEqual(page.errors, []);
	assert.deepStrictEqual(page.dialogs, []);
	assert.strictEqual(await page.evaluate('MultiFlyoutmultiC instanceof Flyout2 && FreeFlyout instanceof Flyout2'), true);
	await page.close();
});

test('a DragPanel outside any Flyout makes the page fail', async function ()
{
	var response = await fetch(run.pages.url + 'DragOutside.aspx');
	assert.strictEqual(response.status, 500);
	assert.match(await response.text(), /Drag Panel Must be inside a Flyout/);
});

test('a page without a server form gets its include and init script inline', async function ()
{
	var html = await (await fetch(run.pages.url + 'NoForm.aspx')).text();
	assert.match(html, /<div id="Plain_contentbox"><\/div><script type="text\/javascript" src="[^"]*WebResource\.axd[^"]*" id="jorra3"><\/script><script type='text\/javascript' >var Plaintarget;function initPlaintarget/);
	var page = await h.openPage(run.browser, run.pages.url + 'NoForm.aspx');
	assert.deepStrictEqual(page.errors, []);
	assert.strictEqual(await page.evaluate('Plaintarget instanceof Flyout2'), true);
	await page.close();
});
