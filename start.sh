#!/bin/bash
# Starts, on 127.0.0.1 only, the web service at http://127.0.0.1:8080/LeadApi.asmx and the
# stand-in for the business system's integration API at
# https://127.0.0.1:8443//v4_6_release/services/system_io/integration_io.asmx: one
# fastcgi-mono-server4 for each, behind one nginx. Builds first if needed and makes the
# self-signed certificate if it is absent. ./stop.sh stops everything it started.
set -euo pipefail
cd "$(dirname "$0")"
root="$PWD"
run="$root/.run"
export MONO_IOMAP=all
mkdir -p "$run"
./stop.sh

if [ ! -f LeadApi.Website/src/bin/LeadApi.Website.dll ] || [ ! -f stubs/IntegrationApi/bin/IntegrationApi.StandIn.dll ]; then
    dotnet build LeadApi.sln -nologo -v q
fi
if [ ! -f "$run/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
        -keyout "$run/key.pem" -out "$run/cert.pem" 2>/dev/null
fi

fastcgi() { # name port virtual-path physical-path
    nohup fastcgi-mono-server4 --applications="$3:$4" --socket="tcp:127.0.0.1:$2" >"$run/$1.log" 2>&1 &
    echo $! >"$run/$1.pid"
}
fastcgi site 9001 / "$root/LeadApi.Website/src"
fastcgi standin 9002 /v4_6_release/services/system_io "$root/stubs/IntegrationApi"

cat >"$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9001;
        }
    }
    server {
        listen 127.0.0.1:8443 ssl;
        ssl_certificate $run/cert.pem;
        ssl_certificate_key $run/key.pem;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9002;
        }
    }
}
CONF
nginx -c "$run/nginx.conf"

# The first request to each application compiles it; wait until both answer.
for url in http://127.0.0.1:8080/LeadApi.asmx "https://127.0.0.1:8443//v4_6_release/services/system_io/integration_io.asmx"; do
    for _ in $(seq 1 60); do
        if curl -skf -o /dev/null "$url"; then continue 2; fi
        sleep 1
    done
    echo "start.sh: $url did not answer; see $run/*.log" >&2
    exit 1
done
echo "Started: http://127.0.0.1:8080/LeadApi.asmx and https://127.0.0.1:8443//v4_6_release/services/system_io/integration_io.asmx"
