/* Stand-in for Windows' user32.dll hotkey and window API, which Mono doesn't have: built into
   libuser32.so beside the exe, each function answers success. */
typedef struct { int left, top, right, bottom; } RECT;

int RegisterHotKey(void *hwnd, int id, int mod, int key) { return 1; }

int UnregisterHotKey(void *hwnd, int id) { return 1; }

int GetWindowRect(void *hwnd, RECT *rect) { rect->left = rect->top = rect->right = rect->bottom = 0; return 1; }
