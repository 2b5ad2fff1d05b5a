// A plain stand-in of the game's server: it holds no game rules.
// Usage: node server.js <replies.json> [port]   (port 9092 by default; listens on 127.0.0.1 only)
// HTTP: /game/config and /game/notices answer config.json and notices.json beside this file
// (the request target may be absolute-form, as sent through http_proxy).
// Socket.io (path /socket.io): prints every message received, one a line, and answers a "msg"
// with the messages listed under its "t" in the replies file, in order, each as a "msg".
const fs = require("fs");
const http = require("http");
const path = require("path");
const { Server } = require("socket.io");

const replies = JSON.parse(fs.readFileSync(process.argv[2], "utf8"));
const port = Number(process.argv[3] || 9092);
const files = { "/game/config": "config.json", "/game/notices": "notices.json" };

const server = http.createServer((req, res) => {
  const file = files[new URL(req.url, "http://localhost").pathname];
  console.log("http " + req.method + " " + req.url);
  if (!file) {
    res.writeHead(404).end();
    return;
  }
  res.writeHead(200, { "Content-Type": "application/json; charset=utf-8" });
  res.end(fs.readFileSync(path.join(__dirname, file)));
});

new Server(server).on("connection", (socket) => {
  console.log("connect " + socket.id);
  socket.on("disconnect", () => console.log("disconnect " + socket.id));
  socket.onAny((event, ...args) => {
    console.log("recv " + event + " " + args.map((a) => JSON.stringify(a)).join(" "));
    if (event !== "msg" || !args[0]) return;
    for (const reply of replies[String(args[0].t)] || []) {
      console.log("send msg " + JSON.stringify(reply));
      socket.emit("msg", reply);
    }
  });
});

server.listen(port, "127.0.0.1", () => console.log("listening on 127.0.0.1:" + port));
