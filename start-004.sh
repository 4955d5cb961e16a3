#!/bin/sh
# Starts the USB download switch (004) under Mono, in the working folder run/ that holds the
# panel's folders (C:/Utility/... are relative paths on Linux), with stubs/ first on PATH.
set -e
cd "$(dirname "$0")"
dotnet build 004_MiniUsbDownloadManagerZallanex/src/MiniUsbDownloadManager_Zallanex -nologo -v q
mkdir -p run/C:/Utility/ini run/C:/Utility/exe/Startup/ini run/C:/Utility/exe/ResumeStartup/ini
export PATH="$PWD/stubs:$PATH"
cd run
EXE=../004_MiniUsbDownloadManagerZallanex/src/MiniUsbDownloadManager_Zallanex/bin/Debug/net48/MiniUsbDownloadManager_Zallanex.exe
if [ -n "$DISPLAY" ]; then exec mono "$EXE"; else exec xvfb-run -a mono "$EXE"; fi
