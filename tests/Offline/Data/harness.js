// Runs generated offline client code (file named by the first argument) against small stand-ins
// of the browser and framework objects it calls, then prints what they were asked to do as JSON.
const vm = require('vm');
const fs = require('fs');
const calls = [];
const table = [];
const components = {};
globalThis.window = globalThis;
globalThis.log = (...args) => calls.push(args);
globalThis.alert = (message) => calls.push(['alert', message]);
globalThis.wg = {
  Event: {
    create: (...args) => { calls.push(['create', ...args]); return { attributes: {} }; },
    set: (event, name, value) => { event.attributes[name] = value; calls.push(['set', name, value]); },
    send: () => calls.push(['send'])
  },
  Form: {
    getIsInOfflineMode: () => true,
    getComponent: (id) => components[id] || (components[id] = {
      values: {},
      setView(v) { this.values.View = v; }, getView() { return this.values.View; },
      setFirstDate(v) { this.values.FirstDate = v; }, getFirstDate() { return this.values.FirstDate; }
    })
  }
};
// The started site (the second argument) answers a static gateway's address
// ("<Type>.<Method>.wgx/<name>/<value>"); a file beside this one answers any other for its name.
const site = process.argv[3];
const answer = (url, success) => /\.wgx\//.test(url)
  ? fetch(new URL(url, site)).then((response) => response.json()).then(success)
  : setTimeout(() => success(JSON.parse(fs.readFileSync(__dirname + '/' + url.split('/').pop(), 'utf8'))), 1);
// An image element loads its source from the site (fires onload), or fires onerror when the
// site has no such file.
globalThis.document = {
  createElement: (tag) => ({
    set src(value) {
      calls.push(['load', tag, value]);
      fetch(new URL(value, site)).then((response) => (response.ok ? this.onload : this.onerror)());
    }
  })
};
globalThis.jQuery = {
  getJSON: (url, data, success) => {
    if (typeof data === 'function') { success = data; data = undefined; }
    calls.push(['getJSON', url, data === undefined ? null : data]);
    answer(url, success);
  },
  ajax: (options) => {
    calls.push(['ajax', options.url, options.timeout]);
    answer(options.url, options.success);
  }
};
const tx = {
  executeSql: (sql, args, success) => {
    calls.push(['sql', sql, args]);
    if (/^insert/i.test(sql)) { table.push({ Name: args[0], Value: args[1], Context: args[2] }); }
    const rows = /^select/i.test(sql) ? table.slice() : [];
    setTimeout(() => success && success(tx, { rows: rows }), 1);
  }
};
globalThis.openDatabase = (name) => ({ transaction: (body) => body(tx) });
try {
  vm.runInThisContext(fs.readFileSync(process.argv[2], 'utf8'), { filename: 'offline.js' });
} catch (e) {
  calls.push(['error', e.name, e.message]);
}
// Reports when nothing is left to run (or after 5 s, if an interval never ends).
const report = () => { console.log(JSON.stringify(calls)); process.exit(0); };
process.on('beforeExit', report);
setTimeout(report, 5000).unref();
