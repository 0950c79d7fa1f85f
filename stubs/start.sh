#!/usr/bin/env bash
# Starts the program with what it needs from stubs/: builds everything, makes the serial line (a
# socat pty pair whose program end is the link COM1 in the program's folder), starts the
# instrument stand-in on the other end with a values file (the first argument, else
# stubs/instrument.txt), then runs the program under Mono from that folder. What it started is
# stopped when the program exits.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
values=$(realpath "${1:-$here/instrument.txt}")
dotnet build "$here/../ProfilerUtility.slnx" -nologo -v q
shim="$here/bin/libptyshim.so"
cd "$here/../DORTEVIK.Engr.Profiler/bin/Debug/net48"
socat pty,raw,echo=0,link=COM1 pty,raw,echo=0,link=INSTRUMENT &
socat_pid=$!
instrument_pid=
trap 'kill $instrument_pid $socat_pid 2>/dev/null || true' EXIT
while [ ! -e INSTRUMENT ]; do sleep 0.1; done
LD_PRELOAD="$shim" mono "$here/Instrument/bin/Debug/net48/Instrument.exe" INSTRUMENT "$values" &
instrument_pid=$!
MONO_IOMAP=all MONO_HELP_VIEWER="$here/helpviewer.sh" LD_PRELOAD="$shim" mono "Profiler Utility.exe"
