/*
 * Stand-in for OCUser.dll's HugeFile_Export (part of the OCAPI.dll stand-in, see ctrl.h): copies
 * the file a block at a time and calls the progress callback, when there is one, after each
 * block with the file's size and the bytes copied so far.
 */
#include "ctrl.h"
#include <stdio.h>
#include <stdlib.h>

#define HUGEFILE_BLOCK 65536

typedef void (*progress_fn)(int64_t nFileSize, int64_t nBytesTransferred);

int HugeFile_Export(const uint16_t *source, const uint16_t *destination, progress_fn fn)
{
    char *s = u16_to_utf8(source), *d = u16_to_utf8(destination), *buf = malloc(HUGEFILE_BLOCK);
    FILE *in = fopen(s, "rb"), *out = in ? fopen(d, "wb") : NULL;
    int64_t size = 0, done = 0;
    size_t n;
    int hr = OCK_E_FAIL;
    free(s);
    free(d);
    if (out) {
        fseek(in, 0, SEEK_END);
        size = ftell(in);
        rewind(in);
        while ((n = fread(buf, 1, HUGEFILE_BLOCK, in)) > 0 && fwrite(buf, 1, n, out) == n) {
            done += (int64_t)n;
            if (fn)
                fn(size, done);
        }
        hr = fclose(out) == 0 && done == size ? OCK_OK : OCK_E_FAIL;
    }
    if (in)
        fclose(in);
    free(buf);
    return hr;
}
