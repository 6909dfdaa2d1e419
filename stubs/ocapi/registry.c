/*
 * Stand-in for the controller's registry (part of the OCAPI.dll stand-in, see ctrl.h): get, put,
 * its version (the number of writes it has taken), and export to and import from a text file of
 * "number=value" lines. The registry strings are packed onto it by OcApi.CncSaveStringExt.
 */
#include "ock_params.h"
#include "sim.h"

typedef struct {
    int32_t version;
} registry_t;

static registry_t *registry(ctrl_t *c) { return ctrl_ext(c, "registry", sizeof(registry_t), NULL); }

static int registry_put(ctrl_t *c, int no, int value)
{
    if (no < 0 || no >= REGISTRY_CAP)
        return OCK_E_PARAM;
    sim(c)->registry[no] = value;
    registry(c)->version++;
    return OCK_OK;
}

OCK_HANDLER(OCK_CncRegistryPutValue, registry_put_value)
{
    In_OCK_RegistryPutValueParams *p = in;
    return registry_put(c, p->nNo, p->newVal);
}

OCK_HANDLER(OCK_CncRegistryGetValue, registry_get_value)
{
    In_OCK_RegistryGetValueParams *p = in;
    if (p->nNo < 0 || p->nNo >= REGISTRY_CAP)
        return OCK_E_PARAM;
    ((Out_OCK_RegistryGetValueParams *)out)->nValue = sim(c)->registry[p->nNo];
    return OCK_OK;
}

OCK_HANDLER(OCK_RegistryGetVersion, registry_get_version)
{
    ((Out_OCK_RegistryGetVersionParams *)out)->nValue = registry(c)->version;
    return OCK_OK;
}

OCK_HANDLER(OCK_RegistryExport, registry_export)
{
    return sim_table_export(((In_OCK_RegistryExportParams *)in)->lpszFilename, sim(c)->registry, REGISTRY_CAP);
}

OCK_HANDLER(OCK_RegistryImport, registry_import)
{
    return sim_table_import(c, ((In_OCK_RegistryImportParams *)in)->lpszFilename, registry_put);
}
