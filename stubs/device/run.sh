#!/bin/sh
# Stand-in for a module on a serial port: starts module.py on a pty and the program beside it.
# usage: stubs/device/run.sh [PORT] [module.py options]   PORT defaults to /tmp/ttyMODULE;
# type PORT into the program's port box. Build the program first (dotnet build src).
D=$(cd "$(dirname "$0")" && pwd); R=$(dirname "$(dirname "$D")")
PORT=${1:-/tmp/ttyMODULE}; [ $# -gt 0 ] && shift
[ -f "$D/ptyshim.so" ] || gcc -shared -fPIC -o "$D/ptyshim.so" "$D/ptyshim.c" -ldl || exit 1
python3 "$D/module.py" "$@" "$PORT" & MOD=$!
trap 'kill $MOD 2>/dev/null' EXIT INT TERM
sleep 1; echo "串口请输入: $PORT"
X=; [ -n "$DISPLAY" ] || X="xvfb-run -a"
cd "$R" && $X env LD_PRELOAD="$D/ptyshim.so" MONO_IOMAP=all mono src/bin/Debug/net48/MeterReading.exe
