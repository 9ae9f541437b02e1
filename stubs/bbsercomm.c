/*
 * Stand-in for the native bbsercomm.dll AND for the motor controller behind the USB-serial
 * cable, neither of which can be had here. Built into libbbsercomm.so beside norrora.exe.
 * Each serial port number from 1 up has one simulated device, kept in memory under a mutex;
 * its status values are computed from the duty and control words that the program sets.
 * Only the entry points that src/bbsercomm.cs declares and the program calls are here.
 */
#include <fcntl.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

enum { ok = 0, serialDisconnected = -505, serialAlreadyOpened = -18, BBSER_NoResp = -701, missingDll = -1000 };
enum { kMaxPorts = 256, kCalSectSz = 1536, kStatusCount = 14, kDutyMax = 65535 };

static const int32_t kStartControl[3] = { 0x0C, 500, 40 };           /* flags, ramp per 10 ms, amps */
static const int32_t kStartCurrLim[4] = { 2097152, 41943, 0, 100 };  /* p 0.5, i 0.01, d 0 (22 fraction bits), ramp/s */

typedef struct {
    int used, open, lockFd;
    int32_t duty, control[3], currLim[4];
    uint8_t cal[kCalSectSz];
    int32_t updatePercent;
    char updateStatus[128];
} Device;

static Device devices[kMaxPorts];
static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;

/* The handle is the port number; it answers only while that port is open. */
static Device *Lookup(uint32_t handle)
{
    if (handle == 0 || handle >= kMaxPorts || !devices[handle].open)
        return NULL;
    return &devices[handle];
}

static void ResetWords(Device *d)
{
    d->duty = 0;
    memcpy(d->control, kStartControl, sizeof(d->control));
}

static void CopyText(char *dst, uint32_t cap, const char *src)
{
    if (dst != NULL && cap > 0)
        snprintf(dst, cap, "%s", src);
}

uint32_t BBSERCOMM_GetVersion(uint32_t *version)
{
    *version = 1 * 100 + 5;
    return ok;
}

int32_t BBSERCOMM_OpenDevice(uint32_t *handle, uint32_t serialPort)
{
    char path[512];
    const char *tmp = getenv("TMPDIR");
    int fd;

    if (serialPort == 0 || serialPort >= kMaxPorts)
        return serialDisconnected;
    /* A lock on a per-port file: held by this process or another, the port is taken. */
    snprintf(path, sizeof(path), "%s/bbsercomm-port%u.lock", tmp ? tmp : "/tmp", serialPort);
    fd = open(path, O_RDWR | O_CREAT, 0666);
    if (fd < 0)
        return serialDisconnected;
    if (flock(fd, LOCK_EX | LOCK_NB) != 0) {
        close(fd);
        return serialAlreadyOpened;
    }
    pthread_mutex_lock(&mtx);
    Device *d = &devices[serialPort];
    if (!d->used) {
        d->used = 1;
        ResetWords(d);
        memcpy(d->currLim, kStartCurrLim, sizeof(d->currLim));
    }
    d->open = 1;
    d->lockFd = fd;
    *handle = serialPort;
    pthread_mutex_unlock(&mtx);
    return ok;
}

