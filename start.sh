#!/bin/bash
# Starts a program of the toolset under Mono, with the stand-ins of stubs/:
#   ./start.sh SelmeTia
#   ./start.sh JetConsole [script.jsp]
root=$(cd "$(dirname "$0")" && pwd)
program=$1
shift
[ -n "$1" ] && set -- "$(realpath "$1")" "${@:2}"
run=$root/run
mkdir -p "$run"
if ! (exec 3<>/dev/tcp/127.0.0.1/80) 2>/dev/null; then
    python3 "$root/stubs/web.py" 80 >"$run/web.log" 2>&1 &
    trap "kill $!" EXIT
    sleep 1
fi
export http_proxy=http://127.0.0.1:80 MONO_REGISTRY_PATH=$run/registry MONO_IOMAP=all
rm -rf "$MONO_REGISTRY_PATH"
python3 "$root/stubs/netreg.py" "$MONO_REGISTRY_PATH"
case $program in
    SelmeTia)
        mono "$root/002_SelmeTia/bin/Debug/net48/SelmeTia.exe" ;;
    JetConsole)
        bash "$root/stubs/drive-c.sh" "$run"
        cd "$run"
        export PATH=$run/bin:$PATH
        [ -n "$DISPLAY" ] || xvfb="xvfb-run -a"
        $xvfb mono "$root/003_JetConsole/bin/Debug/net48/JetConsole.exe" "$@" ;;
    *)
        echo "usage: ./start.sh SelmeTia | ./start.sh JetConsole [script.jsp]"; exit 2 ;;
esac
