#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono.
# Run it under an X server (xvfb-run -a ./test.sh on a machine without a display).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/TDIDemo.Tests.csproj -nologo -v q
cd tests/bin
export MONO_IOMAP=all
# the serial cable's modem lines for the device stand-in's pseudo-terminals (stubs/ptyserial.c)
export LD_PRELOAD="$PWD/libptyserial.so${LD_PRELOAD:+:$LD_PRELOAD}"
set +e
mono xunit.console.exe TDIDemo.Tests.dll -noappdomain -parallel none "$@" | tee /tmp/tdidemo-tests.log
rc=${PIPESTATUS[0]}
set -e
awk '/Total:/ { for (i = 1; i <= NF; i++) { v = $(i + 1); sub(",", "", v); if ($i == "Total:") t = v; if ($i == "Failed:") f = v; if ($i == "Errors:") e = v } }
     END { printf "%d passed, %d failed\n", t - f - e, f + e }' /tmp/tdidemo-tests.log
exit $rc
