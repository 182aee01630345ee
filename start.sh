#!/usr/bin/env bash
# Starts the game server stand-in (stubs/GameServer) on a free loopback port, waits for its
# "listening" line, then runs the program (Launcher) against it. The server stops when the
# program exits. Quit the program with Ctrl+C or a line "quit".
set -euo pipefail
cd "$(dirname "$0")"

dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build Launcher/Launcher.csproj -v q -nologo >/dev/null

# The server keeps its users beside the program's own data (PlayerPrefs keep the token).
DATA_DIR="${CASUALPOKER_DATA:-${XDG_DATA_HOME:-$HOME/.local/share}/CasualPoker}"
mkdir -p "$DATA_DIR"
export GAMESERVER_STATE="${GAMESERVER_STATE:-$DATA_DIR/gameserver-users.json}"
SERVER_LOG="$DATA_DIR/gameserver.log"

port_in_use() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

SERVER_PID=""
stop_server() {
    if [ -n "$SERVER_PID" ] && kill -0 "$SERVER_PID" 2>/dev/null; then
        kill "$SERVER_PID" 2>/dev/null || true
        wait "$SERVER_PID" 2>/dev/null || true
    fi
}
trap stop_server EXIT

# The saved login token is kept per server address, so the same port is tried first each time
# (CASUALPOKER_PORT, default 8765); when it is taken, a random free one is used.
PORT="${CASUALPOKER_PORT:-8765}"
for attempt in 1 2 3 4 5 6; do
    if [ "$attempt" -gt 1 ] || port_in_use "$PORT"; then
        PORT=$(( 20000 + RANDOM % 40000 ))
        port_in_use "$PORT" && continue
    fi
    dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$PORT" >"$SERVER_LOG" 2>&1 &
    SERVER_PID=$!
    for _ in $(seq 1 100); do
        grep -q "listening" "$SERVER_LOG" 2>/dev/null && break
        kill -0 "$SERVER_PID" 2>/dev/null || break
        sleep 0.1
    done
    if grep -q "listening" "$SERVER_LOG"; then
        break
    fi
    stop_server
    SERVER_PID=""
done
if [ -z "$SERVER_PID" ]; then
    echo "start.sh: the game server did not start; see $SERVER_LOG" >&2
    exit 1
fi
echo "[start.sh] $(head -n 1 "$SERVER_LOG") (log: $SERVER_LOG)"

# Ctrl+C goes to the program (it quits cleanly); this script waits for it.
trap ':' INT
set +e
CASUALPOKER_SERVER_URL="ws://127.0.0.1:$PORT/ws-game-api" dotnet Launcher/bin/Debug/net10.0/Launcher.dll
STATUS=$?
set -e
exit $STATUS
