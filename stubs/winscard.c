/*
 * Stand-in for WinSCard.dll, Windows' PC/SC API, with the Windows form of the calls that SmartCard.cs
 * imports (32-bit DWORDs, UTF-16 strings, the W names). It has one reader; the reader holds a card when
 * PELBEZA_CARD names a card file, whose lines are a command APDU and the card's answer, in hex.
 * Any other command answers 6D00. Lines starting with '#' are comments.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef int32_t LONG;
typedef uint32_t DWORD;
typedef uintptr_t SCARDHANDLE;

#define SCARD_S_SUCCESS 0
#define SCARD_E_INSUFFICIENT_BUFFER ((LONG)0x80100008)
#define SCARD_E_UNKNOWN_READER ((LONG)0x80100009)
#define SCARD_E_NO_SMARTCARD ((LONG)0x8010000C)
#define SCARD_STATE_CHANGED 0x2
#define SCARD_STATE_UNKNOWN 0x4
#define SCARD_STATE_EMPTY 0x10
#define SCARD_STATE_PRESENT 0x20
#define SCARD_PROTOCOL_T0 1
#define SCARD_PROTOCOL_T1 2

typedef struct
{
    const uint16_t *szReader;
    void *pvUserData;
    DWORD dwCurrentState;
    DWORD dwEventState;
    DWORD cbAtr;
    unsigned char rgbAtr[36];
} SCARD_READERSTATEW;

typedef struct
{
    DWORD dwProtocol;
    DWORD cbPciLength;
} SCARD_IO_REQUEST;

static const char reader[] = "PELBEZA Virtual Reader 0";

static const char *card(void)
{
    const char *path = getenv("PELBEZA_CARD");
    return path != NULL && *path != '\0' ? path : NULL;
}

static int is_reader(const uint16_t *name)
{
    size_t i;
    for (i = 0; i < sizeof(reader); i++)
        if (name == NULL || name[i] != (uint16_t)reader[i]) return 0;
    return 1;
}

LONG SCardEstablishContext(DWORD scope, const void *reserved1, const void *reserved2, SCARDHANDLE *context)
{
    *context = 1;
    return SCARD_S_SUCCESS;
}

LONG SCardReleaseContext(SCARDHANDLE context)
{
    return SCARD_S_SUCCESS;
}

LONG SCardListReadersW(SCARDHANDLE context, const uint16_t *groups, uint16_t *readers, DWORD *length)
{
    size_t i, needed = sizeof(reader) + 1;
    if (readers != NULL)
    {
        if (*length < needed) return SCARD_E_INSUFFICIENT_BUFFER;
        for (i = 0; i < sizeof(reader); i++) readers[i] = (uint16_t)reader[i];
        readers[sizeof(reader)] = 0;
    }
    *length = needed;
    return SCARD_S_SUCCESS;
}

LONG SCardGetStatusChangeW(SCARDHANDLE context, DWORD timeout, SCARD_READERSTATEW *states, DWORD count)
{
    DWORD i;
    for (i = 0; i < count; i++)
    {
        states[i].cbAtr = 0;
        if (!is_reader(states[i].szReader))
            states[i].dwEventState = SCARD_STATE_UNKNOWN;
        else
            states[i].dwEventState = SCARD_STATE_CHANGED | (card() != NULL ? SCARD_STATE_PRESENT : SCARD_STATE_EMPTY);
    }
    return SCARD_S_SUCCESS;
}

LONG SCardConnectW(SCARDHANDLE context, const uint16_t *name, DWORD share, DWORD protocols, SCARDHANDLE *card_handle, DWORD *active)
{
    if (!is_reader(name)) return SCARD_E_UNKNOWN_READER;
    if (card() == NULL) return SCARD_E_NO_SMARTCARD;
    *card_handle = 1;
    *active = (protocols & SCARD_PROTOCOL_T1) ? SCARD_PROTOCOL_T1 : SCARD_PROTOCOL_T0;
    return SCARD_S_SUCCESS;
}

LONG SCardReconnect(SCARDHANDLE card_handle, DWORD share, DWORD protocols, DWORD init, DWORD *active)
{
    if (card() == NULL) return SCARD_E_NO_SMARTCARD;
    *active = (protocols & SCARD_PROTOCOL_T1) ? SCARD_PROTOCOL_T1 : SCARD_PROTOCOL_T0;
    return SCARD_S_SUCCESS;
}

LONG SCardDisconnect(SCARDHANDLE card_handle, DWORD disposition)
{
    return SCARD_S_SUCCESS;
}

LONG SCardTransmit(SCARDHANDLE card_handle, const SCARD_IO_REQUEST *send_pci, const unsigned char *send, DWORD send_length,
                   SCARD_IO_REQUEST *recv_pci, unsigned char *recv, DWORD *recv_length)
{
    char command[2 * 261 + 1] = "", line[1200], apdu[600], answer[600] = "6D00";
    DWORD i, n;
    FILE *f;

    if (card() == NULL) return SCARD_E_NO_SMARTCARD;
    for (i = 0; i < send_length && i < 261; i++) sprintf(command + 2 * i, "%02X", send[i]);
    f = fopen(card(), "r");
    while (f != NULL && fgets(line, sizeof(line), f) != NULL)
    {
        if (line[0] != '#' && sscanf(line, "%599s %599s", apdu, answer) == 2 && strcasecmp(apdu, command) == 0) break;
        strcpy(answer, "6D00");
    }
    if (f != NULL) fclose(f);

    n = strlen(answer) / 2;
    if (*recv_length < n) return SCARD_E_INSUFFICIENT_BUFFER;
    for (i = 0; i < n; i++)
    {
        unsigned int b;
        sscanf(answer + 2 * i, "%2x", &b);
        recv[i] = (unsigned char)b;
    }
    *recv_length = n;
    return SCARD_S_SUCCESS;
}
