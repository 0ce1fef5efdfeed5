#!/bin/bash
# Builds everything, then runs all tests in a private network namespace under Xvfb, so that no
# test sends a packet off this machine.
set -e
cd "$(dirname "$0")"
dotnet build tests/tests.csproj
exec unshare -n sh -c 'ip link set lo up; ip link set lo multicast on; ip route add 224.0.0.0/4 dev lo; MONO_IOMAP=all timeout 1200 xvfb-run -a dotnet test tests/tests.csproj --no-build --logger "console;verbosity=normal" "$@"' sh "$@"
