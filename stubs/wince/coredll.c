/* Plain stand-in for the Windows CE coredll.dll (Program, BASE, MAIN), built as libcoredll.so.
 * No window manager, speaker or settable clock here: the calls succeed and change nothing. */
#include <stddef.h>

void *FindWindow(const void *lpClassName, const void *lpWindowName) { return NULL; }
int PlaySound(const void *pszSound, int hmod, int flags) { return 1; }
unsigned int SetTimeZoneInformation(void *lpTimeZoneInformation) { return 1; }
unsigned int SetSystemTime(void *lpSystemTime) { return 1; }
