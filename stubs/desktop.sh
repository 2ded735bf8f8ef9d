#!/bin/sh
# Stand-in for a Windows desktop with two physical monitors side by side:
# - the two monitors: Xvfb, and inside it Xephyr with two heads side by side (+xinerama),
#   left 1280x800 and right 1024x768;
# - user32.dll: stubs/user32.c built into libuser32.so and put on LD_LIBRARY_PATH;
# - the HKEY_CURRENT_USER\Control Panel\Desktop key, which Windows always has, in Mono's registry.
# Usage: stubs/desktop.sh COMMAND [ARGS...]. Runs the command with DISPLAY on the two-head
# display, then stops the servers it started and exits with the command's status.
set -u
stubs=$(cd "$(dirname "$0")" && pwd)
lib=$(mktemp -d)
gcc -shared -fPIC -o "$lib/libuser32.so" "$stubs/user32.c" || exit 1
export LD_LIBRARY_PATH="$lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
mkdir -p "$HOME/.mono/registry/CurrentUser/control panel/desktop"

Xvfb :90 -screen 0 2400x900x24 -nolisten tcp >/dev/null 2>&1 &
xvfb=$!
sleep 1
DISPLAY=:90 Xephyr :91 -screen 1280x800+0+0 -screen 1024x768+1280+0 +xinerama -nolisten tcp >/dev/null 2>&1 &
xephyr=$!
tries=0
until xdpyinfo -display :91 >/dev/null 2>&1; do
	tries=$((tries + 1))
	if [ $tries -gt 50 ]; then
		echo "desktop.sh: the two-head display did not start" >&2
		kill $xephyr $xvfb 2>/dev/null
		exit 1
	fi
	sleep 0.2
done

DISPLAY=:91 "$@"
status=$?
kill $xephyr $xvfb 2>/dev/null
wait $xephyr $xvfb 2>/dev/null
rm -rf "$lib"
exit $status
