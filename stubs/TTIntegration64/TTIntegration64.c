/*
 * Stand-in for TestTrack's native integration library, TTIntegration64.dll, and the server behind it.
 * Neither can be had here. This library exports only the entry points that TTIntegrationDotNet's
 * TTIntegration_v4 calls. Its server data is the text file that the environment variable
 * TTINTEGRATION_DATA names (ttserver.txt shows the format). Its dialogs have no screen: the connection
 * and options dialogs answer with what they were seeded with, as if OK was pressed.
 * Strings are UTF-8, as Mono marshals them.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* TTIntegrationDotNet's ErrorCode */
enum { NoError, NotInitialized, InitializationFailed, NotConnected, ServerNotFound, InvalidLogin, ProjectNotFound, NoRights };

typedef struct { uint32_t d1; uint16_t d2, d3; unsigned char d4[8]; } Uuid;

typedef struct {
    char *serverName, *serverAddress;
    int16_t serverPort;
    char *username, *password;
    int32_t isSingleSignOn;
    char *publicKey, *projectName;
    uint32_t projectID;
    Uuid projectUUID;
} ConnectionInfoShim_v4;

typedef struct {
    ConnectionInfoShim_v4 loginInfo;
    int32_t saveFullPath;
    char *workspaceLocation;
    int32_t deleted;
    uint32_t sequenceNumber;
} SpecificWorkspaceLoginInfoShim_v4;

typedef struct {
    int32_t workspaceOpenedOption, noWorkspaceOption;
    ConnectionInfoShim_v4 defaultLoginInfo;
    SpecificWorkspaceLoginInfoShim_v4 *overrides;
    int32_t overrideCount;
} VSAddinOptionsShim_v4;

typedef struct { uint32_t itemType; } ItemInfoShim_v2;
typedef struct { char *tag, *value; } RenamedStringInfoShim_v1;

#define MAX 32
#define LEN 128
typedef struct { char name[LEN]; uint32_t id; Uuid uuid; } Project;
typedef struct { char name[LEN], password[LEN]; } User;
typedef struct { char user[LEN]; uint32_t table; int read, add; } Right;
typedef struct { char tag[LEN], value[LEN]; } Renamed;
typedef struct { uint32_t table, next; } Counter;

static int initialized, connected;
static char serverAddress[LEN];
static int serverPort;
static Project projects[MAX]; static int projectCount;
static User users[MAX]; static int userCount;
static Right rights[MAX]; static int rightCount;
static Renamed renamed[MAX]; static int renamedCount;
static Counter counters[MAX]; static int counterCount;
static ConnectionInfoShim_v4 lastConnection; /* kept after a disconnect, as a client keeps its last login */
static ConnectionInfoShim_v4 *configured;    /* the block mConfigureConnection_v4 allocated */

static char *copyOf(const char *s) { return strdup(s ? s : ""); }
static int same(const char *a, const char *b) { return strcmp(a ? a : "", b ? b : "") == 0; }

static void copyConnection(ConnectionInfoShim_v4 *to, const ConnectionInfoShim_v4 *from)
{
    *to = *from;
    to->serverName = copyOf(from->serverName);
    to->serverAddress = copyOf(from->serverAddress);
    to->username = copyOf(from->username);
    to->password = copyOf(from->password);
    to->publicKey = copyOf(from->publicKey);
    to->projectName = copyOf(from->projectName);
}

static void freeConnection(ConnectionInfoShim_v4 *c)
{
    free(c->serverName); free(c->serverAddress); free(c->username);
    free(c->password); free(c->publicKey); free(c->projectName);
    memset(c, 0, sizeof *c);
}

static int parseUuid(const char *s, Uuid *u)
{
    unsigned int d[8];
    if (sscanf(s, "%8x-%4hx-%4hx-%2x%2x-%2x%2x%2x%2x%2x%2x", &u->d1, &u->d2, &u->d3,
               &d[0], &d[1], &d[2], &d[3], &d[4], &d[5], &d[6], &d[7]) != 11)
        return 0;
    for (int i = 0; i < 8; i++) u->d4[i] = (unsigned char)d[i];
    return 1;
}

