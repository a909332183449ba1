/*
 * Stand-in for the Windows Native Wifi service and its adapters (wlanapi.dll), for machines
 * without one. Built as libwlanapi.so, so that the library's own [DllImport("wlanapi")] loads
 * it; it exports only the functions the library calls, with Windows' layouts and error codes.
 * Not Windows' code: every answer is computed from the folder named by WLANAPI_STUB_DIR.
 *
 * Input, one item a line:
 *   interfaces  GUID MODE DESCRIPTION       MODE: the vendor extension's, none, client or host
 *   networks    BSSID FREQ_KHZ QUALITY AUTH CIPHER RATES SSID
 *               AUTH: open shared wpa wpapsk wpa2 wpa2psk; CIPHER: none wep40 tkip ccmp wep104 wep;
 *               RATES: Mbps, comma separated; QUALITY: 0 to 100
 * Kept here, so that other processes (the netsh stand-in) see the same:
 *   state-GUID     RADIO POWER BSSID PROFILE   (BSSID "-" while disconnected)
 *   profiles-GUID  the profiles in preference order: "FLAGS NAMELEN XMLLEN\n" NAME XML "\n"
 *   events         the notifications sent: SOURCE CODE GUID DATA-IN-HEX
 *   lock           taken around every call
 */
#include "wlanapi.h"

#include <fcntl.h>
#include <pthread.h>
#include <stdio.h>
#include <strings.h>
#include <sys/file.h>
#include <unistd.h>

#define MAX_ITEMS 64
#define SOURCE_ACM 0x08
#define SOURCE_MSM 0x10
#define ACM_SCAN_COMPLETE 7
#define ACM_SCAN_FAIL 8
#define ACM_CONNECTION_START 9
#define ACM_CONNECTION_COMPLETE 10
#define ACM_CONNECTION_ATTEMPT_FAIL 11
#define ACM_INTERFACE_ARRIVAL 13
#define ACM_INTERFACE_REMOVAL 14
#define ACM_PROFILE_CHANGE 15
#define ACM_PROFILE_NAME_CHANGE 16
#define ACM_DISCONNECTING 20
#define ACM_DISCONNECTED 21
#define MSM_ASSOCIATING 1
#define MSM_ASSOCIATED 2
#define MSM_AUTHENTICATING 3
#define MSM_CONNECTED 4
#define MSM_RADIO_STATE_CHANGE 7
#define OPCODE_RADIO_STATE 4
#define OPCODE_INTERFACE_STATE 6
#define OPCODE_CURRENT_CONNECTION 7
#define OPCODE_CHANNEL_NUMBER 8
#define OPCODE_IHV_POWER 0x30000000
#define IHV_QUERY_MODE 1
#define IHV_WPS_PIN 2

typedef struct {
    uint32_t state, mode;
    WCHAR profile[256];
    DOT11_SSID ssid;
    int32_t bssType;
    uint8_t bssid[6];
    uint32_t phy, phyIndex, quality, rxRate, txRate;
    int32_t security, oneX, auth, cipher;
} WLAN_CONNECTION_ATTRIBUTES;

typedef struct { uint32_t phyIndex, software, hardware; } WLAN_PHY_RADIO_STATE;
typedef struct { uint32_t numberOfPhys; WLAN_PHY_RADIO_STATE phy[64]; } WLAN_RADIO_STATE;

typedef struct {
    DOT11_SSID ssid;
    uint32_t phyId;
    uint8_t bssid[6];
    int32_t bssType, phy, rssi;
    uint32_t linkQuality;
    uint8_t inRegDomain;
    uint16_t beaconPeriod;
    uint64_t timestamp, hostTimestamp;
    uint16_t capability;
    uint32_t centerFrequency, rateSetLength;
    uint16_t rateSet[126];
    uint32_t ieOffset, ieSize;
} WLAN_BSS_ENTRY;
typedef struct { uint32_t totalSize, numberOfItems; WLAN_BSS_ENTRY entries[]; } WLAN_BSS_LIST;

typedef struct {
    WCHAR profile[256];
    DOT11_SSID ssid;
    int32_t bssType;
    uint32_t numberOfBssids;
    int32_t connectable;
    uint32_t notConnectableReason, numberOfPhyTypes;
    int32_t phyTypes[8], morePhyTypes;
    uint32_t signalQuality;
    int32_t security, auth, cipher;
    uint32_t flags, reserved;
} WLAN_AVAILABLE_NETWORK;
typedef struct { uint32_t numberOfItems, index; WLAN_AVAILABLE_NETWORK network[]; } WLAN_AVAILABLE_NETWORK_LIST;

typedef struct {
    int32_t mode;
    const WCHAR *profile;
    DOT11_SSID *ssid;
    void *bssids;
    int32_t bssType;
    uint32_t flags;
} WLAN_CONNECTION_PARAMETERS;

/* The start of WLAN_CONNECTION_NOTIFICATION_DATA (ACM) and WLAN_MSM_NOTIFICATION_DATA (MSM). */
typedef struct { uint32_t mode; WCHAR profile[256]; DOT11_SSID ssid; int32_t bssType; } CONNECTION_PREFIX;
typedef struct { CONNECTION_PREFIX c; int32_t security; uint32_t reason, flags; WCHAR xml[1]; } WLAN_CONNECTION_NOTIFICATION_DATA;
typedef struct { CONNECTION_PREFIX c; uint8_t peer[6]; int32_t security, firstPeer, lastPeer; uint32_t reason; } WLAN_MSM_NOTIFICATION_DATA;

