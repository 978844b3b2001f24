/*
 * Stand-in for the vendor's TMGIOLUSBIF20.DLL (TMG USB IO-Link master); not the real library.
 * It simulates one USB master on COM7 with one IO-Link device on port 0 (pin 4):
 *   ISDU memory by index and subindex; index 0 answers the direct parameter page 1,
 *   process data of 4 bytes, valid while the port operates,
 *   an event queue: the device reports one event each time the port starts to operate,
 *   the fallback command (ends operation) and transparent mode are accepted.
 * Results as the real DLL gives them: negative DLL errors, 0 for OK; ISDU errors in the
 * parameter's ErrorCode and AdditionalCode (0x80 0x11 index, 0x80 0x12 subindex not available,
 * 0x80 0x23 not writeable, 0x80 0x33/0x34 length too long/short).
 * Built with gcc into TMGIOLUSBIF20.DLL (an ELF shared library with the vendor's file name).
 */
#include <stdint.h>
#include <string.h>

#pragma pack(push, 1)
typedef struct { uint8_t Entries[64 * 31]; } TDeviceIdentification;
typedef struct {
    uint8_t PortModeDetails, TargetMode, CRID, DSConfigure, Synchronisation, FunctionID[2], InspectionLevel,
            VendorID[2], DeviceID[3], SerialNumber[16], InputLength, OutputLength;
} TPortConfiguration;
typedef struct { uint8_t Result[256]; uint16_t Index; uint8_t SubIndex, Length, ErrorCode, AdditionalCode; } TParameter;
typedef struct { uint8_t ProcessData[32]; } TProcessData;
typedef struct { uint16_t Number, Port, EventCode; uint8_t Instance, Mode, Type, PDValid, LocalGenerated; } TEvent;
typedef struct {
    uint32_t TPowerDown1, TRecover1, InitiateWakeup, TWakeup, TransmissionFlags, Baudrate, StartPatternLength,
             TMinWait, TWaitReturn, ReturnPatternLength, TPowerDown2;
    uint8_t StartPattern[16], ReturnPattern[32];
} TTransparentParameter;
#pragma pack(pop)

#define MASTER_NAME "TMG USB IO-Link Master V2.0 (COM7)"
#define HANDLE 1
#define DEVICE_PORT 0
#define MODE_OPERATE 3
#define COMMAND_FALLBACK 1
#define STATUS_PD_VALID 1u
#define STATUS_EVENT_AVAILABLE 2u
#define OK 0
#define NO_EVENT -8
#define UNKNOWN_HANDLE -7
#define WRONG_DEVICE -9
#define WRONG_PARAMETER -10
#define STATE_CONFLICT -12

typedef struct { uint16_t index; uint8_t subIndex, writable, length; uint8_t bytes[64]; } Isdu;

/* Direct parameter page 1: cycle times 10.4/1.0 ms, ISDU supported, revision 1.1, 4 bytes process
 * data in, vendor 0x0123, device 0x456789, function 0. */
static const uint8_t DirectParameterPage1[16] = { 0, 0x4A, 0x0A, 0x01, 0x11, 0x83, 0x00, 0x01, 0x23, 0x45, 0x67, 0x89, 0, 0, 0, 0 };
static const Isdu InitialIsdus[] = {
    { 0x0010, 0, 0, 6, "Vendor" },
    { 0x0012, 0, 0, 11, "Transmitter" },
    { 0x0015, 0, 0, 8, "SN000042" },
    { 0x0018, 0, 1, 16, "TAG-0001        " },
    { 0x0040, 1, 1, 2, { 0x00, 0x0A } },
    { 0x0040, 2, 1, 2, { 0x01, 0xF4 } },
};
#define ISDU_COUNT (sizeof InitialIsdus / sizeof InitialIsdus[0])

static Isdu isdus[ISDU_COUNT];
static int created = 0, operating = 0, transparent = 0;
static TEvent events[16];
static int eventCount = 0;
static uint16_t eventNumber = 0;

static uint32_t Status(void)
{
    return (operating ? STATUS_PD_VALID : 0) | (eventCount ? STATUS_EVENT_AVAILABLE : 0);
}

static int Check(int handle, uint32_t port)
{
    if (!created || handle != HANDLE) return UNKNOWN_HANDLE;
    return port > 1 ? WRONG_PARAMETER : OK;
}

int IOL_GetUSBDevices(TDeviceIdentification *list, int maxNumberOfEntries)
{
    if (maxNumberOfEntries < 1) return 0;
    memset(list, 0, sizeof *list);
    strcpy((char *)list->Entries, MASTER_NAME);
    return 1;
}

int IOL_Create(char *device)
{
    if (strcmp(device, MASTER_NAME) != 0) return WRONG_DEVICE;
    memcpy(isdus, InitialIsdus, sizeof isdus);
    created = 1; operating = 0; transparent = 0; eventCount = 0;
    return HANDLE;
}

