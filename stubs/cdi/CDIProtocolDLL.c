/*
 * Stand-in for the vendor's CDIProtocolDLL.dll (CDI modem driver); not the real library.
 * It simulates one CDI modem with one device on one COM port. The device is read from a small
 * description file: $CDI_DEVICE, else CDIDevice.txt beside this library. Its lines:
 *   port <n>                                         the COM port the device answers on
 *   <block> <parameter> <array> <instance> : <bytes> a parameter and its value, where each byte is
 *                                                    hex (2A) and "text" stands for its ASCII bytes
 * Reads return the parameter's bytes, writes replace them (same length) until another description
 * file is named; tunnel and flash frames are echoed. Errors as the real driver reports them: start on
 * a port without the device, calls on a port not started; device error 0xB0 (invalid index) for
 * a parameter the device does not hold, 0xB1 for a write of another length.
 * Built with gcc into CDIProtocolDLL.dll (an ELF shared library with the vendor's file name).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;
typedef struct { uint16_t blockId; uint8_t instance; uint16_t parameterId; uint8_t arrayId; } PidLong;
typedef struct { uint8_t paramId, rfu, subId, slotId; } PidShort;
typedef struct { uint8_t *data; uint16_t numberOfBytes; } ByteArray;

#define START_ERROR_ENGINE_STARTED 0x80000001u
#define STOP_ERROR_ENGINE_ALREADY_STOPPED 0x80000003u
#define START_ERROR_COM_PORT_DOES_NOT_EXIST 0x80000004u
#define ERROR_ENGINE_NOT_STARTED 0x80000005u
#define DEVICE_INVALID_INDEX 0xB0u
#define DEVICE_WRITE_LENGTH_ERROR 0xB1u
#define MAX_PARAMETERS 2048
#define READ_BUFFER 0xFFF
#define RECEIVE_BUFFER (2048 - 8)

typedef struct { uint16_t block, parameter; uint8_t array, instance; uint16_t length; uint8_t *bytes; } Parameter;

static Parameter parameters[MAX_PARAMETERS];
static int parameterCount = 0;
static int devicePort = -1;
static char loadedPath[4096];
static int started = 0;

static const char *DescriptionPath(char *buffer, size_t size)
{
    const char *path = getenv("CDI_DEVICE");
    Dl_info info;
    if (path && *path) return path;
    if (!dladdr((void *)DescriptionPath, &info) || !info.dli_fname) return "CDIDevice.txt";
    snprintf(buffer, size, "%s", info.dli_fname);
    char *slash = strrchr(buffer, '/');
    snprintf(slash ? slash + 1 : buffer, size - (slash ? (size_t)(slash + 1 - buffer) : 0), "CDIDevice.txt");
    return buffer;
}

static void LoadDevice(void)
{
    char pathBuffer[4096], line[8192];
    const char *path = DescriptionPath(pathBuffer, sizeof pathBuffer);
    FILE *file;
    /* The device stays as it is (with the values written to it) until another description is named. */
    if (strcmp(path, loadedPath) == 0) return;
    snprintf(loadedPath, sizeof loadedPath, "%s", path);
    while (parameterCount > 0) free(parameters[--parameterCount].bytes);
    devicePort = -1;
    started = 0;
    file = fopen(path, "r");
    if (!file) return;
    while (fgets(line, sizeof line, file) && parameterCount < MAX_PARAMETERS) {
        unsigned block, parameter, array, instance;
        uint8_t bytes[READ_BUFFER];
        uint16_t length = 0;
        char *p = strchr(line, ':');
        if (sscanf(line, " port %d", &devicePort) == 1 || !p) continue;
        if (sscanf(line, "%u %u %u %u", &block, &parameter, &array, &instance) != 4) continue;
        for (p++; *p && length < READ_BUFFER;) {
            if (*p == '"') {
                for (p++; *p && *p != '"' && length < READ_BUFFER; p++) bytes[length++] = (uint8_t)*p;
                if (*p == '"') p++;
            } else if (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n') {
                p++;
            } else {
                char *end;
                unsigned long value = strtoul(p, &end, 16);
                if (end == p) break;
                bytes[length++] = (uint8_t)value;
                p = end;
            }
        }
        Parameter *entry = &parameters[parameterCount++];
        entry->block = (uint16_t)block; entry->parameter = (uint16_t)parameter;
        entry->array = (uint8_t)array; entry->instance = (uint8_t)instance;
        entry->length = length;
        entry->bytes = malloc(length ? length : 1);
        memcpy(entry->bytes, bytes, length);
    }
    fclose(file);
}

