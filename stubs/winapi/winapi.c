/*
 * Stand-in for the Windows API calls that Mono does not carry (user32.dll, advapi32.dll): built as
 * libuser32.so, libUser32.so and libadvapi32.so, which Mono finds for those DLL names on
 * LD_LIBRARY_PATH. Window-menu and window-focus calls do nothing and return neutral results; the
 * privilege calls succeed; a restart request is reported, and nothing is restarted.
 */
#include <stdio.h>
#include <stdint.h>

typedef int32_t BOOL;
typedef void *HANDLE;

/* PROSetCloseButton: the system menu and its Close item */
HANDLE GetSystemMenu(HANDLE window, BOOL revert) { return 0; }
int32_t EnableMenuItem(HANDLE menu, int32_t item, int32_t enable) { return -1; }

/* Program: bringing a running copy forward */
BOOL SetForegroundWindow(HANDLE window) { return 1; }
BOOL IsIconic(HANDLE window) { return 0; }
BOOL ShowWindow(HANDLE window, int32_t command) { return 0; }

/* WatermarkTextBox: the cue banner message has no edit control to go to */
intptr_t SendMessage(HANDLE window, uint32_t message, uint32_t wparam, void *lparam) { return 0; }
intptr_t SendMessageW(HANDLE window, uint32_t message, uint32_t wparam, void *lparam) { return 0; }
intptr_t SendMessageA(HANDLE window, uint32_t message, uint32_t wparam, void *lparam) { return 0; }

/* NativeAPIs.RebootComputer: the shutdown privilege, then the restart itself */
BOOL OpenProcessToken(HANDLE process, uint32_t access, HANDLE *token) { *token = (HANDLE)1; return 1; }
BOOL LookupPrivilegeValue(void *system, void *name, int64_t *luid) { *luid = 19; return 1; }
BOOL LookupPrivilegeValueW(void *system, void *name, int64_t *luid) { *luid = 19; return 1; }
BOOL AdjustTokenPrivileges(HANDLE token, BOOL disableAll, void *state, uint32_t length, void *previous, void *returned) { return 1; }

BOOL ExitWindowsEx(uint32_t flags, uint32_t reason)
{
    printf("winapi stand-in: ExitWindowsEx(flags 0x%x, reason 0x%x): a restart of the computer was requested\n", flags, reason);
    fflush(stdout);
    return 1;
}