/* Reads the server data: one record a line, fields split by '|'. */
static int readServerData(const char *path)
{
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[4 * LEN];
    if (!f) return 0;
    projectCount = userCount = rightCount = renamedCount = counterCount = 0;
    while (fgets(line, sizeof line, f)) {
        char *field[5] = { 0 };
        int n = 0;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || line[0] == 0) continue;
        for (char *p = strtok(line, "|"); p && n < 5; p = strtok(NULL, "|")) field[n++] = p;
        if (n == 3 && !strcmp(field[0], "server")) {
            snprintf(serverAddress, LEN, "%s", field[1]);
            serverPort = atoi(field[2]);
        } else if (n == 4 && !strcmp(field[0], "project") && projectCount < MAX) {
            Project *p = &projects[projectCount++];
            snprintf(p->name, LEN, "%s", field[1]);
            p->id = (uint32_t)strtoul(field[2], NULL, 10);
            if (!parseUuid(field[3], &p->uuid)) { fclose(f); return 0; }
        } else if (n == 3 && !strcmp(field[0], "user") && userCount < MAX) {
            snprintf(users[userCount].name, LEN, "%s", field[1]);
            snprintf(users[userCount++].password, LEN, "%s", field[2]);
        } else if (n >= 3 && !strcmp(field[0], "right") && rightCount < MAX) {
            Right *r = &rights[rightCount++];
            snprintf(r->user, LEN, "%s", field[1]);
            r->table = (uint32_t)strtoul(field[2], NULL, 10);
            r->read = n > 3 && strstr(field[3], "read") != NULL;
            r->add = n > 3 && strstr(field[3], "add") != NULL;
        } else if (n == 3 && !strcmp(field[0], "rename") && renamedCount < MAX) {
            snprintf(renamed[renamedCount].tag, LEN, "%s", field[1]);
            snprintf(renamed[renamedCount++].value, LEN, "%s", field[2]);
        } else {
            fclose(f);
            return 0;
        }
    }
    fclose(f);
    return 1;
}

int ngInitialize_v1(int32_t hostApp, void *pBuffer)
{
    (void)hostApp; (void)pBuffer;
    initialized = readServerData(getenv("TTINTEGRATION_DATA"));
    connected = 0;
    return initialized ? NoError : InitializationFailed;
}

int ngDeinitialize_v1(void)
{
    initialized = connected = 0;
    return NoError;
}

int ngIsConnected_v1(void) { return connected; }

int ngDisconnect_v1(void *pBuffer)
{
    (void)pBuffer;
    connected = 0;
    return NoError;
}

/* No screen to ask on: the prompt is answered yes. */
int mDisconnectWithPrompt_v1(int32_t parentHandle, void *pBuffer)
{
    (void)parentHandle;
    return ngDisconnect_v1(pBuffer);
}

static const Right *connectedUserRight(uint32_t table)
{
    for (int i = 0; connected && i < rightCount; i++)
        if (rights[i].table == table && same(rights[i].user, lastConnection.username))
            return &rights[i];
    return NULL;
}

/* securityType: 0 reads the table's items, 1 adds them */
int ngCanUserDoForSecurity_v1(uint32_t tableID, uint32_t recordID, int32_t securityType, void *pBuffer)
{
    const Right *r = connectedUserRight(tableID);
    (void)recordID; (void)pBuffer;
    return r && (securityType == 0 ? r->read : r->add);
}

int mAboutDlg_v1(int32_t parentHandle, void *pBuffer)
{
    (void)parentHandle; (void)pBuffer;
    printf("TTIntegration64 stand-in, integration interface version 4\n");
    fflush(stdout);
    return NoError;
}

int ngGetRenamedStringList_v1(RenamedStringInfoShim_v1 **list, int32_t *count, void *pBuffer)
{
    (void)pBuffer;
    *list = NULL;
    *count = 0;
    if (!connected) return NotConnected;
    *list = calloc(renamedCount ? renamedCount : 1, sizeof **list);
    for (int i = 0; i < renamedCount; i++) {
        (*list)[i].tag = copyOf(renamed[i].tag);
        (*list)[i].value = copyOf(renamed[i].value);
    }
    *count = renamedCount;
    return NoError;
}

void ngFreeRenamedStringList_v1(RenamedStringInfoShim_v1 *list, int32_t count)
{
    for (int i = 0; list && i < count; i++) { free(list[i].tag); free(list[i].value); }
    free(list);
}

