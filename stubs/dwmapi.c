/* Stand-in for Windows' DwmApi.dll, the Desktop Window Manager, on Linux: only the two calls
   that HWND.Native declares, with their Windows signatures. Composition is always on, and
   extending a frame checks its arguments and changes nothing.
   Built by build.sh into stubs/libDwmApi.dll.so, which DllImport("DwmApi.dll") finds on
   LD_LIBRARY_PATH. */
#include <stddef.h>

typedef int HRESULT;
typedef int BOOL;
typedef void *HWND;
typedef struct { int cxLeftWidth, cxRightWidth, cyTopHeight, cyBottomHeight; } MARGINS;

#define S_OK ((HRESULT)0)
#define E_INVALIDARG ((HRESULT)0x80070057)

HRESULT DwmIsCompositionEnabled(BOOL *enabled)
{
    if (enabled == NULL)
        return E_INVALIDARG;
    *enabled = 1;
    return S_OK;
}

HRESULT DwmExtendFrameIntoClientArea(HWND hwnd, const MARGINS *margins)
{
    if (hwnd == NULL || margins == NULL)
        return E_INVALIDARG;
    return S_OK;
}
