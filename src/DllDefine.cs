/*
 * Declares the constants, enums and fixed-layout structs that describe controllers, disk ports,
 * RAID sets, firmware and SMART data as they are laid out in unmanaged memory for interop
 * marshalling. The size constants at the top set the SizeConst of the fixed arrays, so changing
 * one resizes each struct built on it and shifts every later field offset. Controller nests five
 * DiskPort and five RaidPort records, and each RaidPort nests five RaidMember records, all packed
 * with no padding. The enums give names to numeric codes that the structs hold in plain byte
 * fields.
 */
using System;
using System.Runtime.InteropServices;

namespace VeldaNix
{
    public class DllDefine
    {
        #region Configration
        /// <summary>
        /// Controller embeds one DiskPort per disk slot and one RaidPort per RAID slot, so these
        /// counts fix its size: with the values shown it is 2361 bytes, that is 281 header bytes
        /// plus 5 × 230 plus 5 × 186.
        /// </summary>
        public const int MAX_CONTROLLER_SUPPORT = 8;
        public const int MAX_DISK_IN_CONTROLLER = 5;
        public const int MAX_RAID_IN_CONTROLLER = 5;
        public const int MAX_DISK_IN_RAID = 5;

        /// <summary>
        /// Byte lengths of the fixed text and password buffers; the marshaller copies them as raw
        /// bytes, so any terminator or padding is left for the caller to strip.
        /// </summary>
        public const int DRIVENAME_LEN = 256;
        public const int MODELNAME_LEN = 40;
        public const int SERIALNUMBER_LENGTH = 20;
        public const int DISK_FIRMWAREVERSION_LENGTH = 9;
        /// <summary>
        /// Each disk has two page slots, so the per-page arrays in DiskPort are indexed 0 or 1.
        /// </summary>
        public const int MAX_PAGE_IN_DISK = 2;
        public const int PASSWORD_LEN = 8;

        public const int NUMBER_SATA_SMART_ATTRIBUTES = 30;
        public const int NUMBER_NVME_SMART_ATTRIBUTES = 15;

        /// <summary>
        /// Shorter aliases of the limits above; because they are const, their values are copied
        /// into calling code at compile time, so changing one here requires rebuilding the callers.
        /// </summary>
        public class Macro
        {
            public const int MAX_CONTROLLER = MAX_CONTROLLER_SUPPORT;
            public const int MAX_PORT = MAX_DISK_IN_CONTROLLER;
            public const int MAX_RAID = MAX_RAID_IN_CONTROLLER;
        }
        #endregion

        #region Enum
        /// <summary>
        /// The two spare names are aliases of 2 and 1, so Enum.ToString on those values may return
        /// either the plain name or the spare name.
        /// </summary>
        public enum EnumDiskPortType
        {
            DiskPortTypeNull = 0x00,
            DiskPortTypeHdd = 0x01,
            DiskPortTypeRaid = 0x02,
            DiskPortTypeOdd = 0x03,
            DiskPortTypeBad = 0x04,
            DiskPortTypeHost = 0x07,
            DiskPortTypeOff = 0x06,
            // A spare (state 3) is local on a RAID port and global on a plain disk port.
            DiskPortTypeLocalSpare = DiskPortTypeRaid,
            DiskPortTypeGlobalSpare = DiskPortTypeHdd
        }

        /// <summary>
        /// Speed generations start at 1, and 0 marks a port with nothing connected.
        /// </summary>
        public enum EnumDiskPortSpeed
        {
            DiskPortSpeedNoConnect = 0x00,
            DiskPortSpeedG1 = 0x01,
            DiskPortSpeedG2 = 0x02,
            DiskPortSpeedG3 = 0x03,
            DiskPortSpeedG4 = 0x04
        }

        /// <summary>
        /// Each value is the base-2 exponent of the lane count, so the count is 1 &lt;&lt; value: 3
        /// gives 1 &lt;&lt; 3 = 8 lanes, matching DiskPortLANE8.
        /// </summary>
        public enum EnumDiskPortLANE
        {
            DiskPortLANE1 = 0x00,
            DiskPortLANE2 = 0x01,
            DiskPortLANE4 = 0x02,
            DiskPortLANE8 = 0x03,
            DiskPortLANE16 = 0x04
        }

        public enum EnumDiskPortState
        {
            DiskPortStateNull = 0x00,
            DiskPortStateValid = 0x01,
            DiskPortStateHookPm = 0x02,
            DiskPortStateSpare = 0x03,
            DiskPortStateBad = 0x04,
            DiskPortStateRepair = 0x05,
            DiskPortStateRaidFull = 0x06,
            DiskPortStatePortFull = 0x07
        }

