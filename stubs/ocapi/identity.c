/*
 * Stand-in for the controller's identity (part of the OCAPI.dll stand-in, see ctrl.h): the version
 * records of its modules and its temperatures (both the machine's own: its extra call sets them),
 * the panel backlight, and the platform and operating system it runs on (this machine's).
 */
#include "ock_params.h"
#include "sim.h"
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

#define MODULE_CAP 16
#define VERSION_SIZE 72

typedef struct {
    uint16_t name[32];
    int16_t part[4]; /* major, minor, build, private */
} module_t;

typedef struct {
    module_t module[MODULE_CAP];
    int moduleCount;
    int cpuTemperature, systemTemperature;
    int backlight;
} identity_t;

static identity_t *identity(ctrl_t *c)
{
    return ctrl_ext(c, "identity", sizeof(identity_t), NULL);
}

/* As many records as asked for and the block has room for. */
OCK_HANDLER(OCK_NcGetVersionInfo, identity_version)
{
    identity_t *s = identity(c);
    int n = s->moduleCount, i;
    if (n > ((In_OCK_NcGetVersionInfo *)in)->nLengthToRead)
        n = ((In_OCK_NcGetVersionInfo *)in)->nLengthToRead;
    if (n > (sizeOut - 8) / VERSION_SIZE)
        n = (sizeOut - 8) / VERSION_SIZE;
    if (n < 0)
        return OCK_E_PARAM;
    for (i = 0; i < n; i++) {
        memcpy((char *)out + 8 + i * VERSION_SIZE, s->module[i].name, 64);
        memcpy((char *)out + 8 + i * VERSION_SIZE + 64, s->module[i].part, 8);
    }
    ((int32_t *)out)[1] = n;
    return OCK_OK;
}

/* The machine reports a module: text = name, a = major << 16 | minor, b = build << 16 | private. */
MACHINE_ACTION(module)
{
    identity_t *s = identity(c);
    uint16_t name[32] = {0};
    module_t *m;
    int i;
    u16cpy(name, text, 32);
    for (i = 0; i < s->moduleCount && memcmp(s->module[i].name, name, sizeof name); i++)
        ;
    if (i == MODULE_CAP)
        return OCK_E_FAIL;
    if (i == s->moduleCount)
        s->moduleCount++;
    m = &s->module[i];
    memcpy(m->name, name, sizeof name);
    m->part[0] = (int16_t)(a >> 16), m->part[1] = (int16_t)a;
    m->part[2] = (int16_t)(b >> 16), m->part[3] = (int16_t)b;
    return OCK_OK;
}

/* The machine's temperatures: a = CPU, b = system. */
MACHINE_ACTION(temperature)
{
    identity(c)->cpuTemperature = a;
    identity(c)->systemTemperature = b;
    return OCK_OK;
}

OCK_HANDLER(OCK_HW_GetCPUTemperature, identity_cpu_temperature)
{
    ((Out_OCK_HW_GetCPUTemperatureParams *)out)->nValue = identity(c)->cpuTemperature;
    return OCK_OK;
}

OCK_HANDLER(OCK_HW_GetSystemTemperature, identity_system_temperature)
{
    ((Out_OCK_HW_GetSystemTemperatureParams *)out)->nValue = identity(c)->systemTemperature;
    return OCK_OK;
}

OCK_HANDLER(OCK_HW_OnPanelBacklight, identity_backlight_on)
{
    identity(c)->backlight = 1;
    return OCK_OK;
}

OCK_HANDLER(OCK_HW_OffPanelBacklight, identity_backlight_off)
{
    identity(c)->backlight = 0;
    return OCK_OK;
}

OCK_HANDLER(OCK_HW_GetPlatformName, identity_platform_name)
{
    In_OCK_HW_GetPlatformNameParams *p = in;
    struct utsname u;
    if (uname(&u) != 0)
        return OCK_E_FAIL;
    utf8_to_u16(((Out_OCK_HW_GetPlatformNameParams *)out)->lpBuffer, u.machine,
                p->nLength < 80 ? (size_t)p->nLength : 80);
    return OCK_OK;
}

/* The system's name and the major and minor numbers of its release. */
OCK_HANDLER(OCK_NcGetOSInfo, identity_os_info)
{
    In_OCK_NcGetOSInfo *p = in;
    Out_OCK_NcGetOSInfo *o = out;
    struct utsname u;
    char *end;
    if (uname(&u) != 0)
        return OCK_E_FAIL;
    o->dwMajorVersion = (int32_t)strtol(u.release, &end, 10);
    o->dwMinorVersion = *end == '.' ? (int32_t)strtol(end + 1, NULL, 10) : 0;
    utf8_to_u16(o->lpName, u.sysname, p->nNameLength < 80 ? (size_t)p->nNameLength : 80);
    return OCK_OK;
}
