/*
 * Stand-in for OCUser.dll's widget functions (OcUser.OCFenubar_CopyBtn, OCBrowser_*, OCPathSimu_*,
 * OCCanvas_*): each reaches the stand-in widget of its window handle in libWinApi.so
 * (stubs/winapi/widgets.c, widget_fenu.c, widget_browser.c, widget_simu.c, widget_canvas.c). The
 * cycle editor reaches the controller's cycle data store (xmldb.c) through the calls set here.
 */
#include "../winapi/widgets.h"
#include "ctrl.h"
#include "ock_params.h"

int OCFenubar_CopyBtn(void *hwnd, const uint16_t *srcBtnName, const uint16_t *desFenuName, int nDesPos)
{
    return fenu_copy_btn(hwnd, srcBtnName, desFenuName, nDesPos);
}

int browser_put_property(void *hwnd, const uint16_t *name, const uint16_t *value);
int browser_get_property(void *hwnd, const uint16_t *name, uint16_t *buf, int len);
int browser_put_value(void *hwnd, const uint16_t *name, const void *var);
int browser_get_value(void *hwnd, const uint16_t *name, void *var);
int browser_new_page(void *hwnd, const uint16_t *pageName, const uint16_t *pageType);
int browser_new_component(void *hwnd, const uint16_t *name, const uint16_t *type);
int simu_line_no(void *hwnd);
int simu_sequence_no(void *hwnd);
int simu_program_name(void *hwnd, uint16_t *buf, int len);
int simu_position(void *hwnd, int index);
int simu_global_var(void *hwnd, int index, void *var);
int simu_set_draw_range(void *hwnd, int startN, int endN, int startL, int endL);
int canvas_begin_draw(void *hwnd);
int canvas_end_draw(void *hwnd);
int canvas_fill_circle(void *hwnd, double cx, double cy, double cz, double r);
int canvas_draw_grid(void *hwnd);
int canvas_draw_frame(void *hwnd);

/* The cycle data store of the controller the default link reaches, as XMLDB_GetCycleData and
 * XMLDB_PutCycleData reach it. */
static uint16_t *cycle_get(const uint16_t *name)
{
    In_OCK_XMLDB_GetCycleDataParams in;
    Out_OCK_XMLDB_GetCycleDataParams out;
    u16cpy(in.lpszCycleName, name, 257);
    in.nLength = 8192;
    return ctrl_call(ctrl_default(), OCK_XMLDB_GetCycleData, &in, sizeof in, &out, sizeof out) == OCK_OK
        ? wstr_dup(out.lpBuffer) : NULL;
}

static int cycle_put(const uint16_t *xml)
{
    In_OCK_XMLDB_PutCycleDataParams in;
    Out_OCK_XMLDB_PutCycleDataParams out;
    u16cpy(in.lpszCycleXml, xml, 8193);
    in.nLength = 128;
    return ctrl_call(ctrl_default(), OCK_XMLDB_PutCycleData, &in, sizeof in, &out, sizeof out) == OCK_OK;
}

__attribute__((constructor)) static void cycle_store_hook(void)
{
    browser_cycle_get = cycle_get;
    browser_cycle_put = cycle_put;
}

int OCBrowser_PutProperty(void *hWnd, const uint16_t *PropertyName, const uint16_t *Value)
{
    return browser_put_property(hWnd, PropertyName, Value);
}

int OCBrowser_GetProperty(void *hWnd, const uint16_t *PropertyName, uint16_t *Value, int nLength)
{
    return browser_get_property(hWnd, PropertyName, Value, nLength);
}

int OCBrowser_PutValue(void *hWnd, const uint16_t *PropertyName, const void *pvarValue)
{
    return browser_put_value(hWnd, PropertyName, pvarValue);
}

int OCBrowser_GetValue(void *hWnd, const uint16_t *PropertyName, void *pvarValue)
{
    return browser_get_value(hWnd, PropertyName, pvarValue);
}

int OCBrowser_NewPage(void *hWnd, const uint16_t *PageName, const uint16_t *PageType)
{
    return browser_new_page(hWnd, PageName, PageType);
}

int OCBrowser_NewComponent(void *hWnd, const uint16_t *ComponentName, const uint16_t *ComponentType)
{
    return browser_new_component(hWnd, ComponentName, ComponentType);
}

int OCPathSimu_GetLineNo(void *hWnd)
{
    return simu_line_no(hWnd);
}

int OCPathSimu_GetSequenceNo(void *hWnd)
{
    return simu_sequence_no(hWnd);
}

int OCPathSimu_GetProgramName(void *hWnd, uint16_t *ProgName, int nLength)
{
    return simu_program_name(hWnd, ProgName, nLength);
}

int OCPathSimu_GetPosition(void *hWnd, int index)
{
    return simu_position(hWnd, index);
}

int OCPathSimu_GetGlobalVar(void *hWnd, int index, void *pvarValue)
{
    return simu_global_var(hWnd, index, pvarValue);
}

int OCPathSimu_SetDrawRange(void *hWnd, int nStart_N, int nEnd_N, int nStart_L, int nEnd_L)
{
    return simu_set_draw_range(hWnd, nStart_N, nEnd_N, nStart_L, nEnd_L);
}

int OCCanvas_BeginDraw(void *hWnd)
{
    return canvas_begin_draw(hWnd);
}

int OCCanvas_EndDraw(void *hWnd)
{
    return canvas_end_draw(hWnd);
}

int OCCanvas_FillCircle(void *hWnd, double cx, double cy, double cz, double radius)
{
    return canvas_fill_circle(hWnd, cx, cy, cz, radius);
}

int OCCanvas_DrawGrid(void *hWnd)
{
    return canvas_draw_grid(hWnd);
}

int OCCanvas_DrawFrame(void *hWnd)
{
    return canvas_draw_frame(hWnd);
}
