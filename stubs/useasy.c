/*
 * Stand-in for the check scanner's native library useasy.dll. It is not the scanner's driver:
 * it plays the device with a folder, so that ImageScan can run where no scanner is attached.
 * Only the six functions that ImageScan calls are here, with the signatures of its DllImports.
 *
 * The feeder is the folder "feeder" in the current directory. A check in it is three files that
 * share a name: NAME.micr (its MICR line), NAME.front.tif and NAME.back.tif (its images). Checks
 * feed in name order, starting again at the first one on every USE_Init.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define USE_SCANMODE 45
#define USE_ENGLISHERROROFFSET 1000
#define USE_OKAY 0
#define USE_ERROR_FEEDER_EMPTY 1
#define USE_ERROR_COMMAND_SEQ 8
#define USE_ERROR_NOSCANNER 9
#define USE_ERROR_BADPARAM 11
#define USE_ERROR_NOIMAGE 16

#define FEEDER "feeder"
#define MICR_MAX 99

static const char *messages[] = {
    [USE_OKAY] = "Okay",
    [USE_ERROR_FEEDER_EMPTY] = "Feeder is empty",
    [USE_ERROR_COMMAND_SEQ] = "Command out of sequence, the scanner is not open",
    [USE_ERROR_NOSCANNER] = "No scanner is attached",
    [USE_ERROR_BADPARAM] = "Bad parameter",
    [USE_ERROR_NOIMAGE] = "No image",
};

static int device_open;
static int scan_mode;
static int checks_fed;
static char check_name[4096];
static int image_sizes[3];

static int is_micr(const struct dirent *entry)
{
    size_t length = strlen(entry->d_name);
    return length > 5 && strcmp(entry->d_name + length - 5, ".micr") == 0;
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

static char *check_path(const char *suffix)
{
    static char path[4200];
    snprintf(path, sizeof path, FEEDER "/%s%s", check_name, suffix);
    return path;
}

static int file_size(const char *suffix)
{
    struct stat info;
    return stat(check_path(suffix), &info) == 0 ? (int)info.st_size : -1;
}

int USE_Init(char *szOptions)
{
    struct stat info;
    (void)szOptions;
    device_open = stat(FEEDER, &info) == 0 && S_ISDIR(info.st_mode);
    checks_fed = 0;
    check_name[0] = '\0';
    return device_open ? USE_OKAY : USE_ERROR_NOSCANNER;
}

int USE_Exit(int iOption)
{
    (void)iOption;
    if (!device_open)
        return USE_ERROR_COMMAND_SEQ;
    device_open = 0;
    return USE_OKAY;
}

int USE_GetInfo(int iParameter, char *szBuffer, int *piValue)
{
    int code = iParameter - USE_ENGLISHERROROFFSET;
    if (code >= 0 && code < (int)(sizeof messages / sizeof messages[0]) && messages[code])
    {
        snprintf(szBuffer, MICR_MAX + 1, "%s", messages[code]);
        return USE_OKAY;
    }
    if (!device_open)
        return USE_ERROR_COMMAND_SEQ;
    if (iParameter != USE_SCANMODE)
        return USE_ERROR_BADPARAM;
    *piValue = scan_mode;
    return USE_OKAY;
}

int USE_SetParam(int iParameter, int iValue)
{
    if (!device_open)
        return USE_ERROR_COMMAND_SEQ;
    if (iParameter == USE_SCANMODE)
        scan_mode = iValue;
    return USE_OKAY;
}

int USE_Scan(char *szMICR, int *piSizeFrontTiff, int *piSizeBackTiff,
             int *piSizeFrontGrayscale, int *piSizeBackGrayscale, int *piSizeFrontUVImage)
{
    struct dirent **entries;
    FILE *micr;
    int count, fed;

    if (!device_open)
        return USE_ERROR_COMMAND_SEQ;
    count = scandir(FEEDER, &entries, is_micr, by_name);
    if (count < 0)
        return USE_ERROR_FEEDER_EMPTY;
    fed = count > checks_fed;
    if (fed)
        snprintf(check_name, sizeof check_name, "%.*s", (int)strlen(entries[checks_fed]->d_name) - 5,
                 entries[checks_fed]->d_name);
    while (count-- > 0)
        free(entries[count]);
    free(entries);
    if (!fed)
        return USE_ERROR_FEEDER_EMPTY;
    checks_fed++;

    szMICR[0] = '\0';
    if ((micr = fopen(check_path(".micr"), "r")) != NULL)
    {
        if (fgets(szMICR, MICR_MAX + 1, micr) == NULL)
            szMICR[0] = '\0';
        fclose(micr);
    }
    szMICR[strcspn(szMICR, "\r\n")] = '\0';

    image_sizes[1] = file_size(".front.tif");
    image_sizes[2] = file_size(".back.tif");
    if (image_sizes[1] < 0 || image_sizes[2] < 0)
    {
        check_name[0] = '\0';
        return USE_ERROR_NOIMAGE;
    }
    *piSizeFrontTiff = image_sizes[1];
    *piSizeBackTiff = image_sizes[2];
    *piSizeFrontGrayscale = 0;
    *piSizeBackGrayscale = 0;
    *piSizeFrontUVImage = 0;
    return USE_OKAY;
}

int USE_GetImage(int iIndex, unsigned char *bImageBuffer)
{
    static const char *suffixes[] = { NULL, ".front.tif", ".back.tif" };
    FILE *image;
    size_t read;

    if (!device_open)
        return USE_ERROR_COMMAND_SEQ;
    if (iIndex < 1 || iIndex > 2 || check_name[0] == '\0')
        return USE_ERROR_NOIMAGE;
    if ((image = fopen(check_path(suffixes[iIndex]), "rb")) == NULL)
        return USE_ERROR_NOIMAGE;
    read = fread(bImageBuffer, 1, (size_t)image_sizes[iIndex], image);
    fclose(image);
    return read == (size_t)image_sizes[iIndex] ? USE_OKAY : USE_ERROR_NOIMAGE;
}
