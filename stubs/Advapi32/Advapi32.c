/*
 * Stand-in for the Windows Credential Manager functions of Advapi32.dll (CredWriteW, CredReadW,
 * CredDeleteW, CredFree), which this machine lacks. Built into libAdvapi32.so, where Mono's
 * DllImport("Advapi32.dll") finds it. Credentials are kept as files in the folder that the environment
 * variable ADVAPI32_CREDENTIALS_DIR names, one a target and type: the target, the user name and the
 * blob, each as a byte count and the UTF-16 bytes as they are marshaled.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t low, high; } FILETIME;

typedef struct {
    uint32_t flags, type;
    uint16_t *targetName, *comment;
    FILETIME lastWritten;
    uint32_t credentialBlobSize;
    unsigned char *credentialBlob;
    uint32_t persist, attributeCount;
    void *attributes;
    uint16_t *targetAlias, *userName;
} SYSTEM_CREDENTIAL;

static uint32_t bytesOf(const uint16_t *s)
{
    uint32_t n = 0;
    while (s && s[n]) n++;
    return n * 2;
}

/* The file that keeps a target: its type and its UTF-16 code units in hex. */
static char *pathOf(const uint16_t *target, uint32_t type)
{
    const char *dir = getenv("ADVAPI32_CREDENTIALS_DIR");
    uint32_t n = bytesOf(target) / 2;
    char *path;
    int len;
    if (!dir || n == 0) return NULL;
    path = malloc(strlen(dir) + n * 4 + 16);
    len = sprintf(path, "%s/%u-", dir, type);
    for (uint32_t i = 0; i < n; i++) len += sprintf(path + len, "%04x", target[i]);
    return path;
}

static void writeField(FILE *f, const void *bytes, uint32_t size)
{
    fwrite(&size, sizeof size, 1, f);
    fwrite(bytes, 1, size, f);
}

int CredWriteW(const SYSTEM_CREDENTIAL *credential, uint32_t flags)
{
    char *path = pathOf(credential->targetName, credential->type);
    FILE *f = path ? fopen(path, "wb") : NULL;
    (void)flags;
    free(path);
    if (!f) return 0;
    writeField(f, credential->targetName, bytesOf(credential->targetName));
    writeField(f, credential->userName, bytesOf(credential->userName));
    writeField(f, credential->credentialBlob, credential->credentialBlobSize);
    return fclose(f) == 0;
}

/* Reads a field into the block at *at, zero terminated, and moves *at past it. */
static unsigned char *readField(FILE *f, unsigned char **at, uint32_t *size)
{
    unsigned char *field = *at;
    if (fread(size, sizeof *size, 1, f) != 1 || fread(field, 1, *size, f) != *size) return NULL;
    field[*size] = field[*size + 1] = 0;
    *at += *size + 2;
    return field;
}

int CredReadW(const uint16_t *target, uint32_t type, int32_t flags, SYSTEM_CREDENTIAL **credential)
{
    char *path = pathOf(target, type);
    FILE *f = path ? fopen(path, "rb") : NULL;
    SYSTEM_CREDENTIAL *c;
    unsigned char *at;
    uint32_t size;
    long fileSize;
    (void)flags;
    free(path);
    *credential = NULL;
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    fileSize = ftell(f);
    rewind(f);
    /* one block: the structure, then the three fields with their terminators */
    c = calloc(1, sizeof *c + (size_t)fileSize + 6);
    at = (unsigned char *)(c + 1);
    c->type = type;
    c->persist = 2;
    c->targetName = (uint16_t *)readField(f, &at, &size);
    c->userName = (uint16_t *)readField(f, &at, &size);
    c->credentialBlob = readField(f, &at, &c->credentialBlobSize);
    fclose(f);
    if (!c->targetName || !c->userName || !c->credentialBlob) {
        free(c);
        return 0;
    }
    *credential = c;
    return 1;
}

int CredDeleteW(const uint16_t *target, uint32_t type, int32_t flags)
{
    char *path = pathOf(target, type);
    int deleted = path && remove(path) == 0;
    (void)flags;
    free(path);
    return deleted;
}

int CredFree(void *buffer)
{
    free(buffer);
    return 1;
}
