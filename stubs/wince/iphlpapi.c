/* Plain stand-in for the Windows iphlpapi.dll ICMP calls (PingHelper), built as libiphlpapi.so.
 * It sends nothing: every echo gets no reply (0), as from an unreachable host. */
#include <stddef.h>

void *IcmpCreateFile(void) { return (void *)1; }
int IcmpCloseHandle(void *handle) { return 1; }
int IcmpSendEcho(void *icmpHandle, int dest, const void *requestData, int requestSize,
                 void *options, void *replyBuffer, int replySize, int timeout) { return 0; }
