/*
 * Stand-in for the Windows desktop's user32.dll: only SystemParametersInfo, the one function
 * Settings > Set wallpaper calls. It reports each call on one line to standard error and returns
 * nonzero, as Windows does on success. Built into libuser32.so by stubs/desktop.sh.
 */
#include <stdio.h>

int SystemParametersInfo(int uAction, int uParam, const char *lpvParam, int fuWinIni)
{
	fprintf(stderr, "user32 stand-in: SystemParametersInfo action=%d param=%d file=%s flags=%d\n",
		uAction, uParam, lpvParam ? lpvParam : "(null)", fuWinIni);
	return 1;
}
