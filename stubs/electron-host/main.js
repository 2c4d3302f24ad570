// Stand-in for the Electron host, which cannot be installed here. It speaks to the back end the
// socket.io protocol that ElectronNET.API 13.5.1 uses (see the README), shows no
// window, and answers every call the program makes, printing one line per call on stdout.
//
//   node main.js [--app=FOLDER_OR_DLL] [program switches, e.g. --filename=PATH]
//
// --app (or env DRAVATRO_APP): the built program, a folder holding dravatro.dll or the dll itself,
// relative to the current folder; default ../../dravatro/bin/Debug/net10.0 from this script.
// Every other argument is passed on to the back end and is what App.CommandLine.HasSwitch and
// GetSwitchValue see.
// Prints: "WEBPORT <port>" once the back end is started, "CALL <event> <json args>" for each call
// received, "EMIT <event> <json args>" for each reply or event sent, "READY <id> <status>" when the
// window's page answered, "EXIT <code>" at the end.
// Stdin: each line "<channel> <word>..." is sent to the program as IPC event <channel> with the
// words as one JSON array (e.g. "ch-system window-maximize").
// The back end gets the folder of the xdg-open stand-in (../opener) first on its PATH. On
// appQuit/appExit, on SIGINT/SIGTERM, and when the last window closes, the back end gets SIGTERM;
// when the back end exits, so does the host.
'use strict';
const { spawn } = require('child_process');
const fs = require('fs');
const http = require('http');
const net = require('net');
const path = require('path');
const readline = require('readline');
const { Server } = require('socket.io');

const own = process.argv.slice(2);
const appArg = own.find(a => a.startsWith('--app='));
const passOn = own.filter(a => a !== appArg);
const app = appArg ? path.resolve(appArg.slice(6)) : process.env.DRAVATRO_APP ? path.resolve(process.env.DRAVATRO_APP)
  : path.resolve(__dirname, '../../dravatro/bin/Debug/net10.0');
const dll = app.endsWith('.dll') ? app : path.join(app, 'dravatro.dll');
const appDir = path.dirname(dll);
if (!fs.existsSync(dll)) { console.error(`no ${dll}: build the program or give --app=FOLDER_OR_DLL`); process.exit(1); }

// Switches as Electron's app.commandLine sees them: --name or --name=value.
const switches = new Map();
for (const a of passOn) {
  const m = /^--([^=]+)(?:=(.*))?$/s.exec(a);
  if (m) switches.set(m[1], m[2] ?? '');
}

const log = (...parts) => console.log(parts.join(' '));

function freePorts(n) {
  return Promise.all(Array.from({ length: n }, () => new Promise((resolve, reject) => {
    const s = net.createServer();
    s.on('error', reject);
    s.listen(0, '127.0.0.1', () => resolve(s));
  }))).then(servers => Promise.all(servers.map(s => new Promise(resolve => {
    const { port } = s.address();
    s.close(() => resolve(port));
  }))));
}

// GETs url until the server answers (any HTTP status), then calls done(status).
function whenAnswers(url, done, triesLeft = 240) {
  http.get(url, res => { res.resume(); done(res.statusCode); }).on('error', () => {
    if (triesLeft > 0) setTimeout(() => whenAnswers(url, done, triesLeft - 1), 250);
    else log('NOTREADY', url);
  });
}

let backend = null;
let stopping = false;
function stop(why) {
  if (stopping) return;
  stopping = true;
  log('STOP', why);
  if (!backend || backend.exitCode !== null || backend.signalCode !== null) process.exit(0);
  backend.kill('SIGTERM');
  setTimeout(() => backend.kill('SIGKILL'), 15000).unref();
}
process.on('SIGINT', () => stop('SIGINT'));
process.on('SIGTERM', () => stop('SIGTERM'));

const windows = new Map(); // id -> url
let nextWindowId = 1;
let quitOnAllClosed = true;