        /// <summary>
        /// Codes 0, 1, 3 and 5 match their RAID numbers, but 2, 4 and 6 stand for JBOD, Clone and
        /// RAID10, so a code cannot be read directly as a RAID number.
        /// </summary>
        public enum EnumRaidPortLevel
        {
            RaidLevelR0 = 0,
            RaidLevelR1 = 1,
            RaidLevelJBOD = 2,
            RaidLevelR3 = 3,
            RaidLevelClone = 4,
            RaidLevelR5 = 5,
            RaidLevelR10 = 6
        }

        public enum EnumRaidPortState
        {
            RaidStateNull = 0,  //PortState of a RAID slot not in use
            /// <summary>
            /// This shares 0 with RaidStateNull, so Enum.ToString on 0 may return either name;
            /// compare numeric values rather than names.
            /// </summary>
            RaidStateBroken = 0,
            RaidStateDegrade = 1,
            RaidStateRebuilding = 2,
            RaidStateNormal = 3,
            RaidStateDamage = 4,
            RaidStateExpansion = 5,  //Raid Expansion
            RaidStateBackup = 6  //Clone RAID
        }

        /// <summary>
        /// No member has the value 0, so a zeroed priority byte casts to an unnamed value.
        /// </summary>
        public enum EnumReBuildPriority
        {
            Lowest = 1,
            Low = 2,
            Median = 3,
            High = 4,
            Highest = 5
        }

        public enum JMChipType
        {
            JM39XSeries = 0,   //JM390 / JM391 / JM393
            JM56XSeries = 1,   //JM560 / JM561 / JM563
            JM59XSeries = 2,   //JM590 / JM591 / JM592 / JM593 / JM595
            JM586Series = 3,   //JM586 / JM588
            JMUnKnow = 4
        }

        /// <summary>
        /// Members after the first take the next values, so Sata is 1 and Nvme is 2.
        /// </summary>
        public enum JMInterfaceType
        {
            InterfaceTypeUnKnown = 0,
            InterfaceTypeSata,
            InterfaceTypeNvme
        }
        #endregion

        #region Struct

