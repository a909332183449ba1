/*
 * Stand-in for the Windows Native Wifi API (wlanapi.dll): the Windows layouts of the
 * structures it hands out, and UTF-16 helpers, shared by wlanapi.c and the netsh stand-in.
 * Not Windows' header: written from the library's calls and the published layouts.
 */
#ifndef WLANAPI_STANDIN_H
#define WLANAPI_STANDIN_H

#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INVALID_PARAMETER 87
#define ERROR_ALREADY_EXISTS 183
#define ERROR_SERVICE_NOT_ACTIVE 1062
#define ERROR_NOT_FOUND 1168
#define ERROR_BAD_PROFILE 1206
#define ERROR_INVALID_STATE 5023

typedef uint16_t WCHAR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint32_t uSSIDLength; uint8_t ucSSID[32]; } DOT11_SSID;

typedef struct { GUID InterfaceGuid; WCHAR strInterfaceDescription[256]; uint32_t isState; } WLAN_INTERFACE_INFO;
typedef struct { uint32_t dwNumberOfItems, dwIndex; WLAN_INTERFACE_INFO InterfaceInfo[]; } WLAN_INTERFACE_INFO_LIST;

/* Declared here for the netsh stand-in, which calls the library like any client. */
uint32_t WlanOpenHandle(uint32_t version, void *reserved, uint32_t *negotiated, void **handle);
uint32_t WlanCloseHandle(void *handle, void *reserved);
void WlanFreeMemory(void *memory);
uint32_t WlanEnumInterfaces(void *handle, void *reserved, WLAN_INTERFACE_INFO_LIST **list);
uint32_t WlanSetProfile(void *handle, const GUID *guid, uint32_t flags, const WCHAR *xml,
                        const WCHAR *security, int32_t overwrite, void *reserved, uint32_t *reason);
uint32_t WlanDeleteProfile(void *handle, const GUID *guid, const WCHAR *name, void *reserved);

/* UTF-8 text from a NUL-terminated UTF-16 string; the caller frees it. */
static inline char *utf16_to_utf8(const WCHAR *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xF0 | (c >> 18); *o++ = 0x80 | ((c >> 12) & 0x3F); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    return out;
}

/* UTF-16 from UTF-8 text into out, at most max units with the NUL; returns the units written. */
static inline size_t utf8_to_utf16(const char *s, WCHAR *out, size_t max)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t n = 0;
    while (*p && n + 2 < max) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more == 3 ? 0x07 : more == 2 ? 0x0F : more == 1 ? 0x1F : 0x7F;
        while (more-- > 0 && (*p & 0xC0) == 0x80) c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) { c -= 0x10000; out[n++] = 0xD800 + (c >> 10); out[n++] = 0xDC00 + (c & 0x3FF); }
        else out[n++] = (WCHAR)c;
    }
    out[n] = 0;
    return n;
}

/* A UTF-16 copy of UTF-8 text; the caller frees it. */
static inline WCHAR *utf8_to_utf16_alloc(const char *s)
{
    size_t max = strlen(s) + 2;
    WCHAR *out = malloc(max * sizeof(WCHAR));
    utf8_to_utf16(s, out, max);
    return out;
}

#endif