static int isEmptyUuid(const Uuid *u)
{
    static const Uuid empty;
    return memcmp(u, &empty, sizeof empty) == 0;
}

int ngConnect_v4(ConnectionInfoShim_v4 *info, void *pBuffer)
{
    const Project *project = NULL;
    int userFound = 0;
    (void)pBuffer;
    if (!initialized) return NotInitialized;
    if (!same(info->serverAddress, serverAddress) || info->serverPort != serverPort) return ServerNotFound;
    for (int i = 0; i < userCount; i++)
        if (same(users[i].name, info->username) && same(users[i].password, info->password)) userFound = 1;
    if (!userFound) return InvalidLogin;
    for (int i = 0; i < projectCount && !project; i++) {
        if (!isEmptyUuid(&info->projectUUID)) {
            if (!memcmp(&projects[i].uuid, &info->projectUUID, sizeof(Uuid))) project = &projects[i];
        } else if (info->projectID > 0) {
            if (projects[i].id == info->projectID) project = &projects[i];
        } else if (same(projects[i].name, info->projectName)) {
            project = &projects[i];
        }
    }
    if (!project) return ProjectNotFound;
    freeConnection(&lastConnection);
    copyConnection(&lastConnection, info);
    connected = 1;
    return NoError;
}

/* The connection dialog: answers with the connection it was seeded with. */
int mConfigureConnection_v4(int32_t parentHandle, ConnectionInfoShim_v4 *in, int32_t useSCMLoginInformation,
                            ConnectionInfoShim_v4 **out, void *pBuffer)
{
    (void)parentHandle; (void)useSCMLoginInformation; (void)pBuffer;
    if (!initialized) return NotInitialized;
    configured = *out = malloc(sizeof **out);
    copyConnection(*out, in);
    return NoError;
}

int ngGetConnectionOptions_v4(ConnectionInfoShim_v4 *info, void *pBuffer)
{
    (void)pBuffer;
    if (!initialized) return NotInitialized;
    if (!lastConnection.serverAddress) return NotConnected;
    copyConnection(info, &lastConnection);
    return NoError;
}

void ngFreeConnectOptions_v4(ConnectionInfoShim_v4 *info)
{
    freeConnection(info);
    if (info == configured) {
        free(configured);
        configured = NULL;
    }
}

/* The options dialog: answers with the options it was seeded with. */
int mShowVSOptionsDialog_v4(VSAddinOptionsShim_v4 *in, VSAddinOptionsShim_v4 *out, const char *workspace,
                            int32_t parentHandle, void *pBuffer)
{
    (void)workspace; (void)parentHandle; (void)pBuffer;
    if (!initialized) return NotInitialized;
    *out = *in;
    copyConnection(&out->defaultLoginInfo, &in->defaultLoginInfo);
    out->overrides = calloc(in->overrideCount ? in->overrideCount : 1, sizeof *out->overrides);
    for (int i = 0; i < in->overrideCount; i++) {
        out->overrides[i] = in->overrides[i];
        copyConnection(&out->overrides[i].loginInfo, &in->overrides[i].loginInfo);
        out->overrides[i].workspaceLocation = copyOf(in->overrides[i].workspaceLocation);
    }
    return NoError;
}

void ngFreeAddinOptions_v4(VSAddinOptionsShim_v4 *options)
{
    freeConnection(&options->defaultLoginInfo);
    for (int i = 0; i < options->overrideCount; i++) {
        freeConnection(&options->overrides[i].loginInfo);
        free(options->overrides[i].workspaceLocation);
    }
    free(options->overrides);
    memset(options, 0, sizeof *options);
}

/* The add window: the item is added at once with the table's next number, for a user who may add there. */
int mOpenAddWin_v2(ItemInfoShim_v2 *item, int32_t parentHandle, uint32_t *addedID, void *pBuffer)
{
    const Right *r = connectedUserRight(item->itemType);
    Counter *counter = NULL;
    (void)parentHandle; (void)pBuffer;
    if (!connected) return NotConnected;
    if (!r || !r->add) return NoRights;
    for (int i = 0; i < counterCount; i++)
        if (counters[i].table == item->itemType) counter = &counters[i];
    if (!counter) {
        if (counterCount == MAX) return NoRights;
        counter = &counters[counterCount++];
        counter->table = item->itemType;
        counter->next = 1;
    }
    *addedID = counter->next++;
    return NoError;
}
