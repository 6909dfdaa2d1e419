/*
 * Shared by the TCP link part of the OCAPI.dll stand-in (tcp.c, transfer.c): the result codes
 * the link calls answer with (OcApiTCP.TErrorCode).
 */
#ifndef OCAPI_TCP_H
#define OCAPI_TCP_H

#define TERR_OK 0x0000
#define TERR_UNKNOWN 0x0001
#define TERR_USER_CANCEL 0x0007
#define TERR_FILE_IO 0x0008
#define TERR_INVALID_ADDRESS 0x0010
#define TERR_INVALID_PARAMETER 0x0020
#define TERR_NOT_CONNECTED 0x0600

#endif