typedef struct { uint32_t source, code; GUID guid; uint32_t size; void *data; } WLAN_NOTIFICATION_DATA;
typedef void (*WLAN_NOTIFICATION_CALLBACK)(WLAN_NOTIFICATION_DATA *, void *);

_Static_assert(sizeof(WLAN_INTERFACE_INFO) == 532, "WLAN_INTERFACE_INFO");
_Static_assert(sizeof(WLAN_CONNECTION_ATTRIBUTES) == 604, "WLAN_CONNECTION_ATTRIBUTES");
_Static_assert(sizeof(WLAN_BSS_ENTRY) == 360, "WLAN_BSS_ENTRY");
_Static_assert(sizeof(WLAN_AVAILABLE_NETWORK) == 628, "WLAN_AVAILABLE_NETWORK");

typedef struct { GUID guid; char text[40]; int mode; char desc[256]; } iface_t;   /* mode: 0 none, 1 host, 2 client */
typedef struct { uint8_t bssid[6]; uint32_t freq, quality; int auth, cipher, rates; uint16_t rate[126]; char ssid[33]; } net_t;
typedef struct { int radio; uint32_t power; int connected; uint8_t bssid[6]; char profile[512]; } state_t;
typedef struct { uint32_t flags; char *name, *xml; } profile_t;
typedef struct { int n; profile_t p[MAX_ITEMS]; } profiles_t;

typedef struct {
    pthread_t thread;
    int watching;
    volatile int stop;
    uint32_t sources;
    WLAN_NOTIFICATION_CALLBACK callback;
    void *context;
    long offset;
    int known;
    iface_t knownIfaces[MAX_ITEMS];
} handle_t;

static const char *AUTHS[] = { "", "open", "shared", "wpa", "wpapsk", "", "wpa2", "wpa2psk", NULL };
static const char *CIPHERS[] = { "none", "wep40", "tkip", "", "ccmp", "wep104", NULL };

static int path_of(char *buf, const char *name, const char *guid)
{
    const char *dir = getenv("WLANAPI_STUB_DIR");
    if (!dir) return 0;
    snprintf(buf, 1024, "%s/%s%s", dir, name, guid ? guid : "");
    return 1;
}

static int lock_folder(void)
{
    char path[1024];
    if (!path_of(path, "lock", NULL)) return -1;
    int fd = open(path, O_RDWR | O_CREAT, 0644);
    if (fd >= 0) flock(fd, LOCK_EX);
    return fd;
}

static void unlock_folder(int fd)
{
    if (fd >= 0) close(fd);
}

static void guid_text(const GUID *g, char *out)
{
    sprintf(out, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x", g->d1, g->d2, g->d3,
            g->d4[0], g->d4[1], g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
}

static int parse_guid(const char *s, GUID *g)
{
    return sscanf(s, "%8x-%4hx-%4hx-%2hhx%2hhx-%2hhx%2hhx%2hhx%2hhx%2hhx%2hhx", &g->d1, &g->d2, &g->d3,
                  &g->d4[0], &g->d4[1], &g->d4[2], &g->d4[3], &g->d4[4], &g->d4[5], &g->d4[6], &g->d4[7]) == 11;
}

static int parse_mac(const char *s, uint8_t *mac)
{
    return sscanf(s, "%2hhx%*c%2hhx%*c%2hhx%*c%2hhx%*c%2hhx%*c%2hhx", mac, mac + 1, mac + 2, mac + 3, mac + 4, mac + 5) == 6;
}

static int index_of(const char **names, const char *name)
{
    for (int i = 0; names[i]; i++)
        if (names[i][0] && strcasecmp(names[i], name) == 0) return i;
    return -1;
}

static int load_ifaces(iface_t *ifs)
{
    char path[1024], line[512], mode[16];
    int n = 0, used;
    FILE *f = path_of(path, "interfaces", NULL) ? fopen(path, "r") : NULL;
    while (f && n < MAX_ITEMS && fgets(line, sizeof line, f)) {
        iface_t *i = &ifs[n];
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%39s %15s %n", i->text, mode, &used) < 2) continue;
        if (!parse_guid(i->text, &i->guid)) continue;
        guid_text(&i->guid, i->text);
        i->mode = strcmp(mode, "host") == 0 ? 1 : strcmp(mode, "client") == 0 ? 2 : 0;
        snprintf(i->desc, sizeof i->desc, "%s", line + used);
        n++;
    }
    if (f) fclose(f);
    return n;
}

static int find_iface(const GUID *guid, iface_t *out)
{
    iface_t ifs[MAX_ITEMS];
    int n = guid ? load_ifaces(ifs) : 0;
    for (int i = 0; i < n; i++)
        if (memcmp(&ifs[i].guid, guid, sizeof(GUID)) == 0) { *out = ifs[i]; return 1; }
    return 0;
}

static int load_nets(net_t *nets)
{
    char path[1024], line[1024], mac[32], auth[16], cipher[16], rates[512];
    int n = 0, used;
    FILE *f = path_of(path, "networks", NULL) ? fopen(path, "r") : NULL;
    while (f && n < MAX_ITEMS && fgets(line, sizeof line, f)) {
        net_t *w = &nets[n];
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%31s %u %u %15s %15s %511s %n", mac, &w->freq, &w->quality, auth, cipher, rates, &used) < 6
            || !parse_mac(mac, w->bssid) || (w->auth = index_of(AUTHS, auth)) < 0) continue;
        w->cipher = strcasecmp(cipher, "wep") == 0 ? 0x101 : index_of(CIPHERS, cipher);
        if (w->cipher < 0) continue;
        w->rates = 0;
        for (char *r = strtok(rates, ","); r && w->rates < 126; r = strtok(NULL, ","))
            w->rate[w->rates++] = (uint16_t)(atof(r) * 2 + 0.5);
        snprintf(w->ssid, sizeof w->ssid, "%s", line + used);
        n++;
    }
    if (f) fclose(f);
    return n;
}

