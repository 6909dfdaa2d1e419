/*
 * Stand-in for OCUser.dll's widget functions (OcUser.OCFenubar_CopyBtn...): each reaches the
 * stand-in widget of its window handle in libWinApi.so (stubs/winapi/widgets.c).
 */
#include "../winapi/widgets.h"

int OCFenubar_CopyBtn(void *hwnd, const uint16_t *srcBtnName, const uint16_t *desFenuName, int nDesPos)
{
    return fenu_copy_btn(hwnd, srcBtnName, desFenuName, nDesPos);
}
