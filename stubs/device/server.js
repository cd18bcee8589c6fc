/*
 * Stand-in for the Draridex device (a device is not rebuilt): its HTTPS API and Socket.IO feed on
 * one port, with in-memory state and the identity, addresses, reset code and nearby Wi-Fi
 * networks of device.json. It is also the licence server, and as such never reports the device
 * as licensed and refuses every licence request, so no user, session or signed-in action can
 * exist here.
 *
 * Usage: node server.js [port]   (or PORT=...). Lines typed on standard input push socket events:
 *   alert <code> [key=value ...]
 *   network_configuration <current_gateway> <new_gateway> [delay]
 */
const fs = require('fs');
const path = require('path');
const https = require('https');
const crypto = require('crypto');
const readline = require('readline');
const { Server } = require('socket.io');

const data = JSON.parse(fs.readFileSync(path.join(__dirname, 'device.json'), 'utf8'));
const port = Number(process.argv[2] || process.env.PORT || 443);

const state = { saved: [], nextId: 1, connection: null, cloudConnected: true };

function visibleAps() {
  return data.nearby.map(({ ssid, bssid, signal_strength, security_mode }) => ({ ssid, bssid, signal_strength, security_mode }));
}

function currentConnection() {
  const c = state.connection;
  return {
    network: c ? c.network : null,
    network_addresses: { local_ip: c ? data.addresses.local_ip : null, gateway_ip: c ? data.addresses.gateway_ip : null },
    wired_network_addresses: { local_ip: null, gateway_ip: null },
    internet_access: !!c,
    captive_portal_detected: false,
    public_ip: c ? data.addresses.public_ip : null,
    secure_lobby_state: 'inactive',
    secure_lobby_connections: { local_ip: null, gateway_ip: null },
  };
}

// A device's scan takes a moment: the scan after a connection change is pushed a little after the
// HTTP answer has gone out, so the program already holds the new connection when it maps it.
function pushScanSoon() {
  setTimeout(() => io.emit('scan_result', { visible_aps: visibleAps() }), 1000);
}

function send(res, status, body) {
  if (body === undefined) {
    res.writeHead(status);
    return res.end();
  }
  res.writeHead(status, { 'Content-Type': 'application/json' });
  res.end(JSON.stringify(body));
}