static uint32_t max_rate(const net_t *w)
{
    uint32_t m = 0;
    for (int i = 0; i < w->rates; i++)
        if (w->rate[i] > m) m = w->rate[i];
    return m / 2;
}

/* DOT11_PHY_TYPE: ofdm (a) on 5 GHz, dsss, hrdsss (b) or erp (g) on 2.4 GHz, ht (n) above 54 Mbps. */
static uint32_t phy_of(const net_t *w)
{
    uint32_t rate = max_rate(w);
    if (rate > 54) return 7;
    if (w->freq > 5000000) return 4;
    return rate > 11 ? 6 : rate > 2 ? 5 : 2;
}

static uint32_t channel_of(const net_t *w)
{
    uint32_t mhz = w->freq / 1000;
    if (mhz == 2484) return 14;
    return mhz < 5000 ? (mhz - 2407) / 5 : (mhz - 5000) / 5;
}

static void ssid_of(const char *s, DOT11_SSID *ssid)
{
    memset(ssid, 0, sizeof *ssid);
    ssid->uSSIDLength = strlen(s) > 32 ? 32 : strlen(s);
    memcpy(ssid->ucSSID, s, ssid->uSSIDLength);
}

static void load_state(const iface_t *i, state_t *s)
{
    char path[1024], mac[32] = "-", line[1024];
    FILE *f = path_of(path, "state-", i->text) ? fopen(path, "r") : NULL;
    memset(s, 0, sizeof *s);
    s->radio = 1;
    if (f && fgets(line, sizeof line, f)) {
        int used = 0;
        line[strcspn(line, "\r\n")] = 0;
        sscanf(line, "%d %u %31s %n", &s->radio, &s->power, mac, &used);
        s->connected = parse_mac(mac, s->bssid);
        if (used) snprintf(s->profile, sizeof s->profile, "%s", line + used);
    }
    if (f) fclose(f);
}

static void save_state(const iface_t *i, const state_t *s)
{
    char path[1024], mac[32] = "-";
    if (!path_of(path, "state-", i->text)) return;
    if (s->connected)
        sprintf(mac, "%02x-%02x-%02x-%02x-%02x-%02x", s->bssid[0], s->bssid[1], s->bssid[2], s->bssid[3], s->bssid[4], s->bssid[5]);
    FILE *f = fopen(path, "w");
    if (f) { fprintf(f, "%d %u %s %s\n", s->radio, s->power, mac, s->profile); fclose(f); }
}

/* The network the interface is connected to: none while the radio is off or the BSS is out of range. */
static int connected_net(const state_t *s, net_t *out)
{
    net_t nets[MAX_ITEMS];
    int n = s->connected && s->radio ? load_nets(nets) : 0;
    for (int i = 0; i < n; i++)
        if (memcmp(nets[i].bssid, s->bssid, 6) == 0) { *out = nets[i]; return 1; }
    return 0;
}

static void load_profiles(const iface_t *i, profiles_t *ps)
{
    char path[1024];
    uint32_t flags;
    size_t nameLength, xmlLength;
    FILE *f = path_of(path, "profiles-", i->text) ? fopen(path, "r") : NULL;
    ps->n = 0;
    while (f && ps->n < MAX_ITEMS && fscanf(f, "%u %zu %zu", &flags, &nameLength, &xmlLength) == 3 && fgetc(f) == '\n') {
        profile_t *p = &ps->p[ps->n++];
        p->flags = flags;
        p->name = calloc(nameLength + 1, 1);
        p->xml = calloc(xmlLength + 1, 1);
        if (fread(p->name, 1, nameLength, f) != nameLength || fread(p->xml, 1, xmlLength, f) != xmlLength) break;
        fgetc(f);
    }
    if (f) fclose(f);
}

static void save_profiles(const iface_t *i, profiles_t *ps)
{
    char path[1024];
    FILE *f = path_of(path, "profiles-", i->text) ? fopen(path, "w") : NULL;
    for (int k = 0; k < ps->n; k++) {
        if (f) fprintf(f, "%u %zu %zu\n%s%s\n", ps->p[k].flags, strlen(ps->p[k].name), strlen(ps->p[k].xml), ps->p[k].name, ps->p[k].xml);
    }
    if (f) fclose(f);
}

static void free_profiles(profiles_t *ps)
{
    for (int k = 0; k < ps->n; k++) { free(ps->p[k].name); free(ps->p[k].xml); }
    ps->n = 0;
}

static int find_profile(profiles_t *ps, const char *name)
{
    for (int k = 0; k < ps->n; k++)
        if (strcmp(ps->p[k].name, name) == 0) return k;
    return -1;
}

/* Loads the interface's profiles and finds the one named; -1 when it is not there. */
static int load_and_find(const iface_t *i, profiles_t *ps, const WCHAR *name)
{
    char *wanted = utf16_to_utf8(name);
    load_profiles(i, ps);
    int k = find_profile(ps, wanted);
    free(wanted);
    return k;
}

