/*
 * Stand-in for the controller's data acquisition (DQ_*; part of the OCAPI.dll stand-in, see
 * ctrl.h): Init names up to DQ_CH_CAP channels, each a value of the simulated controller
 * (OCAcquisition.DQID; the simulation holds MachinePosition: axis argument, and RRegister: R
 * register number argument), and the number of samples; Start samples every channel every sample
 * time (microseconds, a multiple of the fixed time base) on a thread that takes the stand-in's lock, until the samples are taken or
 * Abort. The data come back sample by sample, the channels in Init's order.
 */
#define _GNU_SOURCE
#include "ock_params.h"
#include "sim.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define DQ_TIMEBASE_US 1000
#define DQ_CH_CAP 16
#define DQID_MACHINEPOSITION 3
#define DQID_RREGISTER 7

typedef struct {
    ctrl_t *c;
    int nCh, func[DQ_CH_CAP], arg[DQ_CH_CAP];
    int nLength, sampleUs;
    int samples, busy, gen;
    int32_t *data; /* nLength * nCh */
} dq_t;

static dq_t *dq(ctrl_t *c) { return ctrl_ext(c, "dq", sizeof(dq_t), NULL); }

static void *dq_thread(void *arg)
{
    dq_t *q = arg;
    struct timespec next;
    int gen, i;
    ock_lock();
    gen = q->gen;
    ock_unlock();
    clock_gettime(CLOCK_MONOTONIC, &next);
    for (;;) {
        ock_lock();
        if (q->gen != gen || q->samples >= q->nLength) {
            if (q->gen == gen)
                q->busy = 0;
            ock_unlock();
            return NULL;
        }
        for (i = 0; i < q->nCh; i++)
            q->data[q->samples * q->nCh + i] = q->func[i] == DQID_RREGISTER ? sim(q->c)->rreg[q->arg[i]]
                : (int32_t)axes_machine_position(q->c, q->arg[i]);
        q->samples++;
        ock_unlock();
        next.tv_nsec += (long)q->sampleUs * 1000;
        next.tv_sec += next.tv_nsec / 1000000000;
        next.tv_nsec %= 1000000000;
        clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &next, NULL);
    }
}

OCK_HANDLER(OCK_DQ_GetTimeBase, dq_get_time_base)
{
    ((Out_OCK_DQ_GetTimeBaseParams *)out)->nTimebase = DQ_TIMEBASE_US;
    return OCK_OK;
}

/* in: NumOfChannel, nDataLength, nSampleTime, nBufferLength, FuncID[n], nArgument[n]. */
OCK_HANDLER(OCK_DQ_Init, dq_init)
{
    int32_t *p = in;
    dq_t *q = dq(c);
    int n = p[0], i;
    if (q->busy || n < 1 || n > DQ_CH_CAP || sizeIn < 4 * (2 * n + 4) || p[1] < 1 || p[2] < DQ_TIMEBASE_US)
        return OCK_E_PARAM;
    for (i = 0; i < n; i++)
        if (p[4 + n + i] < 0 || (p[4 + i] == DQID_RREGISTER ? p[4 + n + i] >= PLC_R_CAP
                : p[4 + i] != DQID_MACHINEPOSITION || p[4 + n + i] >= AXIS_CAP))
            return OCK_E_NOTIMPL;
    free(q->data);
    q->c = c;
    q->nCh = n;
    q->nLength = p[1];
    q->sampleUs = p[2];
    q->samples = 0;
    q->data = calloc((size_t)p[1] * n, 4);
    for (i = 0; i < n; i++) {
        q->func[i] = p[4 + i];
        q->arg[i] = p[4 + n + i];
    }
    return OCK_OK;
}

OCK_HANDLER(OCK_DQ_Start, dq_start)
{
    dq_t *q = dq(c);
    pthread_t th;
    if (!q->data || q->busy)
        return OCK_E_FAIL;
    q->samples = 0;
    q->busy = 1;
    q->gen++;
    if (pthread_create(&th, NULL, dq_thread, q) != 0) {
        q->busy = 0;
        return OCK_E_FAIL;
    }
    pthread_detach(th);
    return OCK_OK;
}

/* What was sampled before the abort stays. */
OCK_HANDLER(OCK_DQ_Abort, dq_abort)
{
    dq_t *q = dq(c);
    q->gen++;
    q->busy = 0;
    return OCK_OK;
}

OCK_HANDLER(OCK_DQ_IsBusy, dq_is_busy)
{
    ((Out_OCK_DQ_IsBusyParams *)out)->bIsBusy = dq(c)->busy;
    return OCK_OK;
}

OCK_HANDLER(OCK_DQ_GetProgressPercentage, dq_get_percentage)
{
    dq_t *q = dq(c);
    ((Out_OCK_DQ_GetProgressPercentageParams *)out)->nPercentage = q->nLength ? q->samples * 100 / q->nLength : 0;
    return OCK_OK;
}

/* The values sampled so far, at most nLengthToRead: array out (ock_params.h) of int or double. */
static int dq_get(ctrl_t *c, int nLengthToRead, void *out, int sizeOut, int asDouble)
{
    dq_t *q = dq(c);
    int n = q->samples * q->nCh, size = asDouble ? 8 : 4, i;
    if (n > nLengthToRead)
        n = nLengthToRead;
    if (n > (sizeOut - 8) / size)
        n = (sizeOut - 8) / size;
    if (n <= 0)
        return OCK_E_FAIL;
    for (i = 0; i < n; i++) {
        double d = q->data[i];
        memcpy((uint8_t *)out + 8 + i * size, asDouble ? (void *)&d : (void *)&q->data[i], (size_t)size);
    }
    ((int32_t *)out)[1] = n;
    return OCK_OK;
}

OCK_HANDLER(OCK_DQ_GetData, dq_get_data)
{
    return dq_get(c, ((In_OCK_DQ_GetDataParams *)in)->nLengthToRead, out, sizeOut, 0);
}

OCK_HANDLER(OCK_DQ_GetDataDouble, dq_get_data_double)
{
    return dq_get(c, ((In_OCK_DQ_GetDataDoubleParams *)in)->nLengthToRead, out, sizeOut, 1);
}
