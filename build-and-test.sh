#!/usr/bin/env bash
# Builds StartComp with its stand-ins and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/StartComp.Tests/StartComp.Tests.csproj -c Release
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
# Mono's libgdiplus and pango now and then crash or hang the test process itself (seen here in
# about one run of ten, in GdipDeleteFont or pango_shape). Only such a run, ended by a signal or
# by the timeout, is started again, up to three times; a failing test ends the script at once.
for attempt in 1 2 3; do
	# A fresh HOME gives the tests their own Mono registry (~/.mono/registry).
	status=0
	HOME="$(mktemp -d)" xvfb-run -a timeout -k 10 300 mono "$runner" tests/StartComp.Tests/bin/Release/net48/StartComp.Tests.dll -noshadow -parallel none || status=$?
	if [ "$status" -ne 124 ] && [ "$status" -lt 128 ]; then exit "$status"; fi
	echo "test process ended by a crash or hang (exit $status), attempt $attempt of 3" >&2
done
exit "$status"
