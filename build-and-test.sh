#!/usr/bin/env bash
# Builds StartComp with its stand-ins and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/StartComp.Tests/StartComp.Tests.csproj -c Release
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# A fresh HOME gives the tests their own Mono registry (~/.mono/registry).
export HOME="$(mktemp -d)" MONO_IOMAP=all
timeout 900 xvfb-run -a mono "$runner" tests/StartComp.Tests/bin/Release/net48/StartComp.Tests.dll -noshadow -parallel none