int IOL_Destroy(int handle)
{
    int result = Check(handle, 0);
    if (result == OK) created = operating = transparent = eventCount = 0;
    return result;
}

int IOL_SetPortConfig(int handle, uint32_t port, TPortConfiguration *configuration)
{
    int result = Check(handle, port);
    if (result != OK || port != DEVICE_PORT) return result;
    int operate = configuration->TargetMode == MODE_OPERATE;
    if (operate && !operating && eventCount < 16) {
        /* The device reports a temperature fault warning (0x4000) as it starts: appears, application. */
        TEvent event = { ++eventNumber, DEVICE_PORT, 0x4000, 4, 3, 2, 1, 0 };
        events[eventCount++] = event;
    }
    operating = operate;
    transparent = 0;
    return OK;
}

int IOL_SetCommand(int handle, uint32_t port, uint32_t command)
{
    int result = Check(handle, port);
    if (result != OK) return result;
    if (command != COMMAND_FALLBACK) return WRONG_PARAMETER;
    if (port == DEVICE_PORT) operating = 0;
    return OK;
}

static Isdu *Find(TParameter *parameter)
{
    int indexFound = 0;
    for (unsigned i = 0; i < ISDU_COUNT; i++) {
        if (isdus[i].index != parameter->Index) continue;
        indexFound = 1;
        if (isdus[i].subIndex == parameter->SubIndex) return &isdus[i];
    }
    parameter->ErrorCode = 0x80;
    parameter->AdditionalCode = indexFound ? 0x12 : 0x11;
    return NULL;
}

static int IsduService(int handle, uint32_t port, TParameter *parameter)
{
    int result = Check(handle, port);
    parameter->ErrorCode = parameter->AdditionalCode = 0;
    if (result != OK) return result;
    return (port == DEVICE_PORT && operating && !transparent) ? OK : STATE_CONFLICT;
}

int IOL_ReadReq(int handle, uint32_t port, TParameter *parameter)
{
    int result = IsduService(handle, port, parameter);
    Isdu *isdu;
    parameter->Length = 0;
    if (result != OK) return result;
    if (parameter->Index == 0) {
        memcpy(parameter->Result, DirectParameterPage1, 16);
        parameter->Length = 16;
    } else if ((isdu = Find(parameter))) {
        memcpy(parameter->Result, isdu->bytes, isdu->length);
        parameter->Length = isdu->length;
    }
    return OK;
}

int IOL_WriteReq(int handle, uint32_t port, TParameter *parameter)
{
    int result = IsduService(handle, port, parameter);
    Isdu *isdu;
    if (result != OK) return result;
    if (parameter->Index == 0) { parameter->ErrorCode = 0x80; parameter->AdditionalCode = 0x23; return OK; }
    if (!(isdu = Find(parameter))) return OK;
    if (!isdu->writable) { parameter->ErrorCode = 0x80; parameter->AdditionalCode = 0x23; return OK; }
    if (parameter->Length != isdu->length) {
        parameter->ErrorCode = 0x80;
        parameter->AdditionalCode = parameter->Length > isdu->length ? 0x33 : 0x34;
        return OK;
    }
    memcpy(isdu->bytes, parameter->Result, isdu->length);
    return OK;
}

int IOL_ReadInputs(int handle, uint32_t port, TProcessData *data, uint32_t *length, uint32_t *status)
{
    /* 23.5 (a float, big-endian) while the device operates. */
    static const uint8_t temperature[4] = { 0x41, 0xBC, 0x00, 0x00 };
    int result = Check(handle, port);
    *length = 0;
    memset(data->ProcessData, 0, sizeof data->ProcessData);
    if (result != OK) return result;
    if (port == DEVICE_PORT && operating) {
        memcpy(data->ProcessData, temperature, 4);
        *length = 4;
    }
    *status = port == DEVICE_PORT ? Status() : 0;
    return OK;
}

int IOL_ReadEvent(int handle, TEvent *event, uint32_t *status)
{
    int result = Check(handle, 0);
    memset(event, 0, sizeof *event);
    if (result != OK) return result;
    if (eventCount == 0) { *status = Status(); return NO_EVENT; }
    *event = events[0];
    event->PDValid = (uint8_t)operating;
    memmove(events, events + 1, (size_t)(--eventCount) * sizeof events[0]);
    *status = Status();
    return OK;
}

int IOL_SetTransparentModeExt(int handle, uint32_t port, TTransparentParameter *parameter)
{
    int result = Check(handle, port);
    if (result != OK) return result;
    if (parameter->Baudrate != 4800 && parameter->Baudrate != 38400 && parameter->Baudrate != 230400) return WRONG_PARAMETER;
    if (parameter->StartPatternLength > 16 || parameter->ReturnPatternLength > 32) return WRONG_PARAMETER;
    transparent = port == DEVICE_PORT;
    return OK;
}
