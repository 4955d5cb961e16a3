#!/bin/sh
# Builds every part and runs the tests under Mono inside Xvfb (needs Debian's mono-devel and xvfb).
set -e
cd "$(dirname "$0")"
dotnet build Utility.sln -nologo -v q
export PATH="$PWD/stubs:$PATH"
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/bin/Debug/net48/Tests.dll -parallel none "$@"
