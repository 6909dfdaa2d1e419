/*
 * Stand-in for the controller's alarms (part of the OCAPI.dll stand-in, see ctrl.h): the machine
 * raises an alarm (its one extra call), which goes to the pending list and the history; the
 * pending count and lists, clearing the pending ones (NcClearHint) and the history.
 */
#include "ock_params.h"
#include "sim.h"
#include <string.h>
#include <time.h>

#define PENDING_CAP 40
#define HISTORY_CAP 400
#define ALARM_SIZE (22 + 80 * SYS_CHAR_SIZE)

typedef struct {
    int16_t classId, objectId, alarmId;
    uint16_t time[8]; /* SYSTEMTIME, UTC */
    uint16_t hint[80 * SYS_CHAR_SIZE / 2];
} alarm_t;

typedef struct {
    alarm_t pending[PENDING_CAP], history[HISTORY_CAP];
    int pendingCount, historyCount;
} alarms_t;

static alarms_t *alarms(ctrl_t *c)
{
    return ctrl_ext(c, "alarms", sizeof(alarms_t), NULL);
}

/* The list fills the array-out block: the newest n that fit. */
static int alarm_dump(const alarm_t *list, int count, int nLengthToRead, void *out, int sizeOut)
{
    int n = count < nLengthToRead ? count : nLengthToRead, i;
    char *rec;
    if (n < 0 || sizeOut < 8 + n * ALARM_SIZE)
        return OCK_E_PARAM;
    for (i = 0, rec = (char *)out + 8; i < n; i++, rec += ALARM_SIZE) {
        const alarm_t *a = &list[count - n + i];
        memcpy(rec, &a->classId, 2);
        memcpy(rec + 2, &a->objectId, 2);
        memcpy(rec + 4, &a->alarmId, 2);
        memcpy(rec + 6, a->time, 16);
        memcpy(rec + 22, a->hint, sizeof a->hint);
    }
    ((int32_t *)out)[1] = n;
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetPendingAlarmSize, alarm_pending_size)
{
    ((Out_OCK_NcGetPendingAlarmSizeParams *)out)->nValue = alarms(c)->pendingCount;
    return OCK_OK;
}

OCK_HANDLER(OCK_NcDumpPendingAlarm, alarm_dump_pending)
{
    alarms_t *s = alarms(c);
    return alarm_dump(s->pending, s->pendingCount, ((In_OCK_NcDumpPendingAlarmParams *)in)->nLengthToRead,
                      out, sizeOut);
}

OCK_HANDLER(OCK_NcDumpAlarmHistory, alarm_dump_history)
{
    alarms_t *s = alarms(c);
    return alarm_dump(s->history, s->historyCount, ((In_OCK_NcDumpAlarmHistoryParams *)in)->nLengthToRead,
                      out, sizeOut);
}

OCK_HANDLER(OCK_NcClearHint, alarm_clear_hint)
{
    alarms_t *s = alarms(c);
    if (s->pendingCount) {
        s->pendingCount = 0;
        ctrl_advise(c, NCEVENT_ALARM, 0);
    }
    return OCK_OK;
}

OCK_HANDLER(OCK_NcClearHistory, alarm_clear_history)
{
    alarms(c)->historyCount = 0;
    return OCK_OK;
}

/* Appends to a full list by dropping its oldest entry. */
static void alarm_append(alarm_t *list, int *count, int cap, const alarm_t *a)
{
    if (*count == cap)
        memmove(list, list + 1, sizeof *list * (size_t)--*count);
    list[(*count)++] = *a;
}

/* The machine raises an alarm now: a = class id << 16 | object id, b = alarm id, text = hint. */
MACHINE_ACTION(alarm)
{
    alarms_t *s = alarms(c);
    alarm_t al;
    struct timespec ts;
    struct tm tm;
    memset(&al, 0, sizeof al);
    al.classId = (int16_t)(a >> 16);
    al.objectId = (int16_t)a;
    al.alarmId = (int16_t)b;
    clock_gettime(CLOCK_REALTIME, &ts);
    gmtime_r(&ts.tv_sec, &tm);
    al.time[0] = (uint16_t)(tm.tm_year + 1900), al.time[1] = (uint16_t)(tm.tm_mon + 1);
    al.time[2] = (uint16_t)tm.tm_wday, al.time[3] = (uint16_t)tm.tm_mday;
    al.time[4] = (uint16_t)tm.tm_hour, al.time[5] = (uint16_t)tm.tm_min;
    al.time[6] = (uint16_t)tm.tm_sec, al.time[7] = (uint16_t)(ts.tv_nsec / 1000000);
    u16cpy(al.hint, text, sizeof al.hint / 2);
    alarm_append(s->pending, &s->pendingCount, PENDING_CAP, &al);
    alarm_append(s->history, &s->historyCount, HISTORY_CAP, &al);
    ctrl_advise(c, NCEVENT_ALARM, b);
    return OCK_OK;
}
