/*
 * Stand-in for the vendor's native library Dll_LabBootloader.dll and the boards it reaches,
 * built as libDll_LabBootloader.so, the name Mono loads for "Dll_LabBootloader.dll".
 * The boards are read from the text file named by the environment variable LABBOOTLOADER_DEVICES,
 * one board a line, five hexadecimal numbers:
 *     MAC_HH MAC_LL Version ProductId FirmwareSpecificationVersion
 * Each board is in its bootloader or running its firmware, and starts in its bootloader.
 * An upload only counts the bytes of the file; nothing is written anywhere.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_BOARDS 64
#define FLASH_SIZE (128 * 1024)
#define BYTES_PER_STEP 512

enum { IDLE, START, MASS_ERASE, PROGRAM, COMPLETED_OK, COMPLETED_ERR };
enum { ERR_NONE, ERR_EMPTY_FILE, ERR_FILE_TOO_LARGE };

typedef struct
{
    unsigned mac_hh, mac_ll, version, product_id, spec_version;
    int in_firmware;
} board_t;

static board_t boards[MAX_BOARDS];
static unsigned board_count;

static int upload_active;
static unsigned upload_status = IDLE, upload_error, upload_size, upload_written;

int Dll_WaitDevices(unsigned par1, unsigned par2, unsigned timeout_ms, unsigned *count)
{
    const char *name = getenv("LABBOOTLOADER_DEVICES");
    FILE *f = name ? fopen(name, "r") : NULL;
    board_t found[MAX_BOARDS];
    unsigned n = 0, i;

    if (!f)
        return 0;
    while (n < MAX_BOARDS && fscanf(f, "%x %x %x %x %x", &found[n].mac_hh, &found[n].mac_ll,
                                    &found[n].version, &found[n].product_id, &found[n].spec_version) == 5)
    {
        /* A board keeps its state from one search to the next. */
        found[n].in_firmware = 0;
        for (i = 0; i < board_count; i++)
            if (boards[i].mac_hh == found[n].mac_hh && boards[i].mac_ll == found[n].mac_ll)
                found[n].in_firmware = boards[i].in_firmware;
        n++;
    }
    fclose(f);
    memcpy(boards, found, sizeof found);
    board_count = n;
    *count = n;
    return 1;
}

int Dll_GetDeviceInfo(unsigned index, unsigned *mac_hh, unsigned *mac_ll, unsigned *version)
{
    if (index >= board_count)
        return 0;
    *mac_hh = boards[index].mac_hh;
    *mac_ll = boards[index].mac_ll;
    *version = boards[index].version;
    return 1;
}

int Dll_GetDeviceProductId(unsigned index, unsigned *spec_version, unsigned *product_id)
{
    if (index >= board_count)
        return 0;
    *spec_version = boards[index].spec_version;
    *product_id = boards[index].product_id;
    return 1;
}

int Dll_ResetAllDevices(unsigned par1, unsigned product_id)
{
    unsigned i;

    for (i = 0; i < board_count; i++)
        if (boards[i].product_id == product_id)
            boards[i].in_firmware = 0;
    return 1;
}

int Dll_PingDevice(unsigned index)
{
    return index < board_count && !boards[index].in_firmware;
}

int Dll_ResetDevice(unsigned index)
{
    if (index >= board_count)
        return 0;
    boards[index].in_firmware = 0;
    return 1;
}

int Dll_ExitBootloader(unsigned index)
{
    if (index >= board_count || boards[index].in_firmware)
        return 0;
    boards[index].in_firmware = 1;
    return 1;
}

static int upload(unsigned index, const char **path)
{
    char buf[4096];
    size_t got;
    unsigned size = 0;
    int failed;
    FILE *f;

    if (index >= board_count || boards[index].in_firmware || !path || !*path || !(f = fopen(*path, "rb")))
        return 0;
    while ((got = fread(buf, 1, sizeof buf, f)) > 0 && size <= FLASH_SIZE)
        size += got;
    failed = ferror(f);
    fclose(f);
    if (failed)
        return 0;
    upload_active = 1;
    upload_status = IDLE;
    upload_error = ERR_NONE;
    upload_size = size;
    upload_written = 0;
    return 1;
}

int Dll_UploadBootloader(unsigned index, const char **path, unsigned timeout)
{
    return upload(index, path);
}

int Dll_UploadFirmwareUsingPacket(unsigned index, const char **path, unsigned timeout)
{
    return upload(index, path);
}

/* Each call moves a started upload one step on; a finished one stays until Dll_WaitUploadTermination. */
int Dll_CheckUploadStatus(unsigned *status, unsigned *percent, unsigned *error)
{
    switch (upload_status)
    {
    case IDLE:
        if (upload_active)
            upload_status = START;
        break;
    case START:
        upload_status = MASS_ERASE;
        break;
    case MASS_ERASE:
        if (upload_size == 0 || upload_size > FLASH_SIZE)
        {
            upload_error = upload_size == 0 ? ERR_EMPTY_FILE : ERR_FILE_TOO_LARGE;
            upload_status = COMPLETED_ERR;
            break;
        }
        upload_status = PROGRAM;
        /* fall through - the first block is written at once */
    case PROGRAM:
        if (upload_written == upload_size)
            upload_status = COMPLETED_OK;
        else
            upload_written += upload_size - upload_written < BYTES_PER_STEP ? upload_size - upload_written : BYTES_PER_STEP;
        break;
    }
    *status = upload_status;
    *percent = upload_size ? (unsigned)(100ULL * upload_written / upload_size) : 0;
    *error = upload_error;
    return 1;
}

int Dll_WaitUploadTermination(unsigned *error, unsigned timeout)
{
    *error = upload_error;
    upload_active = 0;
    upload_status = IDLE;
    return 1;
}