/* The text of the first <tag> element after from, with XML's five entities undone; NULL without one. */
static char *element_text(const char *xml, const char *from, const char *tag)
{
    char open[64], close[64];
    sprintf(open, "<%s>", tag);
    sprintf(close, "</%s>", tag);
    const char *start = from ? strstr(xml, from) : xml;
    start = start ? strstr(start, open) : NULL;
    const char *end = start ? strstr(start, close) : NULL;
    if (!end) return NULL;
    start += strlen(open);
    char *out = calloc(end - start + 1, 1), *o = out;
    static const char *ENTITIES[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" }, { "&quot;", "\"" }, { "&apos;", "'" } };
    while (start < end) {
        int k = 0;
        while (k < 5 && strncmp(start, ENTITIES[k][0], strlen(ENTITIES[k][0])) != 0) k++;
        if (k < 5) { *o++ = ENTITIES[k][1][0]; start += strlen(ENTITIES[k][0]); }
        else *o++ = *start++;
    }
    return out;
}

static void append_escaped(char *o, const char *s)
{
    for (o += strlen(o); *s; s++) {
        const char *e = *s == '&' ? "&amp;" : *s == '<' ? "&lt;" : *s == '>' ? "&gt;" : *s == '"' ? "&quot;" : *s == '\'' ? "&apos;" : NULL;
        if (e) { strcpy(o, e); o += strlen(e); }
        else *o++ = *s;
    }
    *o = 0;
}

static void notify(uint32_t source, uint32_t code, const iface_t *i, const void *data, size_t size)
{
    char path[1024];
    FILE *f = path_of(path, "events", NULL) ? fopen(path, "a") : NULL;
    if (!f) return;
    fprintf(f, "%u %u %s ", source, code, i->text);
    for (size_t k = 0; k < size; k++) fprintf(f, "%02x", ((const uint8_t *)data)[k]);
    fputc('\n', f);
    fclose(f);
}

/* A connection notification: WLAN_CONNECTION_NOTIFICATION_DATA from ACM, WLAN_MSM_NOTIFICATION_DATA from MSM. */
static void notify_connection(uint32_t source, uint32_t code, const iface_t *i, const char *profile, const char *ssid)
{
    union { WLAN_CONNECTION_NOTIFICATION_DATA acm; WLAN_MSM_NOTIFICATION_DATA msm; } data;
    memset(&data, 0, sizeof data);
    utf8_to_utf16(profile, data.acm.c.profile, 256);
    ssid_of(ssid, &data.acm.c.ssid);
    data.acm.c.bssType = 1;
    notify(source, code, i, &data, source == SOURCE_ACM ? sizeof data.acm : sizeof data.msm);
}

static void drop_connection(const iface_t *i, state_t *s)
{
    net_t net;
    char ssid[33] = "";
    if (!s->connected) return;
    if (connected_net(s, &net)) strcpy(ssid, net.ssid);
    notify_connection(SOURCE_ACM, ACM_DISCONNECTING, i, s->profile, ssid);
    s->connected = 0;
    notify_connection(SOURCE_ACM, ACM_DISCONNECTED, i, s->profile, ssid);
    s->profile[0] = 0;
}

/* Looks up the handle and the interface, and takes the folder's lock; returns an error code. */
static uint32_t begin(void *handle, const GUID *guid, iface_t *i, int *fd)
{
    *fd = -1;
    if (!handle) return ERROR_INVALID_HANDLE;
    if (!getenv("WLANAPI_STUB_DIR")) return ERROR_SERVICE_NOT_ACTIVE;
    *fd = lock_folder();
    if (guid && !find_iface(guid, i)) { unlock_folder(*fd); *fd = -1; return ERROR_INVALID_PARAMETER; }
    return ERROR_SUCCESS;
}

static uint32_t end(int fd, uint32_t result)
{
    unlock_folder(fd);
    return result;
}

uint32_t WlanOpenHandle(uint32_t version, void *reserved, uint32_t *negotiated, void **handle)
{
    if (!handle || reserved) return ERROR_INVALID_PARAMETER;
    if (!getenv("WLANAPI_STUB_DIR")) return ERROR_SERVICE_NOT_ACTIVE;
    if (negotiated) *negotiated = version < 2 ? 1 : 2;
    *handle = calloc(1, sizeof(handle_t));
    return *handle ? ERROR_SUCCESS : ERROR_NOT_ENOUGH_MEMORY;
}

static void stop_watching(handle_t *h)
{
    if (!h->watching) return;
    h->stop = 1;
    if (!pthread_equal(pthread_self(), h->thread)) pthread_join(h->thread, NULL);
    else pthread_detach(h->thread);
    h->watching = 0;
}

uint32_t WlanCloseHandle(void *handle, void *reserved)
{
    (void)reserved;
    if (!handle) return ERROR_INVALID_HANDLE;
    stop_watching(handle);
    free(handle);
    return ERROR_SUCCESS;
}

void WlanFreeMemory(void *memory)
{
    free(memory);
}