int32_t BBSERCOMM_CloseDevice(uint32_t handle)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        d->open = 0;
        close(d->lockFd);
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_GetDeviceInfo(uint32_t handle, uint8_t *info, uint32_t devInfoSz)
{
    /* app 1.5, bootloader 0.9, serial number ending in the port, made 14 Mar 2026, rev 1.0, chip 0x2A */
    uint8_t di[22] = { 1, 5, 0, 9, 0xB0, 0xB0, 0x20, 0x26, 0, 0, 0, 0, 14, 3, 2026 & 0xff, 2026 >> 8,
                       1, 0, 0x2A, 2, 1, 0 };
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    if (Lookup(handle) != NULL) {
        di[10] = (uint8_t)(handle >> 8);
        di[11] = (uint8_t)handle;
        memcpy(info, di, devInfoSz < sizeof(di) ? devInfoSz : sizeof(di));
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

/* Copies count words out under the lock, for GetControl and GetCurrLimConfig. */
static int32_t GetWords(uint32_t handle, size_t offset, uint32_t count, int32_t *values, uint32_t cap, uint32_t *numFilled)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        uint32_t n = cap < count ? cap : count;
        memcpy(values, (char *)d + offset, n * sizeof(int32_t));
        *numFilled = n;
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

static int32_t SetWords(uint32_t handle, size_t offset, uint32_t count, const int32_t *values, uint32_t arrayCount)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        memcpy((char *)d + offset, values, (arrayCount < count ? arrayCount : count) * sizeof(int32_t));
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_GetControl(uint32_t handle, int32_t *values, uint32_t cap, uint32_t *numFilled)
{
    return GetWords(handle, offsetof(Device, control), 3, values, cap, numFilled);
}

int32_t BBSERCOMM_SetControl(uint32_t handle, const int32_t *values, uint32_t arrayCount)
{
    return SetWords(handle, offsetof(Device, control), 3, values, arrayCount);
}

int32_t BBSERCOMM_GetCurrLimConfig(uint32_t handle, int32_t *values, uint32_t cap, uint32_t *numFilled)
{
    return GetWords(handle, offsetof(Device, currLim), 4, values, cap, numFilled);
}

int32_t BBSERCOMM_SetCurrLimConfig(uint32_t handle, const int32_t *values, uint32_t arrayCount)
{
    return SetWords(handle, offsetof(Device, currLim), 4, values, arrayCount);
}

int32_t BBSERCOMM_SetDutyCycle(uint32_t handle, int32_t dutyCycle)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        d->duty = dutyCycle > kDutyMax ? kDutyMax : dutyCycle < -kDutyMax ? -kDutyMax : dutyCycle;
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_GetStatus(uint32_t handle, int32_t *values, uint32_t cap, uint32_t *numFilled)
{
    int32_t s[kStatusCount];
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        int32_t magnitude = d->duty < 0 ? -d->duty : d->duty;
        s[0] = kStatusCount;
        s[1] = d->duty * 1023 / kDutyMax;            /* applied output */
        s[2] = 240;                                   /* battery ADC, about 12.4 V */
        s[3] = 512 + magnitude * 38 / kDutyMax;       /* current ADC: 38 counts over tare = 10 A */
        s[4] = 233;                                   /* temperature ADC, about 25 degC */
        s[5] = 512;                                   /* current tare */
        s[6] = (s[3] - s[5]) * 10000 / 38;            /* decoded current, mA */
        s[7] = (int32_t)(s[2] / 1023.0 * 3300.0 * 99.3 / 6.2);  /* decoded battery, mV */
        s[8] = d->control[0];                         /* status flags */
        s[9] = 15625;                                 /* PWM frequency */
        s[10] = (d->control[0] & 0x02) ? 1500 : 0;    /* pulse width while battery elimination is on */
        s[11] = 0;                                    /* current-limit state */
        s[12] = d->control[2];                        /* current-limit level */
        s[13] = 32 * s[3];                            /* current ADC sum */
        uint32_t n = cap < kStatusCount ? cap : kStatusCount;
        memcpy(values, s, n * sizeof(int32_t));
        *numFilled = n;
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_WriteCalibrationSector(uint32_t handle, const uint8_t *sector1536B)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        memcpy(d->cal, sector1536B, kCalSectSz);
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_ReadCalibrationSector(uint32_t handle, uint8_t *sector1536B)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        memcpy(sector1536B, d->cal, kCalSectSz);
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_TestRoutine(uint32_t handle, uint32_t operation, uint32_t inParam, uint64_t *outParam,
                              uint32_t *outParamByteSz, uint32_t timeoutMs)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL && operation == 0xBC) {   /* BBCMD_BTL_Reset */
        ResetWords(d);
        *outParamByteSz = 0;
        res = ok;
    } else if (d != NULL) {
        res = BBSER_NoResp;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

int32_t BBSERCOMM_GetUpdateStatus(uint32_t handle, int32_t *percentComplete, char *statusBuffer, uint32_t statusCap)
{
    int32_t res = serialDisconnected;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d != NULL) {
        *percentComplete = d->updatePercent;
        CopyText(statusBuffer, statusCap, d->updateStatus);
        res = ok;
    }
    pthread_mutex_unlock(&mtx);
    return res;
}

/* Takes the image in 20 chunks over about two seconds; the lock is free between chunks. */
int32_t BBSERCOMM_UpdateFirmware(uint32_t handle, const uint8_t *imageContents, int32_t imageSize,
                                 char *errorBuffer, uint32_t errorCap)
{
    const int chunks = 20;
    pthread_mutex_lock(&mtx);
    Device *d = Lookup(handle);
    if (d == NULL || imageSize <= 0) {
        pthread_mutex_unlock(&mtx);
        CopyText(errorBuffer, errorCap, d == NULL ? "Device is not open." : "Firmware image is empty.");
        return d == NULL ? serialDisconnected : BBSER_NoResp;
    }
    d->updatePercent = 0;
    pthread_mutex_unlock(&mtx);
    for (int i = 1; i <= chunks; i++) {
        usleep(100 * 1000);
        pthread_mutex_lock(&mtx);
        d->updatePercent = i * 100 / chunks;
        snprintf(d->updateStatus, sizeof(d->updateStatus), "Writing firmware: %d of %d bytes",
                 (int)((int64_t)imageSize * i / chunks), imageSize);
        pthread_mutex_unlock(&mtx);
    }
    CopyText(errorBuffer, errorCap, "");
    return ok;
}

int32_t BBSERCOMM_GetErrorMessage(char *errorMsgToFill, uint32_t errorMsgCapacity, int32_t er)
{
    char unknown[64];
    const char *text;
    switch (er) {
    case ok: text = "No error."; break;
    case serialDisconnected: text = "The serial port is disconnected or does not exist."; break;
    case serialAlreadyOpened: text = "The serial port is already opened by another handle."; break;
    case BBSER_NoResp: text = "The device did not respond."; break;
    case missingDll: text = "The device library is missing."; break;
    default:
        snprintf(unknown, sizeof(unknown), "Unknown error code %d.", er);
        text = unknown;
    }
    CopyText(errorMsgToFill, errorMsgCapacity, text);
    return ok;
}