function handle(socket) {
  const emit = (ev, ...args) => { log('EMIT', ev, JSON.stringify(args)); socket.emit(ev, ...args); };
  const on = (ev, fn) => socket.on(ev, fn);
  const closeWindow = id => {
    if (!windows.delete(id)) return;
    emit('BrowserWindowClosed', [...windows.keys()]);
    if (windows.size === 0 && quitOnAllClosed) stop('window-all-closed');
  };

  socket.onAny((ev, ...args) => log('CALL', ev, JSON.stringify(args)));

  on('createBrowserWindow', (opts, url) => {
    const id = nextWindowId++;
    windows.set(id, url || `http://localhost:${webPort}`);
    emit('BrowserWindowCreated', id);
  });
  on('register-browserWindow-ready-to-show', id => {
    const url = windows.get(id) || `http://localhost:${webPort}`;
    whenAnswers(url, status => {
      log('READY', id, status);
      emit(`browserWindow-ready-to-show${id}`);
    });
  });
  on('browserWindowClose', closeWindow);
  on('browserWindowDestroy', closeWindow);
  on('browserWindowIsMaximized', () => emit('browserWindow-isMaximized-completed', false));
  on('browserWindowIsMinimized', () => emit('browserWindow-isMinimized-completed', false));
  on('webContents-session-clearCache', (id, guid) => emit(`webContents-session-clearCache-completed${guid}`));
  on('appRequestSingleInstanceLock', () => emit('appRequestSingleInstanceLockCompleted', true));
  on('appCommandLineHasSwitch', name => emit('appCommandLineHasSwitchCompleted', switches.has(name)));
  on('appCommandLineGetSwitchValue', name => emit('appCommandLineGetSwitchValueCompleted', switches.get(name) ?? ''));
  on('showSaveDialog', (win, opts, guid) => {
    const p = opts && (opts.defaultPath ?? opts.DefaultPath);
    emit(`showSaveDialogComplete${guid}`, typeof p === 'string' ? p : '');
  });
  on('showOpenDialog', (win, opts, guid) => emit(`showOpenDialogComplete${guid}`, []));
  on('showMessageBox', (...args) => emit(`showMessageBoxComplete${args[args.length - 1]}`, [0, false]));
  on('quit-app-window-all-closed-event', v => { quitOnAllClosed = !!v; });
  on('appQuit', () => stop('appQuit'));
  on('appExit', () => stop('appExit'));
}

const channels = new Set();
let webPort = 0;

freePorts(2).then(([socketPort, wPort]) => {
  webPort = wPort;
  const server = http.createServer();
  const io = new Server(server, { allowEIO3: true, pingTimeout: 60000 });
  io.on('connection', socket => {
    log('CONNECTED', socket.id);
    socket.on('registerIpcMainChannel', ch => channels.add(ch));
    socket.on('registerOnceIpcMainChannel', ch => channels.add(ch));
    socket.on('registerSyncIpcMainChannel', ch => channels.add(ch));
    handle(socket);
  });
  server.listen(socketPort, '127.0.0.1', () => {
    const env = { ...process.env, PATH: path.join(__dirname, '..', 'opener') + path.delimiter + (process.env.PATH || '') };
    backend = spawn('dotnet', [dll, `/electronPort=${socketPort}`, `/electronWebPort=${webPort}`, ...passOn],
      { cwd: appDir, env, stdio: ['ignore', 'inherit', 'inherit'] });
    backend.on('error', e => { log('SPAWNERROR', e.message); process.exit(1); });
    backend.on('exit', (code, signal) => {
      log('EXIT', code ?? signal);
      process.exit(code ?? (stopping ? 0 : 1));
    });
    log('SOCKETPORT', socketPort);
    log('WEBPORT', webPort);
  });

  readline.createInterface({ input: process.stdin }).on('line', line => {
    const [ch, ...words] = line.trim().split(/\s+/);
    if (!ch) return;
    if (!channels.has(ch)) log('WARN', `channel ${ch} not registered (yet)`);
    log('IPC', ch, JSON.stringify(words));
    io.emit(ch, words);
  });
});
