using System;
using VeldaNix.View;

namespace VeldaNix
{
    /// <summary>
    /// Words for the codes in DllDefine's records, as the forms and the event list show them.
    /// </summary>
    public class StringMapping
    {
        /// <summary>
        /// The captions of CreateRaidForm's level buttons; Large shows the configured alias.
        /// </summary>
        public string GetRaidPortLevelString(DllDefine.RaidPort raidPort)
        {
            switch ((DllDefine.EnumRaidPortLevel)raidPort.RAIDLevel)
            {
                case DllDefine.EnumRaidPortLevel.RaidLevelR0:
                    return "RAID0";
                case DllDefine.EnumRaidPortLevel.RaidLevelR1:
                    return "RAID1";
                case DllDefine.EnumRaidPortLevel.RaidLevelJBOD:
                    return IniSetting.largeAlias;
                case DllDefine.EnumRaidPortLevel.RaidLevelR3:
                    return "RAID3";
                case DllDefine.EnumRaidPortLevel.RaidLevelClone:
                    return "CLONE";
                case DllDefine.EnumRaidPortLevel.RaidLevelR5:
                    return "RAID5";
                case DllDefine.EnumRaidPortLevel.RaidLevelR10:
                    return "RAID10";
                default:
                    return "unknown raid level " + raidPort.RAIDLevel;
            }
        }

        /// <summary>
        /// RAIDStatus in the words GroupForm.State shows.
        /// </summary>
        public string GetRaidPortStateString(byte state)
        {
            string[] words = { LocalLanguage.BrokenString, LocalLanguage.DegradeString, LocalLanguage.RebuildingString,
                               LocalLanguage.NormalString, "Demage", "Expansion", "Backup" };
            return state < words.Length ? words[state] : " ";
        }

        public string GetDiskPortTypeString(byte type)
        {
            return ((DllDefine.EnumDiskPortType)type).ToString();
        }

        /// <summary>
        /// A spare is named by its port type: local on a RAID port, global on a plain one.
        /// </summary>
        public string GetDiskPortStateString(byte state, byte type)
        {
            if (state == (byte)DllDefine.EnumDiskPortState.DiskPortStateSpare)
                return type == (byte)DllDefine.EnumDiskPortType.DiskPortTypeLocalSpare ? LocalLanguage.LocalSpareString : LocalLanguage.GlobalSpareString;
            return ((DllDefine.EnumDiskPortState)state).ToString();
        }

        public string GetDiskPortSpeedString(byte speed)
        {
            return ((DllDefine.EnumDiskPortSpeed)speed).ToString();
        }

        public string GetDiskPortLANEString(byte lane)
        {
            return ((DllDefine.EnumDiskPortLANE)lane).ToString();
        }
    }
}