        /// <summary>
        /// Pack = 1 removes all padding, so every field sits directly after the one before it and
        /// the layout must match the native definition byte for byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Controller
        {
            /// <summary>
            /// U1 marshals the bool as a single byte; the default four-byte form would shift every
            /// later field by three bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UsedFlag;
            /// <summary>
            /// An enum field marshals as its underlying int, so this field takes four bytes while
            /// its neighbours take one.
            /// </summary>
            public JMInterfaceType InterfaceType;
            public byte ParentControllerIndex;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = DRIVENAME_LEN)]
            public byte[] DriveName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = PASSWORD_LEN)]
            public byte[] GlobalPassword;
            public byte AESPowerOnState;
            public UInt16 ChipID;
            public UInt32 ControllerNumber;
            public UInt32 SectorSize;
            /// <summary>
            /// Fixed arrays of structs are laid out inline, not as pointers: Disk spans 5 × 230 =
            /// 1150 bytes starting at offset 281, and RAID follows it directly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_CONTROLLER)]
            public DiskPort[] Disk;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_RAID_IN_CONTROLLER)]
            public RaidPort[] RAID;
        }

        /// <summary>
        /// Marshals to 230 bytes; its name, serial and version fields are raw byte buffers, not
        /// strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DiskPort
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODELNAME_LEN)]
            public byte[] ModelName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNUMBER_LENGTH)]
            public byte[] SerialNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = DISK_FIRMWAREVERSION_LENGTH)]
            public byte[] FirmwareVersion;
            public UInt32 SectorSize;
            public UInt32 Capacity;
            public UInt16 CapacityOffset;
            public byte PortType;
            public byte PortSpeed;
            public byte PortLANE;
            public byte EZBackupSupport;
            public UInt16 PortErrorStatus;
            /// <summary>
            /// State, RAIDIndex and MemberIndex each hold one byte per page slot, so element 1
            /// describes the second page.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PAGE_IN_DISK)]
            public byte[] State;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PAGE_IN_DISK)]
            public byte[] RAIDIndex;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PAGE_IN_DISK)]
            public byte[] MemberIndex;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODELNAME_LEN)]
            public byte[] RAIDNamePage0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODELNAME_LEN)]
            public byte[] RAIDNamePage1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNUMBER_LENGTH)]
            public byte[] RAIDSerialNumberPage0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNUMBER_LENGTH)]
            public byte[] RAIDSerialNumberPage1;
            /// <summary>
            /// Each per-page array of 32-bit values takes 2 × 4 = 8 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PAGE_IN_DISK)]
            public UInt32[] RAIDSegBase;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PAGE_IN_DISK)]
            public UInt32[] RAIDSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PAGE_IN_DISK)]
            public byte[] RAIDEZBackupSupport;
            public byte PMP;
        }

        /// <summary>
        /// With Pack = 1, PageSegBase starts at offset 3 rather than 4, which makes an 11-byte
        /// record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SPARE_DISK_INFO
        {
            public byte EZBackupSupport;
            public byte SATAPage;
            public byte SATAPort;
            public UInt32 PageSegBase;
            public UInt32 PageSize;
        }

        /// <summary>
        /// Each record is 18 bytes. RaidPort always embeds five of them inline and keeps
        /// RAIDMemberCount as a separate byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RaidMember
        {
            public byte Ready;
            public byte Port;
            public UInt32 Capacity;
            public UInt16 CapacityOffset;
            public byte LBA48BitSupport;
            public byte SATAPage;
            public UInt32 SATABase;
            public UInt32 SATASize;
        }

        /// <summary>
        /// Marshals to 186 bytes, 90 of which are the five inline RaidMember records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RaidPort
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MODELNAME_LEN)]
            public byte[] ModelName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNUMBER_LENGTH)]
            public byte[] SerialNumber;
            public byte EZBackupSupport;
            public UInt32 Capacity;
            public UInt16 CapacityOffset;
            public byte PortState;			// 0: Broken, 1: Degrade, 2: Rebuilding, 3: Normal, 4: Damage
            public byte RAIDEnable;			// Switch between RAID mode and JBOD mode
            public byte RAIDStatus;			// 1: Normal, 0: Broken, 2: Degrade, 3: Rebuilding, 4: Damage
            public byte RAIDLevel;			// 0: RAID0, 1: RAID1, 2: JBOD, 3: RAID3, 4: Cloen RAID, 5: RAID5, 6: RAID10
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = PASSWORD_LEN)]
            public byte[] Password;
            public byte MarkType;
            public byte MarkMember;
            public UInt32 MarkLevel;
            public UInt16 MarkLevelOffset;
            public byte RebuildPriority; // 1: Lowest, 2: Low, 3: Median, 4: High, 5: Highest
            public UInt32 StandbyTimer10S;
            public byte RAIDMemberCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_RAID)]
            public RaidMember[] RAIDMember;
            public byte AESState;      	// 1: setting, 2: setting disk, 3: setting management, 4: setting ok, 5: AES Support
            public byte AESActive;		// 0: Disabled, 1: Enabled
            public byte PMP;
        }

        /// <summary>
        /// Marshals to 106 bytes. Its name buffer is 32 bytes, shorter than the 40-byte
        /// MODELNAME_LEN buffer in RaidPort, and each Member array holds one entry per member slot,
        /// indexed 0 to 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RaidVolume
        {
            public byte RAIDLevel;
            public byte EZBackupSupport;
            public UInt32 RAIDCapacity; //Sector
            public UInt32 RAIDCapacityOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] RAIDName;
            public byte MemberCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_RAID)]
            public byte[] MemberFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_RAID)]
            public byte[] MemberPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_RAID)]
            public UInt32[] MemberSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_RAID)]
            public byte[] MemberPage;	//For 32 PORT Location
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISK_IN_RAID)]
            public UInt32[] MemberSegBase;	//For 32-port Location
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = PASSWORD_LEN)]
            public byte[] Password;
        }

        /// <summary>
        /// Packed to 81 bytes. FunctionSupport is a bit mask, so test a bit with AND: a value of 3
        /// has both bit 0 and bit 1 set.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FIRMWARE_INFO
        {
            public byte ChipType;			// 0: JM39X series, 1: JM56X series, 2: JM59X series
            public byte FirmwareOptionByte0;     // Bit7: Tester, Bit6: Production, Bit5: ENG 1, Bit4: ENG 0
            public UInt16 FirmwareVersion;        // xx.yy
            public byte FlashNumber;
            public UInt32 FunctionSupport;       // Bit0: SATA, Bit1: NVMe, Bit2: USD
            public UInt32 ProductID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ProductName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Manufacturer;
            public UInt32 FirmwareDateCode;      // DateCode + Time
        }

        /// <summary>
        /// Each attribute record is 12 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SATA_SMART_INFO
        {
            public byte AttributeId;
            public UInt16 AttributeFlags;
            public byte CurrentValue;
            public byte WorstValue;
            public byte ThresholdValue;
            /// <summary>
            /// Bytes combine low to high, so {0x10, 0x02, 0, 0, 0, 0} forms 0x0210 = 528.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] RawValue;  // [5]: MSB, [0]: LSB
        }

        /// <summary>
        /// A 16-byte record. RawDataHi comes before RawDataLo in memory, so the native side must
        /// store that half first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NVME_SMART_INFO
        {
            public UInt64 RawDataHi;
            public UInt64 RawDataLo;
        }
        #endregion
    }
}
