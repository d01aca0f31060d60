/* Stand-in for the four kernel32.dll memory calls FaceHanvonProtocol makes (GlobalAlloc,
 * GlobalLock, GlobalUnlock, GlobalFree), which Mono lacks off Windows: fixed memory from malloc.
 * Mapped from kernel32.dll by org.pelravio.brividex.watchComm.dll.config. */
#include <stdlib.h>

void *GlobalAlloc(int flags, int bytes) { (void)flags; return malloc(bytes > 0 ? bytes : 1); }
void *GlobalLock(void *memory) { return memory; }
int GlobalUnlock(void *memory) { (void)memory; return 0; }
void *GlobalFree(void *memory) { free(memory); return NULL; }