const routes = {
  'GET /api/health/edge': () => [200, data.edge],
  'GET /api/health/cloud': () => [200, { connected: state.cloudConnected, licensed: false }],
  'GET /api/license': () => [401, { detail: 'not signed in' }],
  // The licence rule: activation and its token are always refused.
  'POST /api/license': () => [400, { detail: 'activation refused' }],
  'POST /api/token/license': () => [401, { detail: 'request denied' }],
  'POST /api/token/user': () => [400, { detail: 'this device is not activated' }],
  'POST /api/session': () => [404, { detail: 'no such user' }],
  'GET /api/session': () => [401, { detail: 'not signed in' }],
  'GET /api/users': () => [401, { detail: 'not signed in' }],
  'POST /api/users': () => [404, { detail: 'no sign-in token was issued' }],
  'DELETE /api/users/:id': () => [401, { detail: 'not signed in' }],
  'POST /api/reset/automatic': () => [401, { detail: 'not signed in' }],
  'POST /api/reboot': () => [401, { detail: 'not signed in' }],
  'POST /api/reset/manual': (body) => {
    if (!body || typeof body.token !== 'string' || body.token.length === 0) return [422, { detail: 'token missing' }];
    if (body.token !== data.resetCode) return [400, { detail: 'incorrect token' }];
    state.saved = [];
    state.connection = null;
    io.emit('current_connection', currentConnection());
    return [200, { rebooting: false, timeout: 0 }];
  },
  'POST /api/support/requests': () => [200, { upload_id: crypto.randomUUID() }],
  'GET /api/networks': () => [200, state.saved],
  'PUT /api/networks': (body) => {
    if (!body || typeof body.ssid !== 'string' || body.ssid.length === 0) return [422, { detail: 'ssid missing' }];
    const network = { network_id: state.nextId++, ssid: body.ssid, priority: body.priority || 0, hidden: !!body.hidden, password: body.password ?? null };
    state.saved.push(network);
    const { password, ...saved } = network;
    return [200, saved];
  },
  'DELETE /api/networks/:id': (body, id) => {
    const index = state.saved.findIndex((n) => n.network_id === Number(id));
    if (index < 0) return [404, { detail: 'no such network' }];
    state.saved.splice(index, 1);
    return [204];
  },
  'GET /api/connection': () => (state.connection ? [200, currentConnection()] : [409, { detail: 'no network connected' }]),
  'PUT /api/connection': (body) => {
    const saved = state.saved.find((n) => n.network_id === (body && body.network_id));
    if (!saved) return [422, { detail: 'unknown network' }];
    const aps = data.nearby.filter((ap) => ap.ssid === saved.ssid);
    if (aps.length === 0 && !saved.hidden) return [502, { detail: 'network not in range' }];
    const best = aps.sort((a, b) => b.signal_strength - a.signal_strength)[0];
    if (best && best.password && best.password !== saved.password) return [400, { detail: 'incorrect password' }];
    state.connection = {
      network: {
        network_id: saved.network_id,
        ssid: saved.ssid,
        bssid: best ? best.bssid : '',
        signal_strength: best ? best.signal_strength : 0,
        security_mode: best ? best.security_mode : (saved.password ? 'passkey' : 'open'),
      },
    };
    io.emit('current_connection', currentConnection());
    io.emit('alert', { code: 7, data: {}, timestamp: new Date().toISOString() });
    pushScanSoon();
    return [200, currentConnection()];
  },
  'DELETE /api/connection': () => {
    if (!state.connection) return [409, { detail: 'already disconnected' }];
    state.connection = null;
    io.emit('current_connection', currentConnection());
    pushScanSoon();
    return [204];
  },
  'GET /api/connection/scan': () => [200, visibleAps()],
};

function route(method, url) {
  const parts = url.split('?')[0].split('/');
  for (const key of Object.keys(routes)) {
    const [m, pattern] = key.split(' ');
    const p = pattern.split('/');
    if (m !== method || p.length !== parts.length) continue;
    let param;
    if (p.every((seg, i) => (seg.startsWith(':') ? ((param = decodeURIComponent(parts[i])), true) : seg === parts[i]))) {
      return (body) => routes[key](body, param);
    }
  }
  return null;
}

const server = https.createServer({
  key: fs.readFileSync(path.join(__dirname, 'key.pem')),
  cert: fs.readFileSync(path.join(__dirname, 'cert.pem')),
});

server.on('request', (req, res) => {
  if (req.url.startsWith('/socket.io')) return; // Socket.IO answers these.
  let text = '';
  req.on('data', (chunk) => (text += chunk));
  req.on('end', () => {
    const handler = route(req.method, req.url);
    if (!handler) return send(res, 404, { detail: 'not found' });
    let body = null;
    try {
      body = text ? JSON.parse(text) : null;
    } catch {
      return send(res, 422, { detail: 'invalid JSON' });
    }
    const [status, result] = handler(body);
    send(res, status, result);
  });
});

const io = new Server(server, { path: '/socket.io' });
io.on('connection', (socket) => {
  socket.emit('current_connection', currentConnection());
  socket.emit('scan_result', { visible_aps: visibleAps() });
});

readline.createInterface({ input: process.stdin }).on('line', (line) => {
  const [command, ...args] = line.trim().split(/\s+/);
  if (command === 'alert' && args.length > 0) {
    const fields = Object.fromEntries(args.slice(1).map((a) => a.split('=')));
    if (Number(args[0]) === 41 || Number(args[0]) === 42) state.cloudConnected = Number(args[0]) === 41;
    io.emit('alert', { code: Number(args[0]), data: fields, timestamp: new Date().toISOString() });
  } else if (command === 'network_configuration' && args.length >= 2) {
    io.emit('network_configuration', { current_gateway: args[0], new_gateway: args[1], delay: Number(args[2] || 2) });
  }
});

server.listen(port, '127.0.0.1', () => console.log(`device stand-in listening on https://127.0.0.1:${server.address().port}`));
