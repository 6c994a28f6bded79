/*
 * Stand-in for the Windows system libraries user32.dll, shell32.dll, dwmapi.dll and uxtheme.dll,
 * so that the program's NativeMethods calls resolve when it runs under Mono on Linux. Built by
 * StartComp.csproj into libuser32.so, libshell32.so, libdwmapi.so and libuxtheme.so (all from
 * this one file) beside the exe. It does nothing real: every function has the Windows signature
 * and answers as Windows does when there is nothing to do. It draws nothing and keeps no state.
 * Names carry the W suffix where the C# declaration is CharSet.Unicode (Mono looks for nameW first).
 */
#include <stdint.h>
#include <string.h>

#define TRUE 1
#define FALSE 0
#define S_OK 0
#define DWM_E_COMPOSITIONDISABLED ((int)0x80263001)
#define STATE_SYSTEM_INVISIBLE 0x00008000

typedef struct { int x, y; } POINT;

typedef struct {
	unsigned int cbSize;
	int rcScrollBar[4];
	int dxyLineButton, xyThumbTop, xyThumbBottom, reserved;
	unsigned int rgstate[6];
} SCROLLBARINFO;

/* user32: no window is known here, so messages get the answer for an unknown window. */
intptr_t SendMessageW(void *hWnd, unsigned int msg, uintptr_t wParam, intptr_t lParam) { return 0; }
void *WindowFromPoint(POINT point) { return 0; }
void *SetCapture(void *hWnd) { return 0; }
int ReleaseCapture(void) { return TRUE; }
int HideCaret(void *hWnd) { return FALSE; }	/* no caret to hide */
int SetForegroundWindow(void *hWnd) { return TRUE; }
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk) { return TRUE; }
int UnregisterHotKey(void *hWnd, int id) { return TRUE; }
int LockWorkStation(void) { return TRUE; }
int DestroyIcon(void *hIcon) { return TRUE; }
int SetCursorPos(int x, int y) { return TRUE; }
void mouse_event(unsigned int dwFlags, unsigned int dx, unsigned int dy, unsigned int dwData, uintptr_t dwExtraInfo) { }

/* A scroll bar that exists but is not shown; a wrong cbSize fails as on Windows. */
int GetScrollBarInfo(void *hWnd, int idObject, SCROLLBARINFO *psbi)
{
	if (psbi == 0 || psbi->cbSize != sizeof(SCROLLBARINFO))
		return FALSE;
	memset((char *)psbi + sizeof(psbi->cbSize), 0, sizeof(SCROLLBARINFO) - sizeof(psbi->cbSize));
	psbi->rgstate[0] = STATE_SYSTEM_INVISIBLE;
	return TRUE;
}

/* A window menu handle that is never dereferenced; reverting returns NULL as on Windows. */
void *GetSystemMenu(void *hWnd, int bRevert) { return bRevert ? 0 : (void *)(intptr_t)1; }
int AppendMenuW(void *hMenu, unsigned int uFlags, uintptr_t uIDNewItem, const uint16_t *lpNewItem) { return TRUE; }
int InsertMenuW(void *hMenu, unsigned int uPosition, unsigned int uFlags, uintptr_t uIDNewItem, const uint16_t *lpNewItem) { return TRUE; }
int RemoveMenu(void *hMenu, unsigned int uPosition, unsigned int uFlags) { return TRUE; }
int SetMenuItemBitmaps(void *hMenu, unsigned int uPosition, unsigned int uFlags, void *hBitmapUnchecked, void *hBitmapChecked) { return TRUE; }

/* shell32: no icons and no property sheets. */
uintptr_t SHGetFileInfoW(const uint16_t *pszPath, unsigned int dwFileAttributes, void *psfi, unsigned int cbFileInfo, unsigned int uFlags) { return 0; }
unsigned int ExtractIconExW(const uint16_t *lpszFile, int nIconIndex, void **phiconLarge, void **phiconSmall, unsigned int nIcons) { return 0; }
int ShellExecuteExW(void *pExecInfo) { return FALSE; }

/* dwmapi: desktop composition is off. */
int DwmIsCompositionEnabled(int *pfEnabled)
{
	*pfEnabled = FALSE;
	return S_OK;
}
int DwmExtendFrameIntoClientArea(void *hWnd, const void *pMarInset) { return DWM_E_COMPOSITIONDISABLED; }

/* uxtheme */
int SetWindowTheme(void *hWnd, const uint16_t *pszSubAppName, const uint16_t *pszSubIdList) { return S_OK; }
