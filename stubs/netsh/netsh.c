/*
 * Stand-in for Windows' netsh.exe, for machines without one: a console program named netsh
 * that does the "wlan" commands the library runs, through the Native Wifi stand-in
 * (libwlanapi.so), so that it works on the same folder and state as the library:
 *   netsh wlan add profile filename=FILE [interface=NAME]
 *   netsh wlan delete profile name=NAME [interface=NAME]
 * Without interface=, every interface. Exits 0 on success, 1 on failure, as netsh does.
 */
#include "../wlanapi/wlanapi.h"

#include <stdio.h>
#include <strings.h>

static const char *argument(int argc, char **argv, const char *key)
{
    size_t n = strlen(key);
    for (int k = 4; k < argc; k++)
        if (strncasecmp(argv[k], key, n) == 0 && argv[k][n] == '=') return argv[k] + n + 1;
    return NULL;
}

int main(int argc, char **argv)
{
    int add = argc > 3 && strcasecmp(argv[1], "wlan") == 0 && strcasecmp(argv[2], "add") == 0;
    int delete = argc > 3 && strcasecmp(argv[1], "wlan") == 0 && strcasecmp(argv[2], "delete") == 0;
    const char *file = argument(argc, argv, "filename"), *name = argument(argc, argv, "name");
    const char *interface = argument(argc, argv, "interface");
    if ((!(add && file) && !(delete && name)) || strcasecmp(argv[3], "profile") != 0) {
        fprintf(stderr, "The following command was not found or is not supported here.\n");
        return 1;
    }

    WCHAR *text = NULL;
    if (add) {
        FILE *f = fopen(file, "rb");
        char *xml = NULL;
        size_t length = 0;
        if (!f || getdelim(&xml, &length, '\0', f) < 0) {
            fprintf(stderr, "The system cannot find the file specified.\n");
            return 1;
        }
        fclose(f);
        text = utf8_to_utf16_alloc(xml);
        free(xml);
    }

    void *handle;
    uint32_t version, reason, result;
    WLAN_INTERFACE_INFO_LIST *list;
    if ((result = WlanOpenHandle(2, NULL, &version, &handle)) != 0 || (result = WlanEnumInterfaces(handle, NULL, &list)) != 0) {
        fprintf(stderr, "The Wireless AutoConfig Service (wlansvc) is not running. (%u)\n", result);
        return 1;
    }

    WCHAR *wanted = delete ? utf8_to_utf16_alloc(name) : NULL;
    int done = 0, matched = 0;
    for (uint32_t k = 0; k < list->dwNumberOfItems; k++) {
        char *desc = utf16_to_utf8(list->InterfaceInfo[k].strInterfaceDescription);
        if (!interface || strcmp(interface, desc) == 0) {
            matched++;
            result = add ? WlanSetProfile(handle, &list->InterfaceInfo[k].InterfaceGuid, 0, text, NULL, 1, NULL, &reason)
                         : WlanDeleteProfile(handle, &list->InterfaceInfo[k].InterfaceGuid, wanted, NULL);
            if (result == 0) {
                done++;
                printf(add ? "Profile is added on interface %s.\n" : "Profile \"%s\" is deleted from interface \"%s\".\n",
                       add ? desc : name, desc);
            } else if (add) {
                fprintf(stderr, "Profile format error on interface %s. (%u)\n", desc, result);
            }
        }
        free(desc);
    }
    if (!matched) fprintf(stderr, "There is no such wireless interface on the system.\n");
    else if (delete && !done) fprintf(stderr, "Profile \"%s\" is not found on any interface.\n", name);

    free(text);
    free(wanted);
    WlanFreeMemory(list);
    WlanCloseHandle(handle, NULL);
    return done ? 0 : 1;
}
