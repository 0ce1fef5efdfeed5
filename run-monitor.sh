#!/bin/bash
# Starts the PCHK stand-in and the monitor in a private network namespace, so that the PCHK
# search (multicast) never leaves this machine. Extra arguments go to the stand-in.
set -e
cd "$(dirname "$0")"
if [ "$1" != --inside ]; then exec unshare -n "$0" --inside "$@"; fi
shift
ip link set lo up; ip link set lo multicast on; ip route add 224.0.0.0/4 dev lo
mono stubs/pchk/bin/Debug/net48/pchk.exe "$@" & pchk=$!
trap 'kill $pchk' EXIT
cd monitor/bin/Debug/net48
export MONO_HELP_VIEWER=xchm MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then mono monitor.exe; else xvfb-run -a mono monitor.exe; fi
