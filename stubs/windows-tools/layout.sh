#!/bin/sh
# Lays out the Windows tool stand-ins in folder $1 under the names that Mono looks up on PATH:
# $1/C:/Windows/System32/{PnPutil.exe,cmd.exe} and the literal names C:\Windows\System32\*.exe
# as symlinks to them, plus cmd.exe and pnputil.exe for callers that give no folder.
# Use: sh stubs/windows-tools/layout.sh DIR && PATH=DIR:$PATH
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1/C:/Windows/System32"
cd "$1"
for tool in PnPutil cmd; do
  cp "$here/$tool.sh" "C:/Windows/System32/$tool.exe"
  chmod +x "C:/Windows/System32/$tool.exe"
  ln -sf "C:/Windows/System32/$tool.exe" "C:\\Windows\\System32\\$tool.exe"
done
ln -sf "C:/Windows/System32/cmd.exe" cmd.exe
ln -sf "C:/Windows/System32/PnPutil.exe" pnputil.exe
