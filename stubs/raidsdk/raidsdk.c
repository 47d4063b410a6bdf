/*
 * Stand-in for the disk controller's native SDK library (RaidSdk), built as libRaidSdk.so.
 * The controller and the maker's library can't be had here: this library keeps the device's
 * state in a plain-text file instead (its format is written at the top of device.txt beside
 * this file), read on every call and written back by the calls that change the device.
 * The file's path is taken from the environment variable RAIDSDK_DEVICE, else "device.txt"
 * in the working directory. It exports only the functions that RaidDllAPI declares, with the
 * records laid out byte for byte as DllDefine declares them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_CONTROLLER_SUPPORT 8
#define MAX_DISK_IN_CONTROLLER 5
#define MAX_RAID_IN_CONTROLLER 5
#define MAX_DISK_IN_RAID 5
#define MODELNAME_LEN 40
#define SERIALNUMBER_LENGTH 20
#define MAX_PAGE_IN_DISK 2
#define PASSWORD_LEN 8

#pragma pack(push, 1)
typedef struct {
    unsigned char ModelName[MODELNAME_LEN];
    unsigned char SerialNumber[SERIALNUMBER_LENGTH];
    unsigned char FirmwareVersion[9];
    unsigned int SectorSize;
    unsigned int Capacity;
    unsigned short CapacityOffset;
    unsigned char PortType, PortSpeed, PortLANE, EZBackupSupport;
    unsigned short PortErrorStatus;
    unsigned char State[MAX_PAGE_IN_DISK];
    unsigned char RAIDIndex[MAX_PAGE_IN_DISK];
    unsigned char MemberIndex[MAX_PAGE_IN_DISK];
    unsigned char RAIDNamePage0[MODELNAME_LEN];
    unsigned char RAIDNamePage1[MODELNAME_LEN];
    unsigned char RAIDSerialNumberPage0[SERIALNUMBER_LENGTH];
    unsigned char RAIDSerialNumberPage1[SERIALNUMBER_LENGTH];
    unsigned int RAIDSegBase[MAX_PAGE_IN_DISK];
    unsigned int RAIDSize[MAX_PAGE_IN_DISK];
    unsigned char RAIDEZBackupSupport[MAX_PAGE_IN_DISK];
    unsigned char PMP;
} DiskPort;

typedef struct {
    unsigned char EZBackupSupport, SATAPage, SATAPort;
    unsigned int PageSegBase, PageSize;
} SpareDiskInfo;

typedef struct {
    unsigned char Ready, Port;
    unsigned int Capacity;
    unsigned short CapacityOffset;
    unsigned char LBA48BitSupport, SATAPage;
    unsigned int SATABase, SATASize;
} RaidMember;

typedef struct {
    unsigned char ModelName[MODELNAME_LEN];
    unsigned char SerialNumber[SERIALNUMBER_LENGTH];
    unsigned char EZBackupSupport;
    unsigned int Capacity;
    unsigned short CapacityOffset;
    unsigned char PortState, RAIDEnable, RAIDStatus, RAIDLevel;
    unsigned char Password[PASSWORD_LEN];
    unsigned char MarkType, MarkMember;
    unsigned int MarkLevel;
    unsigned short MarkLevelOffset;
    unsigned char RebuildPriority;
    unsigned int StandbyTimer10S;
    unsigned char RAIDMemberCount;
    RaidMember RAIDMember[MAX_DISK_IN_RAID];
    unsigned char AESState, AESActive, PMP;
} RaidPort;

typedef struct {
    unsigned char UsedFlag;
    int InterfaceType;
    unsigned char ParentControllerIndex;
    unsigned char DriveName[256];
    unsigned char GlobalPassword[PASSWORD_LEN];
    unsigned char AESPowerOnState;
    unsigned short ChipID;
    unsigned int ControllerNumber;
    unsigned int SectorSize;
    DiskPort Disk[MAX_DISK_IN_CONTROLLER];
    RaidPort RAID[MAX_RAID_IN_CONTROLLER];
} Controller;

typedef struct {
    unsigned char RAIDLevel, EZBackupSupport;
    unsigned int RAIDCapacity, RAIDCapacityOffset;
    unsigned char RAIDName[32];
    unsigned char MemberCount;
    unsigned char MemberFlag[MAX_DISK_IN_RAID];
    unsigned char MemberPort[MAX_DISK_IN_RAID];
    unsigned int MemberSize[MAX_DISK_IN_RAID];
    unsigned char MemberPage[MAX_DISK_IN_RAID];
    unsigned int MemberSegBase[MAX_DISK_IN_RAID];
    unsigned char Password[PASSWORD_LEN];
} RaidVolume;
#pragma pack(pop)

enum { RAID_STATUS_REBUILDING = 2, RAID_STATUS_NORMAL = 3 };

static unsigned short chipType;
static char header[8192];               /* the file's leading comment lines, written back as read */
static Controller device[MAX_CONTROLLER_SUPPORT];
static unsigned char deviceCount;

