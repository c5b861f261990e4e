/* Stand-in for the Windows calls that frm_main makes (kernel32, advapi32, user32), which Mono
 * can't find on Linux. Each answers success; SendMessage can't move an X11 window from here and
 * answers 0. Built as libwin32.so, loaded with LD_PRELOAD (kernel32) and found as
 * libadvapi32.so and libuser32.so on LD_LIBRARY_PATH. */
#include <stdint.h>

void *GetCurrentProcess(void) { return (void *)(intptr_t)-1; }

int OpenProcessToken(void *process, int access, void **token)
{
    *token = (void *)(intptr_t)1;
    return 1;
}

int CloseHandle(void *handle) { return 1; }

int LookupPrivilegeValue(const char *host, const char *name, int64_t *luid)
{
    *luid = 0;
    return 1;
}

int AdjustTokenPrivileges(void *token, int disableAll, void *newState, int length, void *previous, void *returnLength)
{
    return 1;
}

int ReleaseCapture(void) { return 1; }

int SendMessage(void *hwnd, int msg, int wParam, int lParam) { return 0; }
