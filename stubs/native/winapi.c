/*
 * Stands in for the Windows/vendor native libraries the program P/Invokes, so that the calls
 * answer under Mono on Linux (App.config maps the DLL names below to libwinapi.so):
 *   user32.dll   RegisterHotKey, SetWindowLong, GetWindowLong, CallWindowProc, PostMessage
 *   kernel32.dll SetLocalTime
 *   shell32.dll  ShellExecute
 *   NT77.dll     NT77 USB licence key (NTLogin, NTLogout, NTFindFirst, NTRead, NTWrite, NTGetHardwareID)
 *   JD2000DLL.dll JD2000 caller-ID card
 * Nothing is done: every call answers "failed" / "no device". The licence key is never found.
 */
#include <stdint.h>

/* user32.dll */
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk) { return 0; }
intptr_t SetWindowLong(void *hWnd, int nIndex, intptr_t dwNewLong) { return 0; }
intptr_t GetWindowLong(void *hWnd, int nIndex) { return 0; }
intptr_t CallWindowProc(void *wndProc, void *hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t PostMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }

/* kernel32.dll: the clock is not changed */
int SetLocalTime(const void *systemTime) { return 0; }

/* shell32.dll: nothing is started (0 = error) */
int ShellExecute(void *hwnd, const char *op, const char *file, const char *params, const char *dir, int showCmd) { return 0; }

/* NT77.dll: 0 would be success; no key is present */
#define NT_NO_KEY (-1)
int NTLogin(const char *password) { return NT_NO_KEY; }
int NTLogout(void) { return NT_NO_KEY; }
int NTFindFirst(const char *code) { return NT_NO_KEY; }
int NTRead(int address, int length, char *buffer) { return NT_NO_KEY; }
int NTWrite(int address, int length, const char *buffer) { return NT_NO_KEY; }
int NTGetHardwareID(char *hardwareID) { return NT_NO_KEY; }

/* JD2000DLL.dll: no caller-ID card found */
int SetPort(void) { return 0; }
int FindJDDevs(char **ports) { return 0; }
int OpenDevice(void) { return 0; }
int Closedev(void) { return 0; }
int SetReadNo(void *callback) { return 0; }
void SetKeyPress(void *callback) { }
int LineStatusChanl(int chanl) { return 0xff; }
int SetHandup(int ishandup, int chanl) { return 0; }
int DialupChanl(const char *telNo, int chanl) { return 0; }