static const char *DevicePath(void)
{
    const char *path = getenv("RAIDSDK_DEVICE");
    return path && *path ? path : "device.txt";
}

/* Copies text into a fixed field, zero-padded; a field of the file reads back the same way. */
static void SetText(unsigned char *field, size_t size, const char *text)
{
    memset(field, 0, size);
    strncpy((char *)field, text, size);
}

static void GetText(char *out, const unsigned char *field, size_t size)
{
    memcpy(out, field, size);
    out[size] = 0;
}

static char *Trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t') s++;
    end = s + strlen(s);
    while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r' || end[-1] == '\n')) end--;
    *end = 0;
    return s;
}

/* Splits a line at '|' into at most max trimmed fields; the missing ones are empty. */
static int Split(char *line, char **fields, int max)
{
    int n = 0;
    char *bar;
    while (n < max) {
        bar = strchr(line, '|');
        if (bar) *bar = 0;
        fields[n++] = Trim(line);
        if (!bar) break;
        line = bar + 1;
    }
    for (int i = n; i < max; i++) fields[i] = "";
    return n;
}

static unsigned int Number(const char *field)
{
    return (unsigned int)strtoul(field, NULL, 0);
}

static void ReadDisk(Controller *c, char **f)
{
    unsigned int port = Number(f[1]);
    DiskPort *d;
    if (port >= MAX_DISK_IN_CONTROLLER) return;
    d = &c->Disk[port];
    SetText(d->ModelName, MODELNAME_LEN, f[2]);
    SetText(d->SerialNumber, SERIALNUMBER_LENGTH, f[3]);
    d->Capacity = Number(f[4]);
    d->SectorSize = Number(f[5]);
    d->PortType = (unsigned char)Number(f[6]);
    d->State[0] = (unsigned char)Number(f[7]);
    d->RAIDIndex[0] = (unsigned char)Number(f[8]);
    d->MemberIndex[0] = (unsigned char)Number(f[9]);
    SetText(d->RAIDNamePage0, MODELNAME_LEN, f[10]);
    SetText(d->RAIDSerialNumberPage0, SERIALNUMBER_LENGTH, f[11]);
}