static Parameter *Find(PidLong pid)
{
    for (int i = 0; i < parameterCount; i++)
        if (parameters[i].block == pid.blockId && parameters[i].parameter == pid.parameterId &&
            parameters[i].array == pid.arrayId && parameters[i].instance == pid.instance)
            return &parameters[i];
    return NULL;
}

static int Answer(int handle, uint8_t *cid, uint8_t *sta, uint32_t *error)
{
    *cid = 0; *sta = 0;
    *error = (started && handle == devicePort) ? 0 : ERROR_ENGINE_NOT_STARTED;
    return *error == 0;
}

uint32_t CDI_InitCommunication(int com, int baud, int timeout, int retry, BOOL log, BOOL dtr, BOOL rts)
{
    LoadDevice();
    return 0;
}

uint32_t CDI_GetDLLVersion(char *version)
{
    strcpy(version, "CDI stand-in 1.0");
    return 0;
}

uint32_t CDI_Start(int com)
{
    LoadDevice();
    if (com != devicePort) return START_ERROR_COM_PORT_DOES_NOT_EXIST;
    /* A port started again is shared: each start is counted, and the last stop ends the engine. */
    return started++ ? START_ERROR_ENGINE_STARTED : 0;
}

uint32_t CDI_Stop(int com)
{
    if (!started || com != devicePort) return STOP_ERROR_ENGINE_ALREADY_STOPPED;
    started--;
    return 0;
}

uint32_t CDI_ReadParameter(int handle, PidLong pid, ByteArray *data, uint8_t *cid, uint8_t *sta, uint32_t *error)
{
    Parameter *parameter;
    data->numberOfBytes = 0;
    if (!Answer(handle, cid, sta, error)) return 0;
    if (!(parameter = Find(pid))) { *error = DEVICE_INVALID_INDEX; return 0; }
    memcpy(data->data, parameter->bytes, parameter->length);
    data->numberOfBytes = parameter->length;
    return 0;
}

uint32_t CDI_WriteParameter(int handle, PidLong pid, ByteArray data, uint8_t *cid, uint8_t *sta, uint32_t *error)
{
    Parameter *parameter;
    if (!Answer(handle, cid, sta, error)) return 0;
    if (!(parameter = Find(pid))) { *error = DEVICE_INVALID_INDEX; return 0; }
    if (data.numberOfBytes != parameter->length) { *error = DEVICE_WRITE_LENGTH_ERROR; return 0; }
    memcpy(parameter->bytes, data.data, data.numberOfBytes);
    return 0;
}

static uint32_t Echo(int handle, ByteArray send, ByteArray *receive, uint8_t *cid, uint8_t *sta, uint32_t *error)
{
    receive->numberOfBytes = 0;
    if (!Answer(handle, cid, sta, error)) return 0;
    receive->numberOfBytes = send.numberOfBytes < RECEIVE_BUFFER ? send.numberOfBytes : RECEIVE_BUFFER;
    memcpy(receive->data, send.data, receive->numberOfBytes);
    return 0;
}

uint32_t CDI_SendTunnel(int handle, ByteArray send, ByteArray *receive, uint8_t *cid, uint8_t *sta, uint32_t *error)
{
    return Echo(handle, send, receive, cid, sta, error);
}

uint32_t CDI_SendFlash(int handle, ByteArray send, ByteArray *receive, uint8_t *cid, uint8_t *sta, uint32_t *error)
{
    return Echo(handle, send, receive, cid, sta, error);
}

/* Bound by the wrapper, never called by it: short-id access and callbacks are accepted and do nothing. */
uint32_t CDI_GetParameter(int handle, PidShort pid, ByteArray *data, uint8_t *cid, uint8_t *sta, uint32_t *error) { data->numberOfBytes = 0; Answer(handle, cid, sta, error); return 0; }
uint32_t CDI_SetParameter(int handle, PidShort pid, ByteArray data, uint8_t *cid, uint8_t *sta, uint32_t *error) { Answer(handle, cid, sta, error); return 0; }
uint32_t CDI_RegisterOnDisconnectPhysicalLayer(BOOL (*callback)(int)) { return 0; }
uint32_t CDI_UnregisterOnDisconnectPhysicalLayer(BOOL (*callback)(int)) { return 0; }
uint32_t CDI_RegisterCyclicClient(int handle, void *callback) { return 0; }
