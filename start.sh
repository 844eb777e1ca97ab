#!/usr/bin/env bash
# Builds the site and serves it: fastcgi-mono-server4 behind nginx on 127.0.0.1:${PORT:-8080}, web root ${ROOT:-src}.
# Both servers stop when this script ends.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
ROOT=$(cd "${ROOT:-$HERE/src}" && pwd)
RUN=$(mktemp -d)
export MONO_IOMAP=all

dotnet build "$HERE/src/eWebEditorExt.Web.csproj" -nologo -v q
[ "$ROOT" = "$HERE/src" ] || cp -r "$HERE/src/bin" "$ROOT/"

fastcgi-mono-server4 /applications=/:"$ROOT"/ /filename="$RUN/fcgi.sock" /socket=unix &
MONO_PID=$!
cat > "$RUN/nginx.conf" <<CONF
daemon off;
user root;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    access_log off;
    charset utf-8;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$RUN/fcgi.sock;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf" &
NGINX_PID=$!
trap 'kill $NGINX_PID $MONO_PID 2>/dev/null; wait; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
echo "serving $ROOT on http://127.0.0.1:$PORT/eWebEditorExt/syslogin.aspx"
wait