static void ReadRaid(Controller *c, char **f)
{
    unsigned int slot = Number(f[1]);
    RaidPort *r;
    char *member;
    if (slot >= MAX_RAID_IN_CONTROLLER) return;
    r = &c->RAID[slot];
    SetText(r->ModelName, MODELNAME_LEN, f[2]);
    SetText(r->SerialNumber, SERIALNUMBER_LENGTH, f[3]);
    r->Capacity = Number(f[4]);
    r->PortState = (unsigned char)Number(f[5]);
    r->RAIDEnable = (unsigned char)Number(f[6]);
    r->RAIDStatus = (unsigned char)Number(f[7]);
    r->RAIDLevel = (unsigned char)Number(f[8]);
    SetText(r->Password, PASSWORD_LEN, f[9]);
    for (member = strtok(f[10], ","); member && r->RAIDMemberCount < MAX_DISK_IN_RAID; member = strtok(NULL, ",")) {
        RaidMember *m = &r->RAIDMember[r->RAIDMemberCount++];
        char *size = strchr(member, ':');
        m->Ready = 1;
        m->Port = (unsigned char)Number(Trim(member));
        m->Capacity = m->SATASize = size ? Number(size + 1) : 0;
    }
    r->MarkMember = (unsigned char)Number(f[11]);
    r->MarkLevel = Number(f[12]);
}

/* Loads the device file into device[]; a missing file is a device with no controller. */
static void Load(void)
{
    char line[1024];
    char *f[13];
    int inHeader = 1;
    FILE *file = fopen(DevicePath(), "r");
    memset(device, 0, sizeof(device));
    deviceCount = 0;
    header[0] = 0;
    if (!file) return;
    while (fgets(line, sizeof(line), file)) {
        if (line[0] == '#') {
            if (inHeader && strlen(header) + strlen(line) < sizeof(header)) strcat(header, line);
            continue;
        }
        inHeader = 0;
        Split(line, f, 13);
        if (strcmp(f[0], "controller") == 0 && deviceCount < MAX_CONTROLLER_SUPPORT) {
            Controller *c = &device[deviceCount];
            c->UsedFlag = 1;
            c->InterfaceType = 1;
            c->ControllerNumber = deviceCount++;
            c->SectorSize = Number(f[1]);
        } else if (strcmp(f[0], "disk") == 0 && deviceCount > 0) {
            ReadDisk(&device[deviceCount - 1], f);
        } else if (strcmp(f[0], "raid") == 0 && deviceCount > 0) {
            ReadRaid(&device[deviceCount - 1], f);
        }
    }
    fclose(file);
}

/* Writes device[] to a new file that then takes the device file's place, so that a reader never
   sees half of it. */
static void Save(void)
{
    char a[MODELNAME_LEN + 1], b[MODELNAME_LEN + 1], c[MODELNAME_LEN + 1], d[MODELNAME_LEN + 1];
    char path[4096];
    FILE *file;
    snprintf(path, sizeof(path), "%s.new", DevicePath());
    file = fopen(path, "w");
    if (!file) return;
    fputs(header, file);
    for (int i = 0; i < deviceCount; i++) {
        fprintf(file, "controller | %u\n", device[i].SectorSize);
        for (int p = 0; p < MAX_DISK_IN_CONTROLLER; p++) {
            DiskPort *k = &device[i].Disk[p];
            if (k->PortType == 0) continue;
            GetText(a, k->ModelName, MODELNAME_LEN);
            GetText(b, k->SerialNumber, SERIALNUMBER_LENGTH);
            fprintf(file, "disk | %d | %s | %s | %u | %u | %u | %u", p, a, b, k->Capacity, k->SectorSize, k->PortType, k->State[0]);
            if (k->PortType == 2) {
                GetText(c, k->RAIDNamePage0, MODELNAME_LEN);
                GetText(d, k->RAIDSerialNumberPage0, SERIALNUMBER_LENGTH);
                fprintf(file, " | %u | %u | %s | %s", k->RAIDIndex[0], k->MemberIndex[0], c, d);
            }
            fputc('\n', file);
        }
        for (int s = 0; s < MAX_RAID_IN_CONTROLLER; s++) {
            RaidPort *r = &device[i].RAID[s];
            if (r->PortState == 0) continue;
            GetText(a, r->ModelName, MODELNAME_LEN);
            GetText(b, r->SerialNumber, SERIALNUMBER_LENGTH);
            GetText(c, r->Password, PASSWORD_LEN);
            fprintf(file, "raid | %d | %s | %s | %u | %u | %u | %u | %u | %s | ", s, a, b, r->Capacity,
                    r->PortState, r->RAIDEnable, r->RAIDStatus, r->RAIDLevel, c);
            for (int m = 0; m < r->RAIDMemberCount; m++)
                fprintf(file, "%s%u:%u", m ? "," : "", r->RAIDMember[m].Port, r->RAIDMember[m].Capacity);
            fprintf(file, " | %u | %u\n", r->MarkMember, r->MarkLevel);
        }
    }
    fclose(file);
    rename(path, DevicePath());
}

