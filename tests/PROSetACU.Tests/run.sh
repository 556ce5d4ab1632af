#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono and Xvfb with the stand-ins in
# stubs/ (see README.md).
set -e
top=$(cd "$(dirname "$0")/../.." && pwd)
bash "$top/stubs/winapi/build.sh"
dotnet build "$top/tests/PROSetACU.Tests/PROSetACU.Tests.csproj" -c Release
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export LD_LIBRARY_PATH="$top/stubs/winapi/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_REGISTRY_PATH="$top/stubs/registry"
cd "$top/tests/PROSetACU.Tests/bin/Release/net48"
xvfb-run -a -s "-screen 0 1920x1200x24" mono "$runner" PROSetACU.Tests.dll -noshadow -parallel none "$@"
