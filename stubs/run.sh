#!/usr/bin/env bash
# Starts the program under Mono with the stand-ins in stubs/: the Windows API stand-in on
# LD_LIBRARY_PATH, the registry values of the installed host software (stubs/registry) and the
# fonts that stand in for Windows' default one and the designers' one (stubs/fonts).
# The CIM stand-in and its data (host.mof) sit beside the program's executable. Without a
# display it runs under Xvfb.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
[ -e "$top/stubs/winapi/lib/libuser32.so" ] || bash "$top/stubs/winapi/build.sh"
exe="$top/src/bin/Release/net48/PROSetACU.exe"
[ -e "$exe" ] || dotnet build "$top/src/PROSetACU.csproj" -c Release
export LD_LIBRARY_PATH="$top/stubs/winapi/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_REGISTRY_PATH="$top/stubs/registry"
export FONTCONFIG_FILE="$top/stubs/fonts/fonts.conf"
if [ -n "${DISPLAY:-}" ]; then exec mono "$exe" "$@"; else exec xvfb-run -a -s "-screen 0 1920x1200x24" mono "$exe" "$@"; fi