/* Makes a disk a member (state 2) or a local spare (state 3) of a RAID slot. */
static void JoinRaid(DiskPort *disk, const RaidPort *raid, unsigned char slot, unsigned char member, unsigned char state)
{
    disk->PortType = 2;
    disk->State[0] = state;
    disk->RAIDIndex[0] = slot;
    disk->MemberIndex[0] = member;
    memcpy(disk->RAIDNamePage0, raid->ModelName, MODELNAME_LEN);
    memcpy(disk->RAIDSerialNumberPage0, raid->SerialNumber, SERIALNUMBER_LENGTH);
}

void InitAPISettings(void)
{
}

void SetChipType(int chip)
{
    chipType = (unsigned short)chip;
}

void GetSDKVersion(unsigned char *version)
{
    SetText(version, 16, "STUB 1.0");
}

unsigned char GetControllerList(Controller *controllers)
{
    int changed = 0;
    Load();
    for (int i = 0; i < deviceCount; i++) {
        device[i].ChipID = chipType;
        for (int s = 0; s < MAX_RAID_IN_CONTROLLER; s++) {
            RaidPort *r = &device[i].RAID[s];
            if (r->RAIDStatus != RAID_STATUS_REBUILDING) continue;
            r->MarkLevel += r->Capacity / 10 ? r->Capacity / 10 : 1;
            if (r->MarkLevel >= r->Capacity) {
                r->RAIDStatus = RAID_STATUS_NORMAL;
                r->MarkLevel = 0;
            }
            changed = 1;
        }
    }
    if (changed) Save();
    memcpy(controllers, device, sizeof(device));
    return deviceCount;
}

void CopyController(Controller *dst, const Controller *src, unsigned char count)
{
    memcpy(dst, src, count * sizeof(Controller));
}

int CompareController(const Controller *a, const Controller *b, unsigned char count)
{
    return memcmp(a, b, count * sizeof(Controller));
}

int CompareDisk(const DiskPort *a, const DiskPort *b, unsigned char count)
{
    return memcmp(a, b, count * sizeof(DiskPort));
}

int CompareRaid(const RaidPort *a, const RaidPort *b, unsigned int count)
{
    return memcmp(a, b, count * sizeof(RaidPort));
}

