#!/usr/bin/env bash
# The start command: builds what is not built yet, starts the CDN and game-server stand-ins on loopback,
# runs the player (the host) with the given settings and input script, then stops what it started.
#   ./run.sh [--platform WindowsWebPlayer|WindowsEditor] [--url <page URL>] [--seconds N | --frames N]
#            [--input <script>] [--data <folder>] [game-server settings: --match-delay S, --coins N,
#            --hold-reply <message>, --hold-seconds S, --close-game-after S, --pause-match-after S, --pause-match-for S]
# Settings can also come from the environment as PLAYER_PLATFORM, PLAYER_URL, PLAYER_SECONDS, PLAYER_FRAMES,
# PLAYER_INPUT, PLAYER_DATA. Without --data a new data folder is used for each run.
set -eu
cd "$(dirname "$0")"
top=$PWD
bin=bin/Debug/net10.0

dotnet build Game.sln -v q -nologo -clp:NoSummary >/dev/null || { echo "run.sh: the build failed: see 'dotnet build Game.sln'" >&2; exit 1; }

free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1]); s.close()'; }
# Starts a stand-in in the background (its output shown, and kept in $logs/<name>) and waits until it says that it
# listens. Its port is not probed: a connection that comes while HttpListener.Start runs kills the CDN stand-in.
# A stand-in that exits first stops the run; its stderr is on the terminal.
start_stub() {
    local name=$1 pid
    shift
    "$@" > >(tee "$logs/$name") &
    pid=$!
    pids+=("$pid")
    for _ in $(seq 1 100); do
        grep -q "listening on" "$logs/$name" 2>/dev/null && return 0
        kill -0 "$pid" 2>/dev/null || { echo "run.sh: the $name stand-in exited before it listened" >&2; return 1; }
        sleep 0.1
    done
    echo "run.sh: the $name stand-in does not say that it listens" >&2; return 1
}

# The game servers' settings go to the stand-in, the rest to the player; --data goes to both.
data=${PLAYER_DATA:-}
server_args=()
player_args=()
while [ $# -gt 0 ]; do
    case "$1" in
        --data) data=$2; shift 2 ;;
        --match-delay|--coins|--hold-reply|--hold-seconds|--close-game-after|--pause-match-after|--pause-match-for)
            server_args+=("$1" "$2"); shift 2 ;;
        *) player_args+=("$1"); shift ;;
    esac
done
[ -n "$data" ] || data=$(mktemp -d)
mkdir -p "$data"

cdn_port=$(free_port)
login_port=$(free_port)
pids=()
logs=$(mktemp -d)
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null || true; rm -rf "$logs"; }
trap stop EXIT

start_stub cdn dotnet "stubs/Cdn/$bin/Cdn.dll" --port "$cdn_port" --dll "001_Assets/$bin/Assembly-CSharp.dll" \
    --res 001_Assets/ResourceNormal --login-host 127.0.0.1 --login-port "$login_port"

start_stub game-server dotnet "stubs/GameServer/$bin/GameServer.dll" --port "$login_port" --data "$data" \
    --res 001_Assets/ResourceNormal ${server_args[@]+"${server_args[@]}"}

export http_proxy=http://127.0.0.1:$cdn_port
dotnet "stubs/Player/$bin/Player.dll" --data "$data" ${player_args[@]+"${player_args[@]}"}
