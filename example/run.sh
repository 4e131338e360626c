#!/bin/bash
# Starts the example page: builds the grid if needed, copies it with the stand-in assembly into example/bin, and runs
# fastcgi-mono-server4 (ASP.NET on Mono) behind nginx on 127.0.0.1:${PORT:-8080}. Ctrl-C stops both.
set -e
EX=$(cd "$(dirname "$0")" && pwd)
ROOT=$(dirname "$EX")
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
OUT=$ROOT/src/bin/Debug/net48
DLLS="Infragistics.WebUI.UltraWebGrid.v4.3.dll Infragistics.WebUI.Stubs.dll"

# Mono's ASP.NET host, its compiler and libraries, and nginx
missing=""
for p in mono-devel mono-fastcgi-server4 nginx-light; do
	dpkg-query -W -f='${Status}' $p 2>/dev/null | grep -q "ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
	echo "installing$missing"
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

# build when an assembly is missing or older than a source file
unset IGOBJROOT
if [ ! -f "$OUT/Infragistics.WebUI.UltraWebGrid.v4.3.dll" ] || [ -n "$(find "$ROOT/src" "$ROOT/stubs" -newer "$OUT/Infragistics.WebUI.UltraWebGrid.v4.3.dll" -type f \( -name '*.cs' -o -name '*.resx' -o -name '*.xml' -o -name '*.csproj' \) -not -path '*/obj/*' -not -path '*/bin/*' | head -1)" ]; then
	(cd "$ROOT" && dotnet build src/Infragistics.WebUI.UltraWebGrid.csproj -nologo -v q)
fi
mkdir -p "$EX/bin"
for d in $DLLS; do cp "$OUT/$d" "$EX/bin/"; cp "$OUT/${d%.dll}.pdb" "$EX/bin/" 2>/dev/null || true; done

TMP=$(mktemp -d /tmp/ultrawebgrid-example.XXXXXX)
chmod 755 "$TMP"
USERLINE=""
[ "$(id -u)" = 0 ] && USERLINE="user root;"
sed -e "s#@USER@#$USERLINE#" -e "s#@TMP@#$TMP#g" -e "s#@PORT@#$PORT#g" -e "s#@FCGI_PORT@#$FCGI_PORT#g" \
	-e "s#@EXAMPLE@#$EX#g" -e "s#@CLIENT@#$ROOT/stubs/client#g" "$EX/nginx.conf" > "$TMP/nginx.conf"

pids=""
stop()
{
	trap - EXIT INT TERM
	[ -n "$pids" ] && kill $pids 2>/dev/null
	wait 2>/dev/null
	rm -rf "$TMP"
	echo "stopped"
}
trap stop EXIT INT TERM

# --debug: file and line numbers in the stack traces of the error pages
MONO_OPTIONS=--debug fastcgi-mono-server4 /applications=/:"$EX" /socket=tcp:127.0.0.1:$FCGI_PORT > "$TMP/fastcgi.log" 2>&1 &
pids="$!"
nginx -p "$TMP" -c "$TMP/nginx.conf" -e "$TMP/error.log" &
pids="$pids $!"
# Mono takes a few seconds to listen
for i in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/$FCGI_PORT) 2>/dev/null && break; sleep 1; done
echo "UltraWebGrid example: http://127.0.0.1:$PORT/Default.aspx  (logs in $TMP; Ctrl-C stops)"
set +e
wait -n