/* Returns 0 when every volume got a free slot, 1 otherwise. */
int CreateRAID(unsigned char controller, unsigned char count, const RaidVolume *volumes, const Controller *controllers)
{
    int result = 0;
    Load();
    if (controller >= deviceCount) return 1;
    for (int v = 0; v < count; v++) {
        const RaidVolume *volume = &volumes[v];
        int slot = 0;
        RaidPort *r;
        char text[SERIALNUMBER_LENGTH + 1];
        while (slot < MAX_RAID_IN_CONTROLLER && device[controller].RAID[slot].PortState != 0) slot++;
        if (slot == MAX_RAID_IN_CONTROLLER) { result = 1; break; }
        r = &device[controller].RAID[slot];
        memset(r, 0, sizeof(*r));
        snprintf(text, sizeof(text), "Volume %d", slot + 1);
        SetText(r->ModelName, MODELNAME_LEN, text);
        snprintf(text, sizeof(text), "%08lX%02d", (unsigned long)time(NULL), slot);
        SetText(r->SerialNumber, SERIALNUMBER_LENGTH, text);
        r->PortState = 1;
        r->RAIDEnable = 1;
        r->RAIDStatus = RAID_STATUS_NORMAL;
        r->RAIDLevel = volume->RAIDLevel;
        r->Capacity = volume->RAIDCapacity;
        memcpy(r->Password, volume->Password, PASSWORD_LEN);
        for (int m = 0; m < volume->MemberCount && m < MAX_DISK_IN_RAID; m++) {
            unsigned char port = volume->MemberPort[m];
            if (port >= MAX_DISK_IN_CONTROLLER) continue;
            r->RAIDMember[r->RAIDMemberCount].Ready = 1;
            r->RAIDMember[r->RAIDMemberCount].Port = port;
            r->RAIDMember[r->RAIDMemberCount].Capacity = volume->MemberSize[m];
            r->RAIDMember[r->RAIDMemberCount].SATASize = volume->MemberSize[m];
            JoinRaid(&device[controller].Disk[port], r, (unsigned char)slot, r->RAIDMemberCount++, 2);
        }
    }
    Save();
    return result;
}

static int SameMembers(const RaidPort *raid, const RaidVolume *volume)
{
    if (raid->RAIDMemberCount != volume->MemberCount) return 0;
    for (int m = 0; m < raid->RAIDMemberCount; m++)
        if (raid->RAIDMember[m].Port != volume->MemberPort[m]) return 0;
    return 1;
}

/* Returns 0 when every volume was found and deleted, 1 otherwise. */
int DeleteRAID(unsigned char controller, unsigned char count, const RaidVolume *volumes, const Controller *controllers)
{
    int result = 0;
    Load();
    if (controller >= deviceCount) return 1;
    for (int v = 0; v < count; v++) {
        Controller *c = &device[controller];
        int slot = 0;
        while (slot < MAX_RAID_IN_CONTROLLER && (c->RAID[slot].PortState == 0
               || strncmp((const char *)c->RAID[slot].ModelName, (const char *)volumes[v].RAIDName, 32) != 0)) slot++;
        if (slot == MAX_RAID_IN_CONTROLLER) {
            slot = 0;
            while (slot < MAX_RAID_IN_CONTROLLER && (c->RAID[slot].PortState == 0 || !SameMembers(&c->RAID[slot], &volumes[v]))) slot++;
        }
        if (slot == MAX_RAID_IN_CONTROLLER) { result = 1; continue; }
        memset(&c->RAID[slot], 0, sizeof(RaidPort));
        /* Members and local spares of the slot become plain disks again. */
        for (int p = 0; p < MAX_DISK_IN_CONTROLLER; p++) {
            DiskPort *d = &c->Disk[p];
            if (d->PortType != 2 || d->RAIDIndex[0] != slot) continue;
            d->PortType = 1;
            d->State[0] = 2;
            d->RAIDIndex[0] = 0;
            d->MemberIndex[0] = 0;
            memset(d->RAIDNamePage0, 0, MODELNAME_LEN);
            memset(d->RAIDSerialNumberPage0, 0, SERIALNUMBER_LENGTH);
        }
    }
    Save();
    return result;
}

/* Returns 0 when the RAID exists and every spare was set, 1 otherwise. */
int AddSpareDisk(unsigned char controller, unsigned char count, unsigned char raidIndex, const SpareDiskInfo *spares)
{
    int result = 0;
    Load();
    if (controller >= deviceCount || raidIndex >= MAX_RAID_IN_CONTROLLER || device[controller].RAID[raidIndex].PortState == 0) return 1;
    for (int s = 0; s < count; s++) {
        if (spares[s].SATAPort >= MAX_DISK_IN_CONTROLLER) { result = 1; continue; }
        JoinRaid(&device[controller].Disk[spares[s].SATAPort], &device[controller].RAID[raidIndex], raidIndex, 0, 3);
    }
    Save();
    return result;
}
