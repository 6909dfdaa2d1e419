/*
 * Stand-in for the vendor's OCAPI.dll and OCUser.dll (see stubs/README and ../../README.md):
 * a plain simulated CNC controller held in memory, one per address. This header is shared by
 * the stand-in's files: each file keeps its own per-controller state through ctrl_ext() and
 * registers its kernel codes with OCK_HANDLER().
 */
#ifndef OCAPI_CTRL_H
#define OCAPI_CTRL_H

#include <stddef.h>
#include <stdint.h>

/* Export fn under the ordinal name "#n", as the C# side binds EntryPoint = "#n". */
#define EXPORT_ORDINAL(n, fn) \
    __asm__(".globl \"#" #n "\"\n.type \"#" #n "\", %function\n.set \"#" #n "\", " #fn "\n");

#define OCK_OK 0
#define OCK_E_FAIL 1
#define OCK_E_PARAM 87
#define OCK_E_NOTIMPL ((int)0x80004001)

/* Event bits passed to the NcAdvise callback (Cnc.cs NCEVENT_*). */
#define NCEVENT_ALARM 0x01
#define NCEVENT_PARAM 0x02
#define NCEVENT_SHUTDOWN 0x04
#define NCEVENT_RESET 0x08
#define NCEVENT_MODE 0x10
#define NCEVENT_STATUS 0x20
#define NCEVENT_REGISTER 0x40
#define NCEVENT_TRIGGER 0x80

typedef struct ctrl ctrl_t;

/* A kernel code handler. out[0..3] (hr) is zeroed before the call; a nonzero return is the
 * call's failure code and is also written to hr. */
typedef int (*ock_handler)(ctrl_t *c, void *in, int sizeIn, void *out, int sizeOut);
void ock_register(int code, ock_handler fn);

#define OCK_HANDLER(code, name)                                                   \
    static int name(ctrl_t *c, void *in, int sizeIn, void *out, int sizeOut);     \
    __attribute__((constructor)) static void name##_reg(void) { ock_register(code, name); } \
    static int name(ctrl_t *c, void *in, int sizeIn, void *out, int sizeOut)

/* The controller a link handle reaches (NULL: the default link), NULL for a removed link. */
ctrl_t *ctrl_for_link(void *link);
/* Links (tcp.c hands them out): link_new gives a handle that reaches c; link_set points it at
 * another controller, or removes it (NULL). link_retry (tcp.c) comes before a call on a link
 * (NULL: the default link) and retries one that is not connected; nonzero cancels the call. */
void *link_new(ctrl_t *c);
void link_set(void *link, ctrl_t *c);
int link_retry(void *link, const uint16_t *func);
/* Runs a kernel code on controller c, as a call through a link to it does. */
int ctrl_call(ctrl_t *c, int code, void *in, int sizeIn, void *out, int sizeOut);
/* The controller at an address; created on first use. "" is the local controller. */
ctrl_t *ctrl_at(const char *addr);
ctrl_t *ctrl_local(void);
/* The controller the default link reaches now. */
ctrl_t *ctrl_default(void);
void ctrl_set_default(ctrl_t *c);
const char *ctrl_addr(ctrl_t *c);
/* The controller's own folder: $OCAPI_CNC_DIR (default $TMPDIR/ocapi-cnc), one subfolder an
 * address ("local" for the local one); created on first use. */
const char *ctrl_dir(ctrl_t *c);

/* Per-controller state of one stand-in part, zero-filled and passed to init on first use. */
void *ctrl_ext(ctrl_t *c, const char *key, size_t size, void (*init)(ctrl_t *c, void *state));

/* Calls every NcAdvise callback when c is the controller the default link reaches. */
void ctrl_advise(ctrl_t *c, int event, int param);

/* The stand-in's one extra call, for tests only (nothing in src/ calls it): it acts as the machine
 * itself does (its PLC outputs, the mode switch, an alarm...). Each part registers its actions by
 * name; StubMachine(link, L"name", a, b, L"text") runs one on the link's controller. */
typedef int (*machine_fn)(ctrl_t *c, int a, int b, const uint16_t *text);
void machine_register(const char *name, machine_fn fn);

#define MACHINE_ACTION(name)                                                     \
    static int machine_##name(ctrl_t *c, int a, int b, const uint16_t *text);    \
    __attribute__((constructor)) static void machine_##name##_reg(void) { machine_register(#name, machine_##name); } \
    static int machine_##name(ctrl_t *c, int a, int b, const uint16_t *text)

/* The stand-in's one lock: held around every call into it. Recursive. */
void ock_lock(void);
void ock_unlock(void);

/* Memory below 2 GB (the stand-in for Windows hands it out; see stubs/winapi). */
void *low_alloc(size_t size);

/* UTF-16 strings as the C# side passes them (CharSet.Unicode). */
size_t u16len(const uint16_t *s);
/* Copies src into dst of cap characters, always terminated. */
void u16cpy(uint16_t *dst, const uint16_t *src, size_t cap);
/* UTF-16 to a malloc'ed UTF-8 string (caller frees), and back into dst of cap characters. */
char *u16_to_utf8(const uint16_t *s);
void utf8_to_u16(uint16_t *dst, const char *src, size_t cap);

#endif
