namespace VeldaNix.View {
    /// <summary>
    ///   用於查詢當地語系化字串等的強類型資源類別。
    /// </summary>
    // 這個類別是自動利用 StronglyTypedResourceBuilder
    // 類別透過像 ResGen 或 Visual Studio 這類工具，從 .ResX 檔
    // 中利用 Word/Add 或 Remove 成員的方式來產生的。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (利用 /str 選項)，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalLanguage {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalLanguage() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VeldaNix.View.LocalLanguage", typeof(LocalLanguage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   對所有資源查閱覆寫目前執行緒的 CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutFwTitleString {
            get {
                return ResourceManager.GetString("AboutFwTitleString", resourceCulture);
            }
        }
        
        internal static string AboutString {
            get {
                return ResourceManager.GetString("AboutString", resourceCulture);
            }
        }
        
        internal static string AddSpareDiskString {
            get {
                return ResourceManager.GetString("AddSpareDiskString", resourceCulture);
            }
        }
        
        internal static string AddSpareRemind {
            get {
                return ResourceManager.GetString("AddSpareRemind", resourceCulture);
            }
        }
        
        internal static string AddSpareString {
            get {
                return ResourceManager.GetString("AddSpareString", resourceCulture);
            }
        }
        
        internal static string AdvanceString {
            get {
                return ResourceManager.GetString("AdvanceString", resourceCulture);
            }
        }
        
        internal static string AllRightsReservedString {
            get {
                return ResourceManager.GetString("AllRightsReservedString", resourceCulture);
            }
        }
        
        internal static string AtLeastCapacityString {
            get {
                return ResourceManager.GetString("AtLeastCapacityString", resourceCulture);
            }
        }
        
        internal static string AttributeNameString {
            get {
                return ResourceManager.GetString("AttributeNameString", resourceCulture);
            }
        }
        
        internal static string AutomaticString {
            get {
                return ResourceManager.GetString("AutomaticString", resourceCulture);
            }
        }
        
        internal static string BalanceModeString {
            get {
                return ResourceManager.GetString("BalanceModeString", resourceCulture);
            }
        }
        
        internal static string BalanceModeTipString {
            get {
                return ResourceManager.GetString("BalanceModeTipString", resourceCulture);
            }
        }
        
        internal static string BrokenString {
            get {
                return ResourceManager.GetString("BrokenString", resourceCulture);
            }
        }
        
        internal static string CancelString {
            get {
                return ResourceManager.GetString("CancelString", resourceCulture);
            }
        }
        
        internal static string CheckPasswordString {
            get {
                return ResourceManager.GetString("CheckPasswordString", resourceCulture);
            }
        }
        
        internal static string ClearAllNoticesString {
            get {
                return ResourceManager.GetString("ClearAllNoticesString", resourceCulture);
            }
        }
        
        internal static string ClearEventString {
            get {
                return ResourceManager.GetString("ClearEventString", resourceCulture);
            }
        }
        
        internal static string ConfigGeneralString {
            get {
                return ResourceManager.GetString("ConfigGeneralString", resourceCulture);
            }
        }
        
        internal static string ConfigSpareString {
            get {
                return ResourceManager.GetString("ConfigSpareString", resourceCulture);
            }
        }
        
        internal static string ConfigTimeoutString {
            get {
                return ResourceManager.GetString("ConfigTimeoutString", resourceCulture);
            }
        }
        
        internal static string ConfirmString {
            get {
                return ResourceManager.GetString("ConfirmString", resourceCulture);
            }
        }
        
        internal static string ConnectDeviceString {
            get {
                return ResourceManager.GetString("ConnectDeviceString", resourceCulture);
            }
        }
        
        internal static string ControllerString {
            get {
                return ResourceManager.GetString("ControllerString", resourceCulture);
            }
        }
        
        internal static string CreatedString {
            get {
                return ResourceManager.GetString("CreatedString", resourceCulture);
            }
        }
        
        internal static string CreateRaidBtnString {
            get {
                return ResourceManager.GetString("CreateRaidBtnString", resourceCulture);
            }
        }
        
        internal static string CreateRaidRemind {
            get {
                return ResourceManager.GetString("CreateRaidRemind", resourceCulture);
            }
        }
        
        internal static string CreatingRaidString {
            get {
                return ResourceManager.GetString("CreatingRaidString", resourceCulture);
            }
        }
        
        internal static string CurrentValueString {
            get {
                return ResourceManager.GetString("CurrentValueString", resourceCulture);
            }
        }
        
        internal static string DataSaveModeString {
            get {
                return ResourceManager.GetString("DataSaveModeString", resourceCulture);
            }
        }
        
        internal static string DataSaveModeTipString {
            get {
                return ResourceManager.GetString("DataSaveModeTipString", resourceCulture);
            }
        }
        
        internal static string DateString {
            get {
                return ResourceManager.GetString("DateString", resourceCulture);
            }
        }
        
        internal static string DegradeString {
            get {
                return ResourceManager.GetString("DegradeString", resourceCulture);
            }
        }
        
        internal static string DeletedString {
            get {
                return ResourceManager.GetString("DeletedString", resourceCulture);
            }
        }
        
        internal static string DeleteRaidRemind {
            get {
                return ResourceManager.GetString("DeleteRaidRemind", resourceCulture);
            }
        }
        
        internal static string DeleteRaidString {
            get {
                return ResourceManager.GetString("DeleteRaidString", resourceCulture);
            }
        }
        
        internal static string deleteSpareDiskString {
            get {
                return ResourceManager.GetString("deleteSpareDiskString", resourceCulture);
            }
        }
        
        internal static string DeleteSpareString {
            get {
                return ResourceManager.GetString("DeleteSpareString", resourceCulture);
            }
        }
        
        internal static string DeletingRaidString {
            get {
                return ResourceManager.GetString("DeletingRaidString", resourceCulture);
            }
        }
        
        internal static string DeviceString {
            get {
                return ResourceManager.GetString("DeviceString", resourceCulture);
            }
        }
        
        internal static string DifferentSectorSize {
            get {
                return ResourceManager.GetString("DifferentSectorSize", resourceCulture);
            }
        }
        
        internal static string DiskBadString {
            get {
                return ResourceManager.GetString("DiskBadString", resourceCulture);
            }
        }
        
        internal static string DiskNormalString {
            get {
                return ResourceManager.GetString("DiskNormalString", resourceCulture);
            }
        }
        
        internal static string DiskString {
            get {
                return ResourceManager.GetString("DiskString", resourceCulture);
            }
        }
        
        internal static string EfficientModeString {
            get {
                return ResourceManager.GetString("EfficientModeString", resourceCulture);
            }
        }
        
        internal static string EfficientModeTIpString {
            get {
                return ResourceManager.GetString("EfficientModeTIpString", resourceCulture);
            }
        }
        
        internal static string ErrorString {
            get {
                return ResourceManager.GetString("ErrorString", resourceCulture);
            }
        }
        
        internal static string EstablishString {
            get {
                return ResourceManager.GetString("EstablishString", resourceCulture);
            }
        }
        
        internal static string EventMessageString {
            get {
                return ResourceManager.GetString("EventMessageString", resourceCulture);
            }
        }
        
        internal static string EventTypeString {
            get {
                return ResourceManager.GetString("EventTypeString", resourceCulture);
            }
        }
        
        internal static string FourDiskOnlyString {
            get {
                return ResourceManager.GetString("FourDiskOnlyString", resourceCulture);
            }
        }
        
        internal static string FwUpdateAskString {
            get {
                return ResourceManager.GetString("FwUpdateAskString", resourceCulture);
            }
        }
        
        internal static string FwUpdatedString {
            get {
                return ResourceManager.GetString("FwUpdatedString", resourceCulture);
            }
        }
        
        internal static string FwUpdateRemindString {
            get {
                return ResourceManager.GetString("FwUpdateRemindString", resourceCulture);
            }
        }
        
        internal static string FwUpdatingString {
            get {
                return ResourceManager.GetString("FwUpdatingString", resourceCulture);
            }
        }
        
        internal static string GlobalSpareString {
            get {
                return ResourceManager.GetString("GlobalSpareString", resourceCulture);
            }
        }
        
        internal static string GroupCapacityString {
            get {
                return ResourceManager.GetString("GroupCapacityString", resourceCulture);
            }
        }
        
        internal static string HourString {
            get {
                return ResourceManager.GetString("HourString", resourceCulture);
            }
        }
        
        internal static string IdentifyDiskString {
            get {
                return ResourceManager.GetString("IdentifyDiskString", resourceCulture);
            }
        }
        
        internal static string IncorrectPasswordString {
            get {
                return ResourceManager.GetString("IncorrectPasswordString", resourceCulture);
            }
        }
        
        internal static string InfoString {
            get {
                return ResourceManager.GetString("InfoString", resourceCulture);
            }
        }
        
        internal static string InsufficientDiskCapacityString {
            get {
                return ResourceManager.GetString("InsufficientDiskCapacityString", resourceCulture);
            }
        }
        
        internal static string LocalSpareString {
            get {
                return ResourceManager.GetString("LocalSpareString", resourceCulture);
            }
        }
        
        internal static string ManualString {
            get {
                return ResourceManager.GetString("ManualString", resourceCulture);
            }
        }
        
        internal static string ManufacturerString {
            get {
                return ResourceManager.GetString("ManufacturerString", resourceCulture);
            }
        }
        
        internal static string MinuteString {
            get {
                return ResourceManager.GetString("MinuteString", resourceCulture);
            }
        }
        
        internal static string MuteFailString {
            get {
                return ResourceManager.GetString("MuteFailString", resourceCulture);
            }
        }
        
        internal static string MutePassString {
            get {
                return ResourceManager.GetString("MutePassString", resourceCulture);
            }
        }
        
        internal static string NormalString {
            get {
                return ResourceManager.GetString("NormalString", resourceCulture);
            }
        }
        
        internal static string OneDiskAtLeastString {
            get {
                return ResourceManager.GetString("OneDiskAtLeastString", resourceCulture);
            }
        }
        
        internal static string PasswordContainSpaceString {
            get {
                return ResourceManager.GetString("PasswordContainSpaceString", resourceCulture);
            }
        }
        
        internal static string PasswordExceed8CharString {
            get {
                return ResourceManager.GetString("PasswordExceed8CharString", resourceCulture);
            }
        }
        
        internal static string PasswordLessThan1CharString {
            get {
                return ResourceManager.GetString("PasswordLessThan1CharString", resourceCulture);
            }
        }
        
        internal static string PasswordSettingString {
            get {
                return ResourceManager.GetString("PasswordSettingString", resourceCulture);
            }
        }
        
        internal static string PlugInBadString {
            get {
                return ResourceManager.GetString("PlugInBadString", resourceCulture);
            }
        }
        
        internal static string PlugInString {
            get {
                return ResourceManager.GetString("PlugInString", resourceCulture);
            }
        }
        
        internal static string ProductString {
            get {
                return ResourceManager.GetString("ProductString", resourceCulture);
            }
        }
        
        internal static string RaidModeString {
            get {
                return ResourceManager.GetString("RaidModeString", resourceCulture);
            }
        }
        
        internal static string RaidNormalString {
            get {
                return ResourceManager.GetString("RaidNormalString", resourceCulture);
            }
        }
        
        internal static string RawValueString {
            get {
                return ResourceManager.GetString("RawValueString", resourceCulture);
            }
        }
        
        internal static string RebuildDoneString {
            get {
                return ResourceManager.GetString("RebuildDoneString", resourceCulture);
            }
        }
        
        internal static string RebuildingModeString {
            get {
                return ResourceManager.GetString("RebuildingModeString", resourceCulture);
            }
        }
        
        internal static string RebuildingString {
            get {
                return ResourceManager.GetString("RebuildingString", resourceCulture);
            }
        }
        
        internal static string SaveFileString {
            get {
                return ResourceManager.GetString("SaveFileString", resourceCulture);
            }
        }
        
        internal static string SelectDiskString {
            get {
                return ResourceManager.GetString("SelectDiskString", resourceCulture);
            }
        }
        
        internal static string SelectModeString {
            get {
                return ResourceManager.GetString("SelectModeString", resourceCulture);
            }
        }
        
        internal static string SelectRaidModeString {
            get {
                return ResourceManager.GetString("SelectRaidModeString", resourceCulture);
            }
        }
        
        internal static string StandbyTimeString {
            get {
                return ResourceManager.GetString("StandbyTimeString", resourceCulture);
            }
        }
        
        internal static string ThreeDiskAtLeastString {
            get {
                return ResourceManager.GetString("ThreeDiskAtLeastString", resourceCulture);
            }
        }
        
        internal static string ThresholdValueString {
            get {
                return ResourceManager.GetString("ThresholdValueString", resourceCulture);
            }
        }
        
        internal static string TwoDiskAtLeastString {
            get {
                return ResourceManager.GetString("TwoDiskAtLeastString", resourceCulture);
            }
        }
        
        internal static string TwoDiskOnlyString {
            get {
                return ResourceManager.GetString("TwoDiskOnlyString", resourceCulture);
            }
        }
        
        internal static string UnplugString {
            get {
                return ResourceManager.GetString("UnplugString", resourceCulture);
            }
        }
        
        internal static string UnUsedString {
            get {
                return ResourceManager.GetString("UnUsedString", resourceCulture);
            }
        }
        
        internal static string UpdateFwString {
            get {
                return ResourceManager.GetString("UpdateFwString", resourceCulture);
            }
        }
        
        internal static string UsedString {
            get {
                return ResourceManager.GetString("UsedString", resourceCulture);
            }
        }
        
        internal static string VersionString {
            get {
                return ResourceManager.GetString("VersionString", resourceCulture);
            }
        }
        
        internal static string WarnString {
            get {
                return ResourceManager.GetString("WarnString", resourceCulture);
            }
        }
        
        internal static string WorstValueString {
            get {
                return ResourceManager.GetString("WorstValueString", resourceCulture);
            }
        }
    }
}
