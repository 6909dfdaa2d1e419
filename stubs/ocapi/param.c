/*
 * Stand-in for the controller's system parameters (part of the OCAPI.dll stand-in, see ctrl.h):
 * capacity, schema dump, get, put, export to and import from a text file of "number=value" lines,
 * and the quick parameter levels.
 */
#include "ock_params.h"
#include "sim.h"

OCK_HANDLER(OCK_CncParamGetCapacity, param_capacity)
{
    ((Out_OCK_ParamGetCapacityParams *)out)->nValue = PARAM_CAP;
    return OCK_OK;
}

OCK_HANDLER(OCK_CncParamDump, param_dump)
{
    In_OCK_ParamDumpParams *p = in;
    sim_t *s = sim(c);
    int stride = 12 + 128 * SYS_CHAR_SIZE, i;
    char *rec = (char *)out + 4;
    if (p->nLength < 0 || p->nLength > PARAM_CAP || sizeOut < 4 + p->nLength * stride)
        return OCK_E_PARAM;
    for (i = 0; i < p->nLength; i++, rec += stride) {
        *(int32_t *)rec = i;
        sim_param_title(i, (uint16_t *)(rec + 4), (size_t)(128 * SYS_CHAR_SIZE / 2));
        *(int32_t *)(rec + 4 + 128 * SYS_CHAR_SIZE) = s->paramUBound[i];
        *(int32_t *)(rec + 8 + 128 * SYS_CHAR_SIZE) = s->paramLBound[i];
    }
    return OCK_OK;
}

/* A value outside the parameter's bounds is refused, as the schema gives them. */
static int param_put(ctrl_t *c, int no, int value)
{
    sim_t *s = sim(c);
    if (no < 0 || no >= PARAM_CAP || value < s->paramLBound[no] || value > s->paramUBound[no])
        return OCK_E_PARAM;
    s->param[no] = value;
    return OCK_OK;
}

OCK_HANDLER(OCK_CncParamPutValue, param_put_value)
{
    In_OCK_ParamPutValueParams *p = in;
    int hr = param_put(c, p->nNo, p->newVal);
    if (hr == OCK_OK)
        ctrl_advise(c, NCEVENT_PARAM, p->nNo);
    return hr;
}

OCK_HANDLER(OCK_CncParamGetValue, param_get_value)
{
    In_OCK_ParamGetValueParams *p = in;
    if (p->nNo < 0 || p->nNo >= PARAM_CAP)
        return OCK_E_PARAM;
    ((Out_OCK_ParamGetValueParams *)out)->nValue = sim(c)->param[p->nNo];
    return OCK_OK;
}

OCK_HANDLER(OCK_ParamExport, param_export)
{
    return sim_table_export(((In_OCK_ParamExportParams *)in)->lpszFilename, sim(c)->param, PARAM_CAP);
}

OCK_HANDLER(OCK_ParamImport, param_import)
{
    int hr = sim_table_import(c, ((In_OCK_ParamImportParams *)in)->lpszFilename, param_put);
    if (hr != OCK_E_FAIL)
        ctrl_advise(c, NCEVENT_PARAM, -1);
    return hr;
}

OCK_HANDLER(OCK_NcGetQuickParamLv, param_get_quick_lv)
{
    In_OCK_NcGetQuickParamLv *p = in;
    if (p->nSmoothLv < 0 || p->nSmoothLv > 1)
        return OCK_E_PARAM;
    ((Out_OCK_NcGetQuickParamLv *)out)->nValue = sim(c)->quickLv[p->nSmoothLv];
    return OCK_OK;
}

OCK_HANDLER(OCK_NcPutQuickParamLv, param_put_quick_lv)
{
    In_OCK_NcPutQuickParamLv *p = in;
    if (p->nSmoothLv < 0 || p->nSmoothLv > 1)
        return OCK_E_PARAM;
    sim(c)->quickLv[p->nSmoothLv] = p->nValue;
    return OCK_OK;
}
