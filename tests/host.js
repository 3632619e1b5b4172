// Test helpers: starts a site through serve.sh on its own port, and Debian's Chromium headless.
'use strict';
var spawn = require('child_process').spawn;
var path = require('path');
var chromium = require('playwright-core').chromium;

var top = path.join(__dirname, '..');
var sites = { example: path.join(top, 'example'), pages: path.join(__dirname, 'pages') };
var basePort = Number(process.env.TEST_PORT || 8400);

// Starts serve.sh for sites[name] and resolves once ASP.NET answers behind nginx (no 502).
async function startHost(name)
{
	var port = basePort + (name == 'example' ? 0 : 2);
	var proc = spawn('bash', [path.join(top, 'serve.sh'), sites[name]],
		{ env: Object.assign({}, process.env, { PORT: String(port) }), detached: true, stdio: ['ignore', 'ignore', 'inherit'] });
	var exited = new Promise(function (resolve) { proc.on('exit', resolve); });
	var url = 'http://127.0.0.1:' + port + '/';
	var host = {
		url: url,
		stop: function () { try { process.kill(-proc.pid, 'SIGTERM'); } catch (e) {} return exited; }
	};
	for (var deadline = Date.now() + 180000; Date.now() < deadline; )
	{
		if (proc.exitCode != null)
			throw new Error('serve.sh exited with ' + proc.exitCode);
		try
		{
			if ((await fetch(url)).status < 500)
				return host;
		}
		catch (e) {}
		await new Promise(function (resolve) { setTimeout(resolve, 500); });
	}
	await host.stop();
	throw new Error('host did not answer on ' + url);
}

function launchBrowser()
{
	return chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu',
		'--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'] });
}

// Starts both sites and the browser before the file's tests and stops them after; the returned
// object holds them.
function setup(test)
{
	var run = {};
	test.before(async function ()
	{
		run.example = await startHost('example');
		run.pages = await startHost('pages');
		run.browser = await launchBrowser();
	});
	test.after(async function ()
	{
		if (run.browser) await run.browser.close();
		if (run.example) await run.example.stop();
		if (run.pages) await run.pages.stop();
	});
	return run;
}

// Opens url in a new page; errors collects page errors and dialogs collects alert texts.
async function openPage(browser, url)
{
	var page = await browser.newPage();
	page.errors = [];
	page.dialogs = [];
	page.on('pageerror', function (e) { page.errors.push(e.message); });
	page.on('dialog', function (d) { page.dialogs.push(d.message()); d.dismiss(); });
	await page.goto(url);
	// The init scripts run from zero-delay timeouts after load, and OnInit from one more: two
	// timeouts queued now run after all of them.
	await page.evaluate(function () { return new Promise(function (resolve) { setTimeout(function () { setTimeout(resolve, 0); }, 0); }); });
	return page;
}

// The element's box in the window, its computed opacity and display.
function box(page, id)
{
	return page.evaluate(function (id)
	{
		var el = document.getElementById(id), r = el.getBoundingClientRect(), s = getComputedStyle(el);
		return { left: r.left, top: r.top, width: r.width, height: r.height, right: r.right, bottom: r.bottom, opacity: Number(s.opacity), display: s.display };
	}, id);
}

// Polls the box of id until test(box) holds, and returns it.
async function waitBox(page, id, test)
{
	for (var deadline = Date.now() + 10000; ; )
	{
		var b = await box(page, id);
		if (test(b))
			return b;
		if (Date.now() > deadline)
			throw new Error('box of ' + id + ' stayed ' + JSON.stringify(b));
		await page.waitForTimeout(50);
	}
}

module.exports = { setup: setup, openPage: openPage, box: box, waitBox: waitBox };
