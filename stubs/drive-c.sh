#!/bin/bash
# Stand-in for drive C: of the Windows machine that JetConsole was written for. Under Mono with
# MONO_IOMAP=all, file I/O opens "C:\A\b" as ./C:/A/b and Process.Start runs /A/b, so a "C:"
# link to / in the working directory (the folder given) makes both reach one tree: /JetBrowser4,
# laid out here with About.txt, the Downloads folder and stubs/program.sh under the names of the
# programs that JetConsole starts. cmd.exe, looked up on PATH, goes into the folder's bin/.
# Usage: bash stubs/drive-c.sh FOLDER
root=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$1/bin" /JetBrowser4/bin/JetConsole /JetBrowser4/Downloads /JetBrowser4/bin/JetSnif/Debug /JetBrowser4/bin/bin/Release
ln -sfn / "$1/C:"
cp "$root/003_JetConsole/About.txt" /JetBrowser4/bin/JetConsole/About.txt
ln -sf "$root/stubs/program.sh" /JetBrowser4/bin/JetSnif/Debug/JetSnif.exe
ln -sf "$root/stubs/program.sh" "/JetBrowser4/bin/bin/Release/CS Tabbed Web Browser.exe"
ln -sf "$root/stubs/program.sh" "$1/bin/cmd.exe"
