/*
 * Stand-in for the controller's cryptology key (NcSetCryptologyKey, NcGetDesKey) and OCUser.dll's
 * OCUser_DesFileToBuff (part of the OCAPI.dll stand-in, see ctrl.h). Files are decrypted with
 * plain single DES in ECB mode and PKCS#5 padding, by Debian's libcrypto (OpenSSL's DES_*
 * functions); the key is the caller's key text, its first 8 characters as bytes, zero-padded,
 * with each character i of the controller's key (NcGetDesKey) XORed into byte i % 8 one bit up
 * (DES skips each byte's lowest bit), so a file decrypts only with both keys it was made for.
 */
#define OPENSSL_SUPPRESS_DEPRECATED
#include "ock_params.h"
#include "sim.h"
#include <openssl/des.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    uint16_t key[257];
} crypto_t;

static crypto_t *crypto(ctrl_t *c) { return ctrl_ext(c, "crypto", sizeof(crypto_t), NULL); }

OCK_HANDLER(OCK_NcSetCryptologyKey, crypto_set_key)
{
    u16cpy(crypto(c)->key, ((In_OCK_NcSetCryptologyKeyParams *)in)->lpszKeyValue, 257);
    return OCK_OK;
}

/* The key set last, cut to the nCount characters asked for. */
OCK_HANDLER(OCK_NcGetDesKey, crypto_get_des_key)
{
    int n = ((In_OCK_GetDesKey *)in)->nCount;
    u16cpy(((Out_OCK_GetDesKey *)out)->lpKey, crypto(c)->key, (size_t)(n < 0 ? 0 : n >= 11 ? 11 : n + 1));
    return OCK_OK;
}

/* Decrypts FileName into buff (room for *len bytes) and sets *len to the plain text's length. */
int OCUser_DesFileToBuff(const uint16_t *fileName, uint8_t *buff, uint64_t *len, const uint16_t *key, const uint16_t *transKey)
{
    char *name = u16_to_utf8(fileName);
    FILE *f = fopen(name, "rb");
    DES_cblock k = { 0 };
    DES_key_schedule ks;
    long size, i;
    uint8_t *data, pad;
    int hr = OCK_E_FAIL;
    free(name);
    if (!f)
        return OCK_E_FAIL;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    rewind(f);
    data = malloc(size > 0 ? (size_t)size : 1);
    if (size > 0 && size % 8 == 0 && (uint64_t)size <= *len && fread(data, 1, (size_t)size, f) == (size_t)size) {
        for (i = 0; i < 8 && key && key[i]; i++)
            k[i] = (uint8_t)key[i];
        for (i = 0; transKey && transKey[i]; i++)
            k[i % 8] ^= (uint8_t)(transKey[i] << 1);
        DES_set_key_unchecked(&k, &ks);
        for (i = 0; i < size; i += 8)
            DES_ecb_encrypt((const_DES_cblock *)(data + i), (DES_cblock *)(data + i), &ks, DES_DECRYPT);
        pad = data[size - 1];
        for (i = 1; pad >= 1 && pad <= 8 && i <= pad && data[size - i] == pad; i++)
            ;
        if (pad >= 1 && pad <= 8 && i > pad) {
            memcpy(buff, data, (size_t)(size - pad));
            *len = (uint64_t)(size - pad);
            hr = OCK_OK;
        }
    }
    if (hr != OCK_OK)
        *len = 0;
    free(data);
    fclose(f);
    return hr;
}
