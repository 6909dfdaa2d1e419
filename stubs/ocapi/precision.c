/*
 * Stand-in for the controller's precision records and quick parameter settings (part of the
 * OCAPI.dll stand-in, see ctrl.h): get and put a record (the 20-int block JMarshal reads and
 * writes), and the two restore-default codes, which put back what the controller started with.
 */
#include "ock_params.h"
#include "sim.h"
#include <string.h>

#define PRECISION_CAP 10
#define QUICK_CAP 2 /* quick setting 0 (LV1) and 1 (LV9) */
#define RECORD_SIZE 80

/* Every record starts zero. */
typedef struct {
    int32_t record[PRECISION_CAP][RECORD_SIZE / 4];
    int32_t quick[QUICK_CAP][RECORD_SIZE / 4];
} precision_t;

static precision_t *precision(ctrl_t *c) { return ctrl_ext(c, "precision", sizeof(precision_t), NULL); }

/* Out: +0 hr, +4 the record. */
static int record_get(int32_t (*table)[RECORD_SIZE / 4], int cap, int no, void *out, int sizeOut)
{
    if (no < 0 || no >= cap || sizeOut < 4 + RECORD_SIZE)
        return OCK_E_PARAM;
    memcpy((char *)out + 4, table[no], RECORD_SIZE);
    return OCK_OK;
}

/* In: +0 the record's number, +4 the record. */
static int record_put(int32_t (*table)[RECORD_SIZE / 4], int cap, void *in, int sizeIn)
{
    int no = *(int32_t *)in;
    if (no < 0 || no >= cap || sizeIn < 4 + RECORD_SIZE)
        return OCK_E_PARAM;
    memcpy(table[no], (char *)in + 4, RECORD_SIZE);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetPrecisionParameter, precision_get)
{
    return record_get(precision(c)->record, PRECISION_CAP, ((In_OCK_NcGetPrecisionParameter *)in)->nNo, out, sizeOut);
}

OCK_HANDLER(OCK_NcPutPrecisionParameter, precision_put)
{
    return record_put(precision(c)->record, PRECISION_CAP, in, sizeIn);
}

OCK_HANDLER(OCK_NcGetQuickParamSetting, precision_get_quick)
{
    return record_get(precision(c)->quick, QUICK_CAP, ((In_OCK_NcGetQuickParamSetting *)in)->nLv9Param, out, sizeOut);
}

OCK_HANDLER(OCK_NcPutQuickParamSetting, precision_put_quick)
{
    return record_put(precision(c)->quick, QUICK_CAP, in, sizeIn);
}

OCK_HANDLER(OCK_NcRestorePrecisionParamDefault, precision_restore)
{
    memset(precision(c)->record, 0, sizeof precision(c)->record);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcRestoreQuickParamDefault, precision_restore_quick)
{
    memset(precision(c)->quick, 0, sizeof precision(c)->quick);
    return OCK_OK;
}
