#!/bin/bash
# Stops what ./start.sh started.
cd "$(dirname "$0")"
run="$PWD/.run"
if [ -f "$run/nginx.pid" ]; then nginx -c "$run/nginx.conf" -s stop 2>/dev/null || kill "$(cat "$run/nginx.pid")" 2>/dev/null; fi
for name in site standin; do
    if [ -f "$run/$name.pid" ]; then
        kill "$(cat "$run/$name.pid")" 2>/dev/null
        rm -f "$run/$name.pid"
    fi
done
rm -f "$run/nginx.pid"
exit 0
