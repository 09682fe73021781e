#!/usr/bin/env bash
# Serves the ModulesAndHandlers site on http://127.0.0.1:8080/ (and the stub servers of stubs/UploadServer
# on http://127.0.0.1:8081/) with fastcgi-mono-server4 behind nginx. "serve.sh stop" stops them.
# Needs Debian's mono-complete, mono-fastcgi-server4 and nginx-light.
set -euo pipefail
cd "$(dirname "$0")"
run=/tmp/jalvevo-serve
stop() {
    for pidfile in "$run"/*.pid; do
        [ -e "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
        rm -f "$pidfile"
    done
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop
mkdir -p "$run"
dotnet build ModulesAndHandlers/ModulesAndHandlers.csproj -v q -nologo
dotnet build stubs/UploadServer/UploadServer.csproj -v q -nologo
sites=("8080 9080 $PWD/ModulesAndHandlers" "8081 9081 $PWD/stubs/UploadServer")
conf="pid $run/nginx.pid; error_log $run/nginx-error.log; events {} http { access_log off; client_max_body_size 20m;"
for site in "${sites[@]}"; do
    read -r port fcgi root <<< "$site"
    conf+=" server { listen 127.0.0.1:$port; root $root; index Default.aspx;"
    conf+=" location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO \"\"; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$fcgi; } }"
    fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:"$fcgi" > "$run/fastcgi-$port.log" 2>&1 &
    echo $! > "$run/fastcgi-$port.pid"
done
echo "$conf }" > "$run/nginx.conf"
nginx -c "$run/nginx.conf"
for site in "${sites[@]}"; do
    read -r port fcgi root <<< "$site"
    for _ in $(seq 90); do
        case $(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/") in 000|502) sleep 1 ;; *) break ;; esac
    done
done
echo "Serving http://127.0.0.1:8080/Authentication/OpenIdLogon.aspx and the stub servers on http://127.0.0.1:8081/"
