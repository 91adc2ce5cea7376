#!/usr/bin/env bash
# Starts the web site: Mono's ASP.NET (fastcgi-mono-server4) behind nginx on 127.0.0.1.
# Builds nothing (run `dotnet build Gizmox.sln` first). Runtime files (nginx conf, pid files,
# fastcgi socket, logs) go to .run/ in this checkout.
#   ./start-site.sh        start (port: env SITE_PORT, default 8080) and print the URLs
#   ./start-site.sh stop   stop both servers by their pids
set -u
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PORT=${SITE_PORT:-8080}
export MONO_IOMAP=all

# The applications served: "virtual path:folder" (folder relative to this checkout).
# Their App_Data/ and bin/ folders answer 404, as under ASP.NET's own host.
APPS="/:024_PRIRONORMailWebClient /kb:011_GizmoxWebGUIFormsKBEngine/site"
# Pages printed after the start.
PAGES="MainForm.wgx kb/KB.aspx"

stop() {
  for p in nginx fastcgi; do
    if [ -f "$RUN/$p.pid" ]; then
      kill "$(cat "$RUN/$p.pid")" 2>/dev/null
      rm -f "$RUN/$p.pid"
    fi
  done
  rm -f "$RUN/fastcgi.sock"
}

if [ "${1:-}" = "stop" ]; then
  stop
  exit 0
fi

stop
mkdir -p "$RUN/tmp"
apps="" locations=""
for a in $APPS; do
  vpath=${a%%:*} dir=$ROOT/${a#*:}
  apps="$apps${apps:+,}$vpath:$dir"
  if [ "$vpath" = "/" ]; then
    map="root $dir;"
  else
    map="alias $dir/;"
  fi
  locations="$locations
    location ~* ^${vpath%/}/(app_data|bin)/ { return 404; }
    location ${vpath%/}/ {
      $map
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$request_filename;
      fastcgi_param PATH_INFO \"\";
      fastcgi_pass unix:$RUN/fastcgi.sock;
    }"
done

cat > "$RUN/nginx.conf" <<CONF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/tmp/body;
  fastcgi_temp_path $RUN/tmp/fastcgi;
  proxy_temp_path $RUN/tmp/proxy;
  uwsgi_temp_path $RUN/tmp/uwsgi;
  scgi_temp_path $RUN/tmp/scgi;
  server {
    listen 127.0.0.1:$PORT;
    server_name 127.0.0.1;$locations
  }
}
CONF

nohup fastcgi-mono-server4 /applications="$apps" /socket="unix:$RUN/fastcgi.sock" \
  /logfile="$RUN/fastcgi.log" /loglevels=Standard >"$RUN/fastcgi.out" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nginx -e "$RUN/nginx-error.log" -c "$RUN/nginx.conf" || { stop; exit 1; }

# Wait until the first page answers (the first request starts the ASP.NET application).
url=http://127.0.0.1:$PORT/
for i in $(seq 1 60); do
  code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 30 "$url${PAGES%% *}")
  [ "$code" = 200 ] && break
  sleep 1
done
[ "$code" = 200 ] || { echo "the site did not answer (see $RUN/)"; stop; exit 1; }
for p in $PAGES; do echo "$url$p"; done
