#!/bin/bash
# Builds the three parts and the Desktop Window Manager stand-in, then runs all tests:
# HWND.Native's on .NET, the programs' under Mono in xvfb-run.
set -e
cd "$(dirname "$0")"
root=$PWD
dotnet build Toolset.sln
cc -shared -fPIC -o stubs/libDwmApi.dll.so stubs/dwmapi.c
LD_LIBRARY_PATH=$root/stubs dotnet test 001_HWNDNative/tests/HWND.Native.Tests.csproj --no-build
out=$root/tests/bin/Debug/net48
bash stubs/drive-c.sh "$out"
cd "$out"
MONO_IOMAP=all PATH=$out/bin:$PATH xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll
