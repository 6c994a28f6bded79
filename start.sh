#!/usr/bin/env bash
# Starts StartComp under Mono, in Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
exe=src/StartComp/bin/Release/net48/StartComp.exe
[ -f "$exe" ] || dotnet build src/StartComp -c Release
# Windows always has the Run key that the autostart setting opens and the Pictures folder that
# screenshots go to; a new Mono home lacks both.
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run ~/Pictures
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then exec mono "$exe"; else exec xvfb-run -a mono "$exe"; fi
