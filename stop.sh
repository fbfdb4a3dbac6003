#!/bin/bash
# Stops what ./start.sh started, and waits until each process has gone, so its port is free.
cd "$(dirname "$0")"
run="$PWD/.run"
for name in nginx site standin; do
    if [ -f "$run/$name.pid" ]; then
        pid="$(cat "$run/$name.pid")"
        kill "$pid" 2>/dev/null
        for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        kill -9 "$pid" 2>/dev/null
        rm -f "$run/$name.pid"
    fi
done
exit 0
