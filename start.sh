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
  # Devices on pseudo-terminals linked as COM1..COM5 here (stubs/devices.py); their log:
  # bin/devices.log. The preload lets Mono set the modem lines of those ports.
  rm -f COM[1-5]
  python3 ../stubs/devices.py . 2>devices.log &
  devices=$!
  trap 'kill $devices 2>/dev/null; rm -f TDIPERICON.DLL' EXIT
  for i in $(seq 50); do [ -L COM5 ] && break; sleep 0.1; done
  LD_PRELOAD="$PWD/libptyserial.so${LD_PRELOAD:+:$LD_PRELOAD}" mono TDIDemo.exe "$@"
  exit
fi
rm -f TDIPERICON.DLL
exec mono TDIDemo.exe "$@"
