#!/usr/bin/env bash
# Builds the Windows API stand-in (winapi.c) into stubs/winapi/lib under the DLL names the program
# imports; LD_LIBRARY_PATH must name that folder when the program or its tests run.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$here/lib"
cc -shared -fPIC -O2 -o "$here/lib/libuser32.so" "$here/winapi.c"
ln -sf libuser32.so "$here/lib/libUser32.so"
ln -sf libuser32.so "$here/lib/libadvapi32.so"
