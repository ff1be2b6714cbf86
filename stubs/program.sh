#!/bin/sh
# Stand-in for the programs that JetConsole starts: JetSnif.exe (net view), CS Tabbed Web
# Browser.exe (jb) and cmd.exe (cmd). stubs/drive-c.sh links it under their names; it only
# says that it was started, with its arguments.
echo "$(basename "$0") (stand-in) started with arguments: $*"
