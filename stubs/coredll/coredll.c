/* Stand-in for the Windows Mobile device's native coredll.dll and shphonelib.dll, which no
 * registry serves and this machine lacks: the entry points that nya's [DllImport]s name, with
 * the C# declarations' signatures (C# bool = 4-byte BOOL, IntPtr = pointer). A plain device:
 * no LED, vibration, sound card, IME, input panel, phone radio or other instance here; each
 * call returns what lets the program go on. Loaded by Mono through the <dllmap>s of
 * nya.exe.config. */
#include <stdint.h>
#include <string.h>

typedef int BOOL;
typedef void *HANDLE;

/* Single instance: a handle that is never NULL, and no "already exists" error. */
static int mutex_count;
HANDLE CreateMutex(void *lpsa, BOOL fInitialOwner, const void *name) { return (HANDLE)(intptr_t)(0x1000 + ++mutex_count); }
int ReleaseMutex(HANDLE h) { return h != 0; }
int CloseHandle(HANDLE h) { return h != 0; }
int GetLastError(void) { return 0; }

/* No other program's windows. */
HANDLE FindWindow(const void *cls, const void *name) { return 0; }
HANDLE GetWindow(HANDLE h, unsigned int cmd) { return 0; }

/* The program's own windows get their messages through Windows Forms: this queue is empty. */
struct MSG { int32_t hwnd, msg, wparam, lparam, time, x, y; };
BOOL PeekMessage(struct MSG *m, HANDLE hwnd, int min, int max, int remove) { return 0; }
BOOL GetMessage(struct MSG *m, HANDLE hwnd, int min, int max) { if (m) memset(m, 0, sizeof *m); return 0; }
BOOL TranslateMessage(struct MSG *m) { return 0; }
int DispatchMessage(struct MSG *m) { return 0; }
intptr_t SendMessage(HANDLE h, unsigned int msg, intptr_t wp, intptr_t lp) { return 0; }
BOOL PostMessage(HANDLE h, int msg, int wp, int lp) { return 1; }

/* Keys: none is held down; synthesized key strokes have no device to go to. */
short GetAsyncKeyState(int vk) { return 0; }
unsigned int keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, uintptr_t extra) { return 0; }

/* No sound card: PlaySound reports success so that nothing waits for it. */
BOOL PlaySound(const void *sound, HANDLE hmod, int flags) { return 1; }

/* No input panel or IME. */
struct GUID { uint32_t a; uint16_t b, c; uint8_t d[8]; };
BOOL SipShowIM(int flags) { return 1; }
BOOL SipSetCurrentIM(struct GUID clsid) { return 1; }
HANDLE ImmGetContext(HANDLE hwnd) { return 0; }
BOOL ImmReleaseContext(HANDLE hwnd, HANDLE himc) { return 1; }
BOOL ImmSetConversionStatus(HANDLE himc, int conv, int sentence) { return 1; }

/* Scroll information is left as the caller filled it in (no native scroll bar here). */
struct SCROLLINFO { uint32_t cbSize, fMask; int nMin, nMax, nPage, nPos, nTrackPos; };
BOOL GetScrollInfo(HANDLE h, int bar, struct SCROLLINFO *si) { return 0; }
int SetScrollInfo(HANDLE h, int bar, struct SCROLLINFO *si, BOOL redraw) { return si ? si->nPos : 0; }

/* Notification LEDs and vibrator: none. */
BOOL NLedGetDeviceInfo(unsigned int id, uint32_t *out) { if (id == 0 && out) { *out = 0; return 1; } return 0; }
BOOL NLedSetDevice(unsigned int id, void *settings) { return 0; }

/* shphonelib.dll: the phone's wireless state; 0 = no dial-up connection open (-3 would be
 * "connected", which makes the program hang one up). The code names the decorated C++ export
 * "?GetWsimStateInfo@CshphoneClientlib@@SAHXZ"; GNU ld reads the '@'s of such a name as symbol
 * versions and cannot export it, so nya.exe.config maps that name to this one (<dllentry>). */
int GetWsimStateInfo(void) { return 0; }
