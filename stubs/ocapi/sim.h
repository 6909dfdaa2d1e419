/*
 * The simulated controller's shared tables (part of the OCAPI.dll stand-in, see ctrl.h): the
 * tables more than one part of the stand-in reads or changes. sim(c) gives a controller's tables;
 * every table starts zero except where sim.c says otherwise. Call with the stand-in's lock held
 * (every handler and machine action is).
 */
#ifndef OCAPI_SIM_H
#define OCAPI_SIM_H

#include "ctrl.h"

#define PARAM_CAP 4000
#define REGISTRY_CAP 10000
#define STATE_CAP 512
#define DEBUG_CAP 256
#define GVAR_CAP 5000
#define PLC_BITS_CAP 4096
#define PLC_R_CAP 40000
#define PLC_TIMER_CAP 256
#define PLC_COUNTER_CAP 256
#define PARAM_TITLE_LEN 128

/* State table indexes that Cnc.Zones.cs reads. */
#define STATE_STATUS 4
#define STATE_MODE 5
#define STATE_LINE 10
#define STATE_SEQUENCE 11
#define STATE_RELPOS 141

/* Marshal.SystemDefaultCharSize on this host (Mono): the managed side lays out the records it
 * reads from a block with this size a character, and reads the strings in them as UTF-16. */
#define SYS_CHAR_SIZE 1

/* A global variable: the 16-byte variant JMarshal writes (type 0 empty, 1 int, 2 double). */
typedef struct {
    int16_t type;
    int16_t pad[3];
    union { int32_t i; double d; } v;
} gvar_t;

typedef struct {
    int16_t state;
    int16_t type;
    int32_t setting;
    int32_t value; /* elapse for a timer, count for a counter */
} plc_tc_t;

typedef struct {
    int32_t param[PARAM_CAP];
    int32_t paramLBound[PARAM_CAP];
    int32_t paramUBound[PARAM_CAP];
    int32_t registry[REGISTRY_CAP];
    int32_t state[STATE_CAP];
    int32_t debug[DEBUG_CAP];
    gvar_t gvar[GVAR_CAP];
    uint8_t ibit[PLC_BITS_CAP], obit[PLC_BITS_CAP], cbit[PLC_BITS_CAP], sbit[PLC_BITS_CAP], abit[PLC_BITS_CAP];
    int32_t rreg[PLC_R_CAP];
    plc_tc_t timer[PLC_TIMER_CAP];
    plc_tc_t counter[PLC_COUNTER_CAP];
    int quickLv[2];
    uint16_t mainProgram[257]; /* the selected main program, a file in ctrl_dir (program.c) */
    uint16_t exeProgram[257];  /* the main program the cycle runs, set at cycle start */
} sim_t;

sim_t *sim(ctrl_t *c);

/* Writes the parameter's title into dst (cap characters). */
void sim_param_title(int no, uint16_t *dst, size_t cap);

/* Sets a PLC bit (kind one of "IOCSA") or an R register; R register changes also go through the
 * register watch (the part that keeps it hooks sim_on_rreg_changed). */
void sim_set_rreg(ctrl_t *c, int no, int32_t value);
extern void (*sim_on_rreg_changed)(ctrl_t *c, int no);
/* Hook for a PLC bit that changed (kind one of "IOCSA"), for the event trigger. */
extern void (*sim_on_bit_changed)(ctrl_t *c, char kind, int no, int value);
void sim_set_bit(ctrl_t *c, char kind, int no, int value);
uint8_t *sim_bits(ctrl_t *c, char kind, int *cap);

/* For a dump of items [first, first + len) of a table of cap items, size bytes each, into an
 * "array out" block (ock_params.h): writes the count at out+4 and returns it, the items going at
 * out+8; 0 (write nothing, fail the call) for a range outside the table or a block too small. */
int sim_dump_count(int first, int len, int cap, int size, void *out, int sizeOut);

/* The machine position of an axis (axes.c), 0 for an axis the controller does not have. */
#define AXIS_CAP 16
int64_t axes_machine_position(ctrl_t *c, int axis);

/* Writes table[0..cap) to a text file of "number=value" lines; reads such a file back through put,
 * which may refuse an entry (the import then fails after the rest). */
int sim_table_export(const uint16_t *file, const int32_t *table, int cap);
int sim_table_import(ctrl_t *c, const uint16_t *file, int (*put)(ctrl_t *c, int no, int value));

#endif