uint32_t WlanEnumInterfaces(void *handle, void *reserved, WLAN_INTERFACE_INFO_LIST **list)
{
    iface_t ifs[MAX_ITEMS];
    int fd;
    uint32_t result = begin(handle, NULL, NULL, &fd);
    if (result || !list || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    int n = load_ifaces(ifs);
    *list = calloc(1, sizeof(WLAN_INTERFACE_INFO_LIST) + n * sizeof(WLAN_INTERFACE_INFO));
    (*list)->dwNumberOfItems = n;
    for (int k = 0; k < n; k++) {
        state_t s;
        net_t net;
        load_state(&ifs[k], &s);
        (*list)->InterfaceInfo[k].InterfaceGuid = ifs[k].guid;
        utf8_to_utf16(ifs[k].desc, (*list)->InterfaceInfo[k].strInterfaceDescription, 256);
        (*list)->InterfaceInfo[k].isState = connected_net(&s, &net) ? 1 : 4;
    }
    return end(fd, ERROR_SUCCESS);
}

static void *copy_of(const void *data, size_t size)
{
    void *out = malloc(size);
    memcpy(out, data, size);
    return out;
}

uint32_t WlanQueryInterface(void *handle, const GUID *guid, uint32_t opcode, void *reserved, uint32_t *size, void **data, int32_t *valueType)
{
    iface_t i;
    state_t s;
    net_t net;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd), value;
    if (result || !size || !data || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    load_state(&i, &s);
    int connected = connected_net(&s, &net);
    if (valueType) *valueType = 0;
    switch (opcode) {
    case OPCODE_INTERFACE_STATE:
        value = connected ? 1 : 4;
        *data = copy_of(&value, *size = sizeof value);
        break;
    case OPCODE_RADIO_STATE: {
        WLAN_RADIO_STATE radio = { 1, { { 0, s.radio ? 1 : 2, 1 } } };
        *data = copy_of(&radio, *size = sizeof radio);
        break;
    }
    case OPCODE_CHANNEL_NUMBER:
        if (!connected) return end(fd, ERROR_INVALID_STATE);
        value = channel_of(&net);
        *data = copy_of(&value, *size = sizeof value);
        break;
    case OPCODE_CURRENT_CONNECTION: {
        if (!connected) return end(fd, ERROR_INVALID_STATE);
        WLAN_CONNECTION_ATTRIBUTES a;
        memset(&a, 0, sizeof a);
        a.state = 1;
        utf8_to_utf16(s.profile, a.profile, 256);
        ssid_of(net.ssid, &a.ssid);
        a.bssType = 1;
        memcpy(a.bssid, net.bssid, 6);
        a.phy = phy_of(&net);
        a.quality = net.quality;
        a.rxRate = a.txRate = max_rate(&net) * 1000;
        a.security = net.auth > 1 || net.cipher != 0;
        a.oneX = net.auth == 3 || net.auth == 6;
        a.auth = net.auth;
        a.cipher = net.cipher;
        *data = copy_of(&a, *size = sizeof a);
        break;
    }
    case OPCODE_IHV_POWER:
        if (i.mode == 0) return end(fd, ERROR_NOT_SUPPORTED);
        *data = copy_of(&s.power, *size = sizeof s.power);
        break;
    default:
        return end(fd, ERROR_NOT_SUPPORTED);
    }
    return end(fd, ERROR_SUCCESS);
}

uint32_t WlanSetInterface(void *handle, const GUID *guid, uint32_t opcode, uint32_t size, const void *data, void *reserved)
{
    iface_t i;
    state_t s;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || !data || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    load_state(&i, &s);
    if (opcode == OPCODE_RADIO_STATE) {
        const WLAN_PHY_RADIO_STATE *radio = data;
        if (size < sizeof *radio || radio->phyIndex != 0 || radio->software < 1 || radio->software > 2)
            return end(fd, ERROR_INVALID_PARAMETER);
        s.radio = radio->software == 1;
        WLAN_PHY_RADIO_STATE changed = { 0, radio->software, 1 };
        notify(SOURCE_MSM, MSM_RADIO_STATE_CHANGE, &i, &changed, sizeof changed);
        if (!s.radio) drop_connection(&i, &s);
    } else if (opcode == OPCODE_IHV_POWER) {
        if (i.mode == 0) return end(fd, ERROR_NOT_SUPPORTED);
        if (size < sizeof(uint32_t) || *(const uint32_t *)data > 3) return end(fd, ERROR_INVALID_PARAMETER);
        s.power = *(const uint32_t *)data;
    } else {
        return end(fd, ERROR_NOT_SUPPORTED);
    }
    save_state(&i, &s);
    return end(fd, ERROR_SUCCESS);
}

uint32_t WlanScan(void *handle, const GUID *guid, const DOT11_SSID *ssid, const void *ie, void *reserved)
{
    iface_t i;
    state_t s;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd), reason = 0x00038001;
    (void)ssid; (void)ie;
    if (result || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    load_state(&i, &s);
    if (s.radio) notify(SOURCE_ACM, ACM_SCAN_COMPLETE, &i, NULL, 0);
    else notify(SOURCE_ACM, ACM_SCAN_FAIL, &i, &reason, sizeof reason);
    return end(fd, ERROR_SUCCESS);
}

uint32_t WlanGetNetworkBssList(void *handle, const GUID *guid, const DOT11_SSID *ssid, int32_t bssType, int32_t security, void *reserved, WLAN_BSS_LIST **list)
{
    iface_t i;
    state_t s;
    net_t nets[MAX_ITEMS];
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    (void)bssType; (void)security;
    if (result || !list || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    load_state(&i, &s);
    int n = s.radio ? load_nets(nets) : 0, count = 0;
    size_t total = sizeof(WLAN_BSS_LIST) + n * sizeof(WLAN_BSS_ENTRY);
    *list = calloc(1, total);
    (*list)->totalSize = total;
    for (int k = 0; k < n; k++) {
        DOT11_SSID own;
        ssid_of(nets[k].ssid, &own);
        if (ssid && (ssid->uSSIDLength != own.uSSIDLength || memcmp(ssid->ucSSID, own.ucSSID, own.uSSIDLength) != 0)) continue;
        WLAN_BSS_ENTRY *e = &(*list)->entries[count++];
        e->ssid = own;
        memcpy(e->bssid, nets[k].bssid, 6);
        e->bssType = 1;
        e->phy = phy_of(&nets[k]);
        e->rssi = (int32_t)nets[k].quality / 2 - 100;
        e->linkQuality = nets[k].quality;
        e->inRegDomain = 1;
        e->beaconPeriod = 100;
        e->centerFrequency = nets[k].freq;
        e->rateSetLength = nets[k].rates * sizeof(uint16_t);
        memcpy(e->rateSet, nets[k].rate, e->rateSetLength);
    }
    (*list)->numberOfItems = count;
    return end(fd, ERROR_SUCCESS);
}

uint32_t WlanGetAvailableNetworkList(void *handle, const GUID *guid, uint32_t flags, void *reserved, WLAN_AVAILABLE_NETWORK_LIST **list)
{
    iface_t i;
    state_t s;
    net_t nets[MAX_ITEMS], connected;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    (void)flags;
    if (result || !list || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    load_state(&i, &s);
    int n = s.radio ? load_nets(nets) : 0, count = 0, isConnected = connected_net(&s, &connected);
    *list = calloc(1, sizeof(WLAN_AVAILABLE_NETWORK_LIST) + n * sizeof(WLAN_AVAILABLE_NETWORK));
    for (int k = 0; k < n; k++) {
        int m = 0;
        while (m < count && strcmp((char *)(*list)->network[m].ssid.ucSSID, nets[k].ssid) != 0) m++;
        WLAN_AVAILABLE_NETWORK *a = &(*list)->network[m];
        if (m == count) {
            count++;
            ssid_of(nets[k].ssid, &a->ssid);
            a->bssType = 1;
            a->connectable = 1;
            a->numberOfPhyTypes = 1;
            a->phyTypes[0] = phy_of(&nets[k]);
            a->security = nets[k].auth > 1 || nets[k].cipher != 0;
            a->auth = nets[k].auth;
            a->cipher = nets[k].cipher;
            if (isConnected && strcmp(connected.ssid, nets[k].ssid) == 0) a->flags |= 1;   /* WLAN_AVAILABLE_NETWORK_CONNECTED */
        }
        a->numberOfBssids++;
        if (nets[k].quality > a->signalQuality) a->signalQuality = nets[k].quality;
    }
    (*list)->numberOfItems = count;
    return end(fd, ERROR_SUCCESS);
}

uint32_t WlanSetProfile(void *handle, const GUID *guid, uint32_t flags, const WCHAR *xml, const WCHAR *security, int32_t overwrite, void *reserved, uint32_t *reason)
{
    iface_t i;
    profiles_t ps;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    (void)security;
    if (result || !xml || !reason || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    *reason = 0;
    char *text = utf16_to_utf8(xml), *name = element_text(text, "<WLANProfile", "name"), *ssid = element_text(text, "<SSIDConfig>", "name");
    if (!name || !ssid || !*name) {
        *reason = 0x00080001;   /* WLAN_REASON_CODE_INVALID_PROFILE_SCHEMA */
        free(text); free(name); free(ssid);
        return end(fd, ERROR_BAD_PROFILE);
    }
    load_profiles(&i, &ps);
    int k = find_profile(&ps, name);
    if (k >= 0 && !overwrite) result = ERROR_ALREADY_EXISTS;
    else if (k < 0 && ps.n == MAX_ITEMS) result = ERROR_NOT_ENOUGH_MEMORY;
    else {
        if (k < 0) { k = ps.n++; ps.p[k].name = name; name = NULL; }
        else free(ps.p[k].xml);
        ps.p[k].flags = flags;
        ps.p[k].xml = text;
        text = NULL;
        save_profiles(&i, &ps);
        notify(SOURCE_ACM, ACM_PROFILE_CHANGE, &i, NULL, 0);
    }
    free_profiles(&ps);
    free(text); free(name); free(ssid);
    return end(fd, result);
}

uint32_t WlanGetProfile(void *handle, const GUID *guid, const WCHAR *name, void *reserved, WCHAR **xml, uint32_t *flags, uint32_t *access)
{
    iface_t i;
    profiles_t ps;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || !name || !xml || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    int k = load_and_find(&i, &ps, name);
    if (k < 0) result = ERROR_NOT_FOUND;
    else {
        *xml = utf8_to_utf16_alloc(ps.p[k].xml);
        if (flags) *flags = ps.p[k].flags;
        if (access) *access = 0x70023;   /* WLAN_READ_ACCESS | WLAN_EXECUTE_ACCESS | WLAN_WRITE_ACCESS */
    }
    free_profiles(&ps);
    return end(fd, result);
}

uint32_t WlanDeleteProfile(void *handle, const GUID *guid, const WCHAR *name, void *reserved)
{
    iface_t i;
    profiles_t ps;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || !name || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    int k = load_and_find(&i, &ps, name);
    if (k < 0) result = ERROR_NOT_FOUND;
    else {
        free(ps.p[k].name);
        free(ps.p[k].xml);
        memmove(&ps.p[k], &ps.p[k + 1], (ps.n - k - 1) * sizeof(profile_t));
        ps.n--;
        save_profiles(&i, &ps);
        notify(SOURCE_ACM, ACM_PROFILE_CHANGE, &i, NULL, 0);
    }
    free_profiles(&ps);
    return end(fd, result);
}

uint32_t WlanRenameProfile(void *handle, const GUID *guid, const WCHAR *oldName, const WCHAR *newName, void *reserved)
{
    iface_t i;
    profiles_t ps;
    state_t s;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || !oldName || !newName || !*newName || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    char *from = utf16_to_utf8(oldName), *to = utf16_to_utf8(newName);
    load_profiles(&i, &ps);
    int k = find_profile(&ps, from);
    if (k < 0) result = ERROR_NOT_FOUND;
    else if (find_profile(&ps, to) >= 0) result = ERROR_ALREADY_EXISTS;
    else {
        /* The profile's own <name> is renamed too. */
        char *xml = ps.p[k].xml, *start = strstr(xml, "<name>"), *stop = start ? strstr(start, "</name>") : NULL;
        char *renamed = calloc(strlen(xml) + strlen(to) * 6 + 16, 1);
        if (stop) {
            memcpy(renamed, xml, start + 6 - xml);
            append_escaped(renamed, to);
            strcat(renamed, stop);
        } else strcpy(renamed, xml);
        free(ps.p[k].xml);
        ps.p[k].xml = renamed;
        free(ps.p[k].name);
        ps.p[k].name = strdup(to);
        save_profiles(&i, &ps);
        load_state(&i, &s);
        if (s.connected && strcmp(s.profile, from) == 0) { snprintf(s.profile, sizeof s.profile, "%s", to); save_state(&i, &s); }
        WCHAR names[512];
        size_t used = utf8_to_utf16(from, names, 256) + 1;
        used += utf8_to_utf16(to, names + used, 256) + 1;
        notify(SOURCE_ACM, ACM_PROFILE_NAME_CHANGE, &i, names, used * sizeof(WCHAR));
    }
    free_profiles(&ps);
    free(from); free(to);
    return end(fd, result);
}

uint32_t WlanSetProfilePosition(void *handle, const GUID *guid, const WCHAR *name, uint32_t position, void *reserved)
{
    iface_t i;
    profiles_t ps;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || !name || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    int k = load_and_find(&i, &ps, name);
    if (k < 0) result = ERROR_NOT_FOUND;
    else if (position >= (uint32_t)ps.n) result = ERROR_INVALID_PARAMETER;
    else {
        profile_t moved = ps.p[k];
        memmove(&ps.p[k], &ps.p[k + 1], (ps.n - k - 1) * sizeof(profile_t));
        memmove(&ps.p[position + 1], &ps.p[position], (ps.n - 1 - position) * sizeof(profile_t));
        ps.p[position] = moved;
        save_profiles(&i, &ps);
        notify(SOURCE_ACM, ACM_PROFILE_CHANGE, &i, NULL, 0);
    }
    free_profiles(&ps);
    return end(fd, result);
}

uint32_t WlanConnect(void *handle, const GUID *guid, const WLAN_CONNECTION_PARAMETERS *parameters, void *reserved)
{
    iface_t i;
    profiles_t ps;
    state_t s;
    net_t nets[MAX_ITEMS];
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || !parameters || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    if (parameters->mode != 0 || !parameters->profile) return end(fd, ERROR_NOT_SUPPORTED);   /* profile mode only */
    char *name = utf16_to_utf8(parameters->profile);
    load_profiles(&i, &ps);
    int k = find_profile(&ps, name);
    char *ssid = k >= 0 ? element_text(ps.p[k].xml, "<SSIDConfig>", "name") : NULL;
    if (!ssid) result = ERROR_NOT_FOUND;
    else {
        load_state(&i, &s);
        notify_connection(SOURCE_ACM, ACM_CONNECTION_START, &i, name, ssid);
        int n = s.radio ? load_nets(nets) : 0, best = -1;
        for (int m = 0; m < n; m++)
            if (strcmp(nets[m].ssid, ssid) == 0 && (best < 0 || nets[m].quality > nets[best].quality)) best = m;
        if (best < 0) notify_connection(SOURCE_ACM, ACM_CONNECTION_ATTEMPT_FAIL, &i, name, ssid);
        else {
            drop_connection(&i, &s);
            notify_connection(SOURCE_MSM, MSM_ASSOCIATING, &i, name, ssid);
            notify_connection(SOURCE_MSM, MSM_ASSOCIATED, &i, name, ssid);
            if (nets[best].auth > 1) notify_connection(SOURCE_MSM, MSM_AUTHENTICATING, &i, name, ssid);
            s.connected = 1;
            memcpy(s.bssid, nets[best].bssid, 6);
            snprintf(s.profile, sizeof s.profile, "%s", name);
            save_state(&i, &s);
            notify_connection(SOURCE_MSM, MSM_CONNECTED, &i, name, ssid);
            notify_connection(SOURCE_ACM, ACM_CONNECTION_COMPLETE, &i, name, ssid);
        }
    }
    free_profiles(&ps);
    free(name); free(ssid);
    return end(fd, result);
}

uint32_t WlanDisconnect(void *handle, const GUID *guid, void *reserved)
{
    iface_t i;
    state_t s;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd);
    if (result || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    load_state(&i, &s);
    drop_connection(&i, &s);
    save_state(&i, &s);
    return end(fd, ERROR_SUCCESS);
}

/* Shows no dialog: answers for the named profile of the interface. */
uint32_t WlanUIEditProfile(uint32_t version, const WCHAR *name, const GUID *guid, void *window, int32_t page, void *reserved, uint32_t *reason)
{
    iface_t i;
    profiles_t ps;
    int fd;
    uint32_t result = begin((void *)1, guid, &i, &fd);   /* this call takes no client handle */
    (void)window; (void)page;
    if (result || version != 1 || !name || !reason || reserved) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    *reason = 0;
    if (load_and_find(&i, &ps, name) < 0) result = ERROR_NOT_FOUND;
    free_profiles(&ps);
    return end(fd, result);
}

/* The vendor driver: answers its mode, and starts WPS with a PIN of 4 digits, or of 8 with a valid checksum. */
uint32_t WlanIhvControl(void *handle, const GUID *guid, int32_t type, uint32_t inSize, const void *in, uint32_t outSize, void *out, uint32_t *returned)
{
    iface_t i;
    int fd;
    uint32_t result = begin(handle, guid, &i, &fd), request;
    if (result || type != 1 || inSize < sizeof request || !in || !returned) return end(fd, result ? result : ERROR_INVALID_PARAMETER);
    if (i.mode == 0) return end(fd, ERROR_NOT_SUPPORTED);
    memcpy(&request, in, sizeof request);
    const char *pin = (const char *)in + sizeof request;
    uint32_t digits = inSize - sizeof request, sum = 0;
    *returned = 0;
    if (request == IHV_QUERY_MODE) {
        if (outSize < sizeof(uint32_t) || !out) return end(fd, ERROR_INVALID_PARAMETER);
        memcpy(out, &i.mode, sizeof(uint32_t));
        *returned = sizeof(uint32_t);
    } else if (request == IHV_WPS_PIN) {
        if (digits != 4 && digits != 8) return end(fd, ERROR_INVALID_PARAMETER);
        for (uint32_t k = 0; k < digits; k++) {
            if (pin[k] < '0' || pin[k] > '9') return end(fd, ERROR_INVALID_PARAMETER);
            sum += (pin[k] - '0') * (k % 2 == 0 ? 3 : 1);
        }
        if (digits == 8 && sum % 10 != 0) return end(fd, ERROR_INVALID_PARAMETER);
    } else return end(fd, ERROR_NOT_SUPPORTED);
    return end(fd, ERROR_SUCCESS);
}

static void deliver(handle_t *h, uint32_t source, uint32_t code, const GUID *guid, void *data, uint32_t size)
{
    WLAN_NOTIFICATION_DATA n = { source, code, *guid, size, size ? data : NULL };
    if (h->sources & source) h->callback(&n, h->context);
}

/* Sends the notifications written to the events file since registration, and the interfaces
 * added to or removed from the list, to the handle's callback. */
static void *watch(void *arg)
{
    handle_t *h = arg;
    char path[1024];
    while (!h->stop) {
        usleep(20000);
        iface_t now[MAX_ITEMS];
        int n = load_ifaces(now);
        for (int k = 0; k < n; k++) {
            int m = 0;
            while (m < h->known && memcmp(&h->knownIfaces[m].guid, &now[k].guid, sizeof(GUID)) != 0) m++;
            if (m == h->known) deliver(h, SOURCE_ACM, ACM_INTERFACE_ARRIVAL, &now[k].guid, NULL, 0);
        }
        for (int m = 0; m < h->known; m++) {
            int k = 0;
            while (k < n && memcmp(&h->knownIfaces[m].guid, &now[k].guid, sizeof(GUID)) != 0) k++;
            if (k == n) deliver(h, SOURCE_ACM, ACM_INTERFACE_REMOVAL, &h->knownIfaces[m].guid, NULL, 0);
        }
        memcpy(h->knownIfaces, now, n * sizeof(iface_t));
        h->known = n;

        FILE *f = path_of(path, "events", NULL) ? fopen(path, "r") : NULL;
        char *line = NULL;
        size_t capacity = 0;
        ssize_t length;
        if (f && fseek(f, h->offset, SEEK_SET) == 0) {
            while (!h->stop && (length = getline(&line, &capacity, f)) > 0 && line[length - 1] == '\n') {
                uint32_t source, code;
                int used = 0;
                iface_t i;
                h->offset += length;
                if (sscanf(line, "%u %u %39s %n", &source, &code, i.text, &used) < 3) continue;
                if (!parse_guid(i.text, &i.guid)) continue;
                uint8_t data[2048];
                uint32_t size = 0;
                for (char *p = line + used; size < sizeof data && sscanf(p, "%2hhx", &data[size]) == 1; p += 2) size++;
                deliver(h, source, code, &i.guid, data, size);
            }
        }
        free(line);
        if (f) fclose(f);
    }
    return NULL;
}

uint32_t WlanRegisterNotification(void *handle, uint32_t sources, int32_t ignoreDuplicate, WLAN_NOTIFICATION_CALLBACK callback, void *context, void *reserved, uint32_t *previous)
{
    handle_t *h = handle;
    char path[1024];
    (void)ignoreDuplicate;
    if (!h) return ERROR_INVALID_HANDLE;
    if (reserved || (sources && !callback)) return ERROR_INVALID_PARAMETER;
    if (previous) *previous = h->sources;
    stop_watching(h);
    h->sources = sources;
    h->callback = callback;
    h->context = context;
    if (!sources) return ERROR_SUCCESS;

    int fd = lock_folder();
    FILE *f = path_of(path, "events", NULL) ? fopen(path, "a") : NULL;
    h->offset = f ? ftell(f) : 0;
    if (f) fclose(f);
    h->known = load_ifaces(h->knownIfaces);
    unlock_folder(fd);

    h->stop = 0;
    h->watching = pthread_create(&h->thread, NULL, watch, h) == 0;
    return h->watching ? ERROR_SUCCESS : ERROR_NOT_ENOUGH_MEMORY;
}
