#!/usr/bin/env bash
# Builds if needed and starts Departure under Mono (DISPLAY must point at an X server, e.g. Xvfb).
# The stand-in server answers the board page and the web service on 127.0.0.1:$PORT (7000), and
# http_proxy points the program at it; the server stops when the program ends.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-7000}
dotnet build -v q -nologo Departure.sln
mono stubs/Server/bin/Debug/net48/DepartureServer.exe "$PORT" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
http_proxy=http://127.0.0.1:$PORT MONO_IOMAP=all mono Departure/bin/Debug/net48/Departure.exe
