#!/usr/bin/env bash
# Starts TDIDemo on the stand-ins of stubs/ (build first: dotnet build).
#   ./start.sh            without the peripheral controller (camera, images, line-rate tools)
#   ./start.sh --peri     with the peripheral controller, the stage, Z focus and shutter stand-ins
# Any further argument (e.g. -debug) is passed to the program.
cd "$(dirname "$0")/bin" || exit 1
export MONO_IOMAP=all
if [ "$1" = "--peri" ]; then
  shift
  cp tdipericon.so TDIPERICON.DLL
  exec mono TDIDemo.exe "$@"
fi
rm -f TDIPERICON.DLL
exec mono TDIDemo.exe "$@"
