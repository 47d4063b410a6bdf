/*
 * Polls the RAID controllers on a background worker and turns differences between successive
 * snapshots into localized log entries for the main form. The constructor reads the config, picks
 * the chip family and starts the worker. The worker only calls GetControllerList into
 * tempControllers, then reports progress and blocks on progressHandled until the UI-thread handler
 * is done with that buffer. The handler copies the poll into currControllers and swaps between
 * this splash form and MainForm, depending on whether the controllers still have disks. When the
 * snapshot differs from prevControllers, it runs the controller, disk and RAID comparers and then
 * shifts prev into tempPrev and curr into prev. Every event found goes through RecordEventToLog,
 * which hands it to MainForm and sets isUpdateMainForm.
 */
using VeldaNix.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace VeldaNix
{
    public partial class InitForm : Form
    {
        /// <summary>
        /// Controller count of the last accepted snapshot. It is public, WaitRelink compares the
        /// DLL's count against it, and it is copied to MainForm when data is pushed.
        /// </summary>
        public byte currControllerCount;
        /// <summary>
        /// Count that belongs to prevControllers. ControllerDiffEvent compares it with
        /// currControllerCount, and RaidDiffEvent bounds its inner loop by it.
        /// </summary>
        private byte prevControllerCount;

        private CommonFunction commonFunction = new CommonFunction();
        /// <summary>
        /// Built in the constructor with this form passed in. It is shown while controllers with
        /// disks are present and hidden when none are.
        /// </summary>
        private MainForm mainForm;
        /// <summary>
        /// One About form kept for the life of this form. It is shown modally from the label and
        /// hidden whenever this form's visibility changes.
        /// </summary>
        private AboutToolForm aboutToolForm = new AboutToolForm();

        /// <summary>
        /// Set by ControllerDiffEvent and by every RecordEventToLog call. ProgressChanged consumes
        /// it after a changed snapshot to push the current count and controllers to MainForm.
        /// </summary>
        private bool isUpdateMainForm;
        /// <summary>
        /// Written on the worker thread with the DLL's return value, then rewritten on the UI
        /// thread by CheckControllerCount. The progressHandled handshake keeps the two writes from
        /// overlapping.
        /// </summary>
        private byte tempCount;

        /// <summary>
        /// Four snapshot buffers, each MAX_CONTROLLER long. currControllers is the last accepted
        /// poll and prevControllers is the snapshot current at the last detected change.
        /// tempPrevControllers is what prevControllers held before that change, and tempControllers
        /// is the raw buffer the worker polls into.
        /// </summary>
        private DllDefine.Controller[] currControllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        private DllDefine.Controller[] prevControllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        private DllDefine.Controller[] tempPrevControllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        private DllDefine.Controller[] tempControllers = new DllDefine.Controller[DllDefine.Macro.MAX_CONTROLLER];
        /// <summary>
        /// Set by ProgressChanged when it is done with tempControllers and tempCount; DoWork waits
        /// for it before it polls into them again.
        /// </summary>
        private System.Threading.AutoResetEvent progressHandled = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// True until the first poll with usable controllers. That poll seeds prevControllers from
        /// curr, so the first comparison is not made against the default-initialized arrays.
        /// </summary>
        private bool firstTimesMonitor = true;
        /// <summary>
        /// Sentinel passed as the target to RecordEventToLog when a message should carry no disk
        /// number. RAID status, created, deleted and rebuild events all use it.
        /// </summary>
        private int skip = -1;

        /// <summary>
        /// Shared helper that turns a RAID port's level fields into text for event names.
        /// </summary>
        StringMapping getStringFunctions = new StringMapping();

        /// <summary>
        /// Order matters here. MainForm is built first and receives this form, and the designer
        /// controls must exist before InitLocalLanguage sets their text. The chip type must also
        /// reach the DLL before the worker makes its first GetControllerList call.
        /// </summary>
        public InitForm()
        {
            mainForm = new MainForm(this);
            InitializeComponent();
            InitLocalLanguage();
            RaidDllAPI.InitAPISettings();

            // Read Config
            if (!IniSetting.ReadConfig())
            {
                // A failed config read ends the process at once. Environment.Exit does not return,
                // so nothing after it runs.
                MessageBox.Show("Error! Config Fail", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(Environment.ExitCode);
            }

            // Set Chip Type
            if (IniSetting.id == "393")
                RaidDllAPI.chipType = DllDefine.JMChipType.JM39XSeries;
            else if (IniSetting.id == "562")
                RaidDllAPI.chipType = DllDefine.JMChipType.JM56XSeries;
            else if (IniSetting.id == "586")
                RaidDllAPI.chipType = DllDefine.JMChipType.JM586Series;
            else if (IniSetting.id == "591")
                RaidDllAPI.chipType = DllDefine.JMChipType.JM59XSeries;
            else
            {
                // Only the ids 393, 562, 586 and 591 map to a chip family. Any other id shows this
                // error and ends the process the same way.
                MessageBox.Show("Error! Unknow Chip Type", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(Environment.ExitCode);
            }

            // The chosen family is both kept in RaidDllAPI.chipType and handed to the DLL here.
            RaidDllAPI.SetChipType(RaidDllAPI.chipType);

            // The SDK version arrives in a 16-byte buffer. It is decoded with the system's default
            // code page, its NUL padding is removed, and it only goes to the debug output.
            byte[] DetectDllVersion = new byte[16];
            RaidDllAPI.GetSDKVersion(DetectDllVersion);
            Debug.WriteLine("DLL " + Encoding.Default.GetString(DetectDllVersion).Replace("\0", "").Trim());


            // Start Monitor
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation. DoWork checks for it at the top of its loop, so a poll
        /// already under way still reports once before the worker ends. WaitMonitor is the way to
        /// wait for the stop.
        /// </summary>
        public void StopMonitor()
        {
            backgroundWorker1.CancelAsync();
            Debug.WriteLine("monitor, CancelAsync");
        }

        /// <summary>
        /// A BackgroundWorker cannot be started again while it runs, so a busy worker is left alone
        /// and the call is only logged.
        /// </summary>
        public void StartMonitor()
        {
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
                Debug.WriteLine("monitor, RunWorkerAsync");
            }
            else
            {
                Debug.WriteLine("monitor, not RunWorkerAsync");
            }
        }

        /// <summary>
        /// Checks IsBusy once a second on the calling thread. It returns true as soon as the worker
        /// has ended, or false after 60 checks, about a minute.
        /// </summary>
        public bool WaitMonitor()
        {
            int timeout = 0;
            while (MonitorBusying())
            {
                System.Threading.Thread.Sleep(1000);
                if (++timeout >= 60)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Polls the DLL into the caller's array once a second until it reports as many controllers
        /// as currControllerCount. It returns false after 60 tries, and the array keeps whatever
        /// the last poll wrote, even on timeout.
        /// </summary>
        public bool WaitRelink([Out]DllDefine.Controller[] controllers)
        {
            int timeout = 0;
            while (RaidDllAPI.GetControllerList(controllers) != currControllerCount)
            {
                System.Threading.Thread.Sleep(1000);
                if (++timeout >= 60)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Logs and returns the worker's IsBusy flag. WaitMonitor calls it once per second.
        /// </summary>
        public bool MonitorBusying()
        {
            Debug.WriteLine("monitor, IsBusy=" + backgroundWorker1.IsBusy.ToString());
            return backgroundWorker1.IsBusy;
        }

        // Controller Event
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each pass checks for cancellation, polls into tempControllers, pauses, hands the
            // buffer to the UI thread, and waits to get it back.
            while (true)
            {
                // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true.
                if (backgroundWorker1.CancellationPending == true)
                {
                    e.Cancel = true;
                    break;
                }
                else
                {
                    // Only the DLL call runs on the worker thread. All comparison and form work
                    // happens in ProgressChanged, which BackgroundWorker raises on the UI thread;
                    // the next poll waits until it is done.
                    tempCount = RaidDllAPI.GetControllerList(tempControllers);
                    // The pause sits between the poll and the report, so polls are spaced by this
                    // sleep plus however long ProgressChanged takes.
                    CommonFunction.SleepAllowBreak(2, ref backgroundWorker1);
                    // The percentage is unused. The call only queues ProgressChanged onto the
                    // thread that started the worker, which is the UI thread, since the
                    // constructor started it.
                    backgroundWorker1.ReportProgress(0);
                    // Blocks until ProgressChanged calls Set, so tempControllers and tempCount are
                    // never rewritten while the handler reads them. The AutoResetEvent resets
                    // itself after releasing this one wait.
                    progressHandled.WaitOne();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread once per poll. It decides which form is visible, accepts the
        /// snapshot, and on a change runs the comparers, shifts the history and refreshes rebuild
        /// progress.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Example: the DLL reports 2 controllers, but every port of the second has the Null
            // port type. CheckControllerCount returns 0, so the else branch hides the main form.
            tempCount = CheckControllerCount(tempControllers, tempCount);
            if (tempCount > 0)
            {
                // The full MAX_CONTROLLER-length arrays are copied, not only tempCount entries, so
                // slots past the count are copied as they stand in tempControllers.
                RaidDllAPI.CopyController(currControllers, tempControllers, (byte)tempControllers.Length);
                currControllerCount = tempCount;

                if (firstTimesMonitor)
                {
                    // On the first accepted poll, tempPrev takes the initial prev and prev takes
                    // curr. The comparison below then starts from two copies of the same snapshot.
                    RaidDllAPI.CopyController(tempPrevControllers, prevControllers, (byte)prevControllers.Length);
                    RaidDllAPI.CopyController(prevControllers, currControllers, (byte)currControllers.Length);
                    prevControllerCount = currControllerCount;
                    firstTimesMonitor = false;
                }

                // Show Main Form
                if (!mainForm.Visible)
                {
                    // Data goes to MainForm before Show, so it opens with the current snapshot.
                    // Hiding this form then also hides the About dialog through VisibleChanged.
                    mainForm.currControllerCount = currControllerCount;
                    mainForm.UpdateControllerInfo = currControllers;
                    mainForm.Show();
                    this.Hide();
                }

                // Only a changed snapshot runs the comparers. They read both prevControllers and
                // currControllers, so the shift below must come after them.
                if (RaidDllAPI.CompareController(prevControllers, currControllers, (byte)currControllers.Length) != 0)
                {
                    ControllerDiffEvent();
                    DiskDiffEvent();
                    RaidDiffEvent();

                    // tempPrev must take the old prev before prev is overwritten.
                    // UpdateRebuildPercent reads tempPrevControllers as the snapshot from before
                    // this change.
                    RaidDllAPI.CopyController(tempPrevControllers, prevControllers, (byte)prevControllers.Length);
                    RaidDllAPI.CopyController(prevControllers, currControllers, (byte)currControllers.Length);
                    prevControllerCount = currControllerCount;

                    // Update Interface
                    if (isUpdateMainForm)
                    {
                        // Pushed only when a count change or a logged event set the flag. Events
                        // logged by UpdateRebuildPercent below set it again and are pushed after
                        // the next changed snapshot.
                        mainForm.currControllerCount = currControllerCount;
                        mainForm.UpdateControllerInfo = currControllers;
                        isUpdateMainForm = false;
                    }
                    // Rebuild percentages are refreshed only on polls whose snapshot differed from
                    // prevControllers.
                    UpdateRebuildPercent();
                }
            }
            else  // tempCount == 0
            {
                // With no usable controllers the splash form comes back. currControllers and
                // prevControllers are left as they were, so the next accepted poll is compared
                // with the data from before the drop.
                if (mainForm.Visible)
                {
                    mainForm.Hide();
                    this.Show();
                }
            }
            // This must be reached on every path through the handler. Otherwise the worker stays
            // blocked in WaitOne and never sees a cancellation.
            progressHandled.Set();
        }

        /// <summary>
        /// Only logs. Restarting the worker is left to StartMonitor.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Debug.WriteLine(string.Format("monitor, Completed, IsBusy={0} Cancelled={1}", backgroundWorker1.IsBusy, e.Cancelled));
        }

        /****** Event Handle ******/
        private void AboutToolLabel_Click(object sender, EventArgs e)
        {
            // The same AboutToolForm instance is reused for every click and shown modally.
            aboutToolForm.ShowDialog();
        }

        private void InitLocalLanguage()
        {
            initTipLabel.Text = LocalLanguage.ConnectDeviceString;
            // The leading spaces keep the text clear of the label's image, since the designer
            // aligns both MiddleLeft.
            aboutToolLabel.Text = "       " + LocalLanguage.AboutString + "RAID Manager";
        }

        /// <summary>
        /// Runs on both hide and show, so the About dialog is hidden whenever this form switches
        /// places with the main form.
        /// </summary>
        private void InitForm_VisibleChanged(object sender, EventArgs e)
        {
            if (aboutToolForm.Visible)
                aboutToolForm.Hide();
        }

        /****** End of Event Handle ******/

        /****** Self-define function ******/
        private byte CheckControllerCount(DllDefine.Controller[] controllers, byte OldCount)
        {
            // Returns OldCount unchanged when each controller below it has at least one disk, and
            // 0 as soon as one has none. A count of 0 in gives 0 out.
            byte ControllerNumber = 0;
            for (byte index = 0; index < OldCount; index++)
            {
                if (!DisksExist(controllers[index].Disk))
                {
                    // One empty controller is enough to treat the whole poll as having no
                    // controllers.
                    return 0;
                }
                ControllerNumber++;
            }
            return ControllerNumber;
        }

        // 檢查disk狀態，若所有disk都沒了就回傳false，也就是發生拔電腦事件
        private bool DisksExist(DllDefine.DiskPort[] disks)
        {
            // A port counts when its PortType is anything but Null. Its State is not looked at.
            byte diskCount = 0;
            for (byte index = 0; index < DllDefine.Macro.MAX_PORT; index++)
            {
                if (disks[index].PortType != (byte)DllDefine.EnumDiskPortType.DiskPortTypeNull)
                    diskCount++;
                                
            }

            if (diskCount > 0)  return true;

            Debug.WriteLine("error! disk count=0");    
            return false;
        }

        private void ControllerDiffEvent()
        {
            // Only flags a count change for the MainForm push and logs nothing.
            if (currControllerCount != prevControllerCount)
            {
                isUpdateMainForm = true;
            }
        }

        private void DiskDiffEvent()
        {
            // Controllers are paired by position, index i of prev against index i of curr up to
            // the current count. This assumes controllers keep their position between polls.
            for (byte index = 0; index < currControllerCount; index++)
            {
                // Disk Event
                if (RaidDllAPI.CompareDisk(prevControllers[index].Disk, currControllers[index].Disk, DllDefine.Macro.MAX_PORT) != 0)
                {
                    DecideDiskEvent(index);
                }
            }
        }

        /// <summary>
        /// Walks every port of one controller. The new state picks the message and the old state
        /// picks the wording. Example: Null to Bad logs an error with PlugInBadString, while Spare
        /// to Bad uses DiskBadString.
        /// </summary>
        private void DecideDiskEvent(byte controllerIndex)
        {
            string eventType;
            string eventMessage;
            DllDefine.EnumDiskPortState currDiskStatus;
            DllDefine.EnumDiskPortState prevDiskStatus;

            for (byte index = 0; index < DllDefine.Macro.MAX_PORT; index++)
            {
                // Status
                currDiskStatus = (DllDefine.EnumDiskPortState)currControllers[controllerIndex].Disk[index].State[0];
                prevDiskStatus = (DllDefine.EnumDiskPortState)prevControllers[controllerIndex].Disk[index].State[0];

                // An unchanged state still gets the spare-type check, which returns early unless
                // the port is in the Spare state.
                if (currDiskStatus == prevDiskStatus)
                {
                    //  Local Spare
                    DecideLocalSpareEvent(controllerIndex, index);
                    continue;
                }

                switch (currDiskStatus)
                {
                    case DllDefine.EnumDiskPortState.DiskPortStateNull:
                        eventType = LocalLanguage.WarnString;
                        eventMessage = LocalLanguage.UnplugString;
                        break;
                    case DllDefine.EnumDiskPortState.DiskPortStateSpare:
                        // A spare that comes from Null is reported as plugged in. A spare that
                        // comes from any other state is reported as configured as a spare.
                        if (prevDiskStatus == DllDefine.EnumDiskPortState.DiskPortStateNull)
                        {
                            eventType = LocalLanguage.InfoString;
                            eventMessage = LocalLanguage.PlugInString;
                        }
                        else
                        {
                            eventType = LocalLanguage.InfoString;
                            eventMessage = LocalLanguage.ConfigSpareString;
                        }

                        break;
                    case DllDefine.EnumDiskPortState.DiskPortStateBad:
                        if (prevDiskStatus == DllDefine.EnumDiskPortState.DiskPortStateNull)
                        {
                            eventType = LocalLanguage.ErrorString;
                            eventMessage = LocalLanguage.PlugInBadString;
                        }
                        else
                        {
                            eventType = LocalLanguage.ErrorString;
                            eventMessage = LocalLanguage.DiskBadString;
                        }
                        break;
                    // HookPm wording depends on where the disk came from. Null reads as plugged
                    // in, Spare as configured for general use, and anything else as back to
                    // normal.
                    case DllDefine.EnumDiskPortState.DiskPortStateHookPm:
                        switch (prevDiskStatus)
                        {
                            case DllDefine.EnumDiskPortState.DiskPortStateNull:
                                eventType = LocalLanguage.InfoString;
                                eventMessage = LocalLanguage.PlugInString;
                                break;
                            case DllDefine.EnumDiskPortState.DiskPortStateSpare:
                                eventType = LocalLanguage.InfoString;
                                eventMessage = LocalLanguage.ConfigGeneralString;
                                break;
                            default:
                                eventType = LocalLanguage.InfoString;
                                eventMessage = LocalLanguage.DiskNormalString;
                                break;
                        }
                        break;
                    default:
                        eventType = LocalLanguage.InfoString;
                        eventMessage = "unknown disk state " + currDiskStatus;
                        break;
                }


                // The port index is passed as the target, so the message names the disk with a
                // one-based number.
                RecordEventToLog(controllerIndex, eventType, eventMessage, LocalLanguage.DiskString, index);
            }
        }

        /// <summary>
        /// Covers a port that stayed in the Spare state but whose PortType changed. Only the
        /// current state needs checking, because the caller already found the old state equal.
        /// </summary>
        private void DecideLocalSpareEvent(byte controllerIndex, byte port)
        {
            // Status Differ
            if ((byte)DllDefine.EnumDiskPortState.DiskPortStateSpare != currControllers[controllerIndex].Disk[port].State[0])
            {
                return;
            }
            // Type
            string eventType;
            string eventMessage; 
            DllDefine.EnumDiskPortType currDiskLocalSpareType = (DllDefine.EnumDiskPortType)currControllers[controllerIndex].Disk[port].PortType;
            DllDefine.EnumDiskPortType prevDiskLocalSpareType = (DllDefine.EnumDiskPortType)prevControllers[controllerIndex].Disk[port].PortType;

            // The same port type as before means the spare role did not change.
            if (currDiskLocalSpareType == prevDiskLocalSpareType)
            {
                // Nothing Happen
                return;
            }

            switch (currDiskLocalSpareType)
            {
                // Local and global spares share one message. Any other new type is logged with its
                // enum value.
                case DllDefine.EnumDiskPortType.DiskPortTypeLocalSpare: 
                case DllDefine.EnumDiskPortType.DiskPortTypeGlobalSpare:
                    eventType = LocalLanguage.InfoString;
                    eventMessage = LocalLanguage.ConfigSpareString;
                    break;
                default:
                    eventType = LocalLanguage.InfoString;
                    eventMessage = "unknown disk type " + currDiskLocalSpareType;
                    break;
            }

            RecordEventToLog(controllerIndex, eventType, eventMessage, LocalLanguage.DiskString, port);
        }

        /// <summary>
        /// Every current controller is checked against every previous one. With two controllers on
        /// each side there are four pairs, and any pair whose RAID tables differ runs all three
        /// detectors with the current controller's index.
        /// </summary>
        private void RaidDiffEvent()
        {
            for (byte currControllerIndex = 0; currControllerIndex < currControllerCount; currControllerIndex++)
            {
                for (byte prevControllerIndex = 0; prevControllerIndex < prevControllerCount; prevControllerIndex++)
                {
                    if (RaidDllAPI.CompareRaid(prevControllers[prevControllerIndex].RAID, currControllers[currControllerIndex].RAID, DllDefine.Macro.MAX_RAID) != 0)
                    {
                        DetectRaidStatusDiff(currControllerIndex, currControllers[currControllerIndex], prevControllers[prevControllerIndex]);
                        DecideCreatedRaidEvent(currControllerIndex, currControllers[currControllerIndex], prevControllers[prevControllerIndex]);
                        DecideDeletedRaidEvent(currControllerIndex, currControllers[currControllerIndex], prevControllers[prevControllerIndex]);
                    }
                }
            }
        }

        // Raid Port State Event
        private void DetectRaidStatusDiff(byte controllerIndex, DllDefine.Controller currController, DllDefine.Controller prevController)
        {
            // For each live array in curr, meaning enabled and not Null, a live array in prev is
            // searched for. The first one whose model name and serial number match is compared.
            for (byte currRaidPortIndex = 0; currRaidPortIndex < DllDefine.Macro.MAX_RAID; currRaidPortIndex++)
            {
                if (currController.RAID[currRaidPortIndex].RAIDEnable == 0)
                    continue;

                if (currController.RAID[currRaidPortIndex].PortState == (byte)DllDefine.EnumRaidPortState.RaidStateNull)
                    continue;

                for (byte prevRaidPortIndex = 0; prevRaidPortIndex < DllDefine.Macro.MAX_RAID; prevRaidPortIndex++)
                {
                    if (prevController.RAID[prevRaidPortIndex].RAIDEnable == 0)
                        continue;

                    if (prevController.RAID[prevRaidPortIndex].PortState == (byte)DllDefine.EnumRaidPortState.RaidStateNull)
                        continue;

                    // Model names must match byte for byte. The serial number may match as is or
                    // byte-reversed.
                    if (!Enumerable.SequenceEqual(currController.RAID[currRaidPortIndex].ModelName, prevController.RAID[prevRaidPortIndex].ModelName))
                        continue;

                    if (!Enumerable.SequenceEqual(currController.RAID[currRaidPortIndex].SerialNumber, prevController.RAID[prevRaidPortIndex].SerialNumber))
                    {
                        // Clone keeps Array.Reverse from changing the snapshot's own serial bytes.
                        // Example: current bytes {1,2,3} match previous bytes {3,2,1}.
                        byte[] ReverseSN = (byte[])currController.RAID[currRaidPortIndex].SerialNumber.Clone();
                        Array.Reverse(ReverseSN);
                        if (!Enumerable.SequenceEqual(ReverseSN, prevController.RAID[prevRaidPortIndex].SerialNumber))
                            continue;
                    }

                    DllDefine.EnumRaidPortState currStatus = (DllDefine.EnumRaidPortState)currController.RAID[currRaidPortIndex].RAIDStatus;
                    DllDefine.EnumRaidPortState prevStatus = (DllDefine.EnumRaidPortState)prevController.RAID[prevRaidPortIndex].RAIDStatus;

                    string raidLevel = getStringFunctions.GetRaidPortLevelString(currController.RAID[currRaidPortIndex]).Replace("\0", "").Trim();
                    string modelNameStr = Encoding.UTF8.GetString(currController.RAID[currRaidPortIndex].ModelName).Replace("\0", "").Trim();
                    // The array is named as model name, a colon, then the level, with NUL padding
                    // trimmed from both.
                    string modelName = modelNameStr + ": " + raidLevel;
                    DecideRaidStatusEvent(controllerIndex, modelName, currStatus, prevStatus);
                    // Stopping at the first match means each current array is compared with at
                    // most one previous array per controller pair.
                    break;
                }
            }
        }

        private void DecideRaidStatusEvent(byte controllerIndex, string modelName, DllDefine.EnumRaidPortState currStatus, DllDefine.EnumRaidPortState prevStatus)
        {
            // No entry is written when the status did not change.
            if (currStatus == prevStatus)   return;

            string eventType;
            string eventMessage;

            switch (currStatus)
            {
                case DllDefine.EnumRaidPortState.RaidStateDegrade:
                    eventType = LocalLanguage.WarnString;
                    eventMessage = LocalLanguage.DegradeString;
                    break;
                case DllDefine.EnumRaidPortState.RaidStateBroken:
                    eventType = LocalLanguage.ErrorString;
                    eventMessage = LocalLanguage.BrokenString;
                    break;
                case DllDefine.EnumRaidPortState.RaidStateRebuilding:
                    eventType = LocalLanguage.InfoString;
                    eventMessage = LocalLanguage.RebuildingString;
                    break;
                case DllDefine.EnumRaidPortState.RaidStateNormal:
                    // Rebuilding to Normal is logged as rebuild done. Any other move to Normal
                    // logs RaidNormalString.
                    if (prevStatus == DllDefine.EnumRaidPortState.RaidStateRebuilding)
                    {
                        eventType = LocalLanguage.InfoString;
                        eventMessage = LocalLanguage.RebuildDoneString;
                    }
                    else
                    {
                        eventType = LocalLanguage.InfoString;
                        eventMessage = LocalLanguage.RaidNormalString;
                    }
                    break;
                default:
                    eventType = LocalLanguage.InfoString;
                    eventMessage = "unknown raid status " + currStatus;
                    break;
            }
            
            // skip as the target leaves the disk number out, since the array name already
            // identifies the target.
            RecordEventToLog(controllerIndex, eventType, eventMessage, modelName, skip);
        }


        // 建立raid
        private void DecideCreatedRaidEvent(byte controllerIndex, DllDefine.Controller currController, DllDefine.Controller prevController)
        {
            bool found;
            byte raidIndex;
            string mapKey;
            string modelName;
            DllDefine.EnumDiskPortType currDiskType;
            DllDefine.EnumDiskPortState currDiskState;

            // Keyed by RAID model name plus serial number, so an array with several member disks
            // gives one Created entry.
            Dictionary<string, string> createdRaidModel = new Dictionary<string, string>();

            // Looks for disks that are now online RAID members: Raid type, HookPm state and a live
            // array slot. Each must match, by model and serial, a disk that was a plain HDD or an
            // orphaned RAID-type disk in the previous snapshot.
            for (byte currDiskIndex = 0; currDiskIndex < DllDefine.Macro.MAX_PORT; currDiskIndex++)
            {
                currDiskType = (DllDefine.EnumDiskPortType)currController.Disk[currDiskIndex].PortType;
                currDiskState = (DllDefine.EnumDiskPortState)currController.Disk[currDiskIndex].State[0];
                if (DllDefine.EnumDiskPortType.DiskPortTypeRaid != currDiskType || DllDefine.EnumDiskPortState.DiskPortStateHookPm != currDiskState)
                    continue;

                // found raid index
                raidIndex = currController.Disk[currDiskIndex].RAIDIndex[0];

                // A disk whose array slot is Null does not belong to a live array, so it cannot
                // signal a creation.
                if ((byte)DllDefine.EnumRaidPortState.RaidStateNull == currController.RAID[raidIndex].PortState)
                    continue;

                // find prevdisk <--> currDiskIndex
                for (byte prevDiskIndex = 0; prevDiskIndex < DllDefine.Macro.MAX_PORT; prevDiskIndex++)
                {
                    // Disks are matched by identity, not by port, so a disk that moved to another
                    // port is still found.
                    if (Enumerable.SequenceEqual(currController.Disk[currDiskIndex].ModelName, prevController.Disk[prevDiskIndex].ModelName)
                        && Enumerable.SequenceEqual(currController.Disk[currDiskIndex].SerialNumber, prevController.Disk[prevDiskIndex].SerialNumber))
                    {
                        //found disk
                        found = false;

                        switch ((DllDefine.EnumDiskPortType)prevController.Disk[prevDiskIndex].PortType)
                        {
                            case DllDefine.EnumDiskPortType.DiskPortTypeHdd:
                                found = true;
                                break;
                            case DllDefine.EnumDiskPortType.DiskPortTypeRaid:
                                // The HookPm state on a RAID-type disk whose array slot is null is
                                // treated the same as a plain HDD.
                                if ((byte)DllDefine.EnumDiskPortState.DiskPortStateHookPm == prevController.Disk[prevDiskIndex].State[0])
                                {
                                    byte prevRaidIndex = prevController.Disk[prevDiskIndex].RAIDIndex[0];
                                    if ((byte)DllDefine.EnumRaidPortState.RaidStateNull == prevController.RAID[prevRaidIndex].PortState)
                                        found = true;
                                }
                                break;
                            default:
                                break;
                        }


                        // When the matched previous disk does not qualify, the search goes on
                        // through later ports. A qualifying match ends the search.
                        if (found)
                        {
                            // found Raid
                            modelName = Encoding.UTF8.GetString(currController.RAID[raidIndex].ModelName).Replace("\0", "").Trim();
                            string serialNumber = Encoding.UTF8.GetString(currController.RAID[raidIndex].SerialNumber).Replace("\0", "").Trim();
                            string raidLevel = getStringFunctions.GetRaidPortLevelString(currController.RAID[raidIndex]).Replace("\0", "").Trim();
                            string RaidModelName = modelName + ": " + raidLevel;
                            mapKey = modelName + serialNumber;
                            // break leaves the previous-disk loop either way. The key check only
                            // prevents a duplicate Add, which would throw.
                            if (createdRaidModel.ContainsKey(mapKey)) break;

                            createdRaidModel.Add(mapKey, RaidModelName);
                            break;
                        }
                    }
                }
            }

            // One Created entry per distinct array, logged without a disk number.
            foreach (KeyValuePair<string, string> kvp in createdRaidModel)
            {
                string eventType = LocalLanguage.InfoString;
                string eventMessage = LocalLanguage.CreatedString;
                RecordEventToLog(controllerIndex, eventType, eventMessage, kvp.Value, skip);
            }
        }

        // 刪除raid
        private void DecideDeletedRaidEvent(byte controllerIndex, DllDefine.Controller currController, DllDefine.Controller prevController)
        {
            bool found;
            byte raidIndex;
            string mapKey;
            string modelName;
            DllDefine.EnumDiskPortType prevDiskType;
            DllDefine.EnumDiskPortState prevDiskState;

            // Mirror of the created check. A disk that is now free is matched by model and serial
            // to a previous disk that was an online member of a live array, and that array is
            // reported deleted.
            Dictionary<string, string> deletedRaidModel = new Dictionary<string, string>();

            for (byte currDiskIndex = 0; currDiskIndex < DllDefine.Macro.MAX_PORT; currDiskIndex++)
            {
                // Reset for each disk, so only this disk's current type and state decide whether a
                // search is made.
                found = false;
                // This mirrors the created check. A disk that is now a plain HDD, or a RAID-type
                // disk in the HookPm state whose array slot is null, is looked up among disks that
                // were online members of a live array.
                switch ((DllDefine.EnumDiskPortType)currController.Disk[currDiskIndex].PortType)
                {
                    case DllDefine.EnumDiskPortType.DiskPortTypeHdd:
                        found = true;
                        break;
                    case DllDefine.EnumDiskPortType.DiskPortTypeRaid:
                        if ((byte)DllDefine.EnumDiskPortState.DiskPortStateHookPm == currController.Disk[currDiskIndex].State[0])
                        {
                            byte currRaidIndex = currController.Disk[currDiskIndex].RAIDIndex[0];
                            if ((byte)DllDefine.EnumRaidPortState.RaidStateNull == currController.RAID[currRaidIndex].PortState)
                            { found = true;}
                        }
                        break;
                    default:
                        break;
                }                                

                // Only disks that now qualify as free are searched for among the previous members.
                if (found)
                {
                    for (byte prevDiskIndex = 0; prevDiskIndex < DllDefine.Macro.MAX_PORT; prevDiskIndex++)
                    {
                        prevDiskType = (DllDefine.EnumDiskPortType)prevController.Disk[prevDiskIndex].PortType;
                        prevDiskState = (DllDefine.EnumDiskPortState)prevController.Disk[prevDiskIndex].State[0];

                        if (DllDefine.EnumDiskPortType.DiskPortTypeRaid != prevDiskType || DllDefine.EnumDiskPortState.DiskPortStateHookPm != prevDiskState)
                            continue;

                        // found raid index
                        raidIndex = prevController.Disk[prevDiskIndex].RAIDIndex[0];

                        // A previous slot that is Null was not a live array, so that disk is
                        // skipped.
                        if ((byte)DllDefine.EnumRaidPortState.RaidStateNull == prevController.RAID[raidIndex].PortState)
                            continue;

                        if (Enumerable.SequenceEqual(currController.Disk[currDiskIndex].ModelName, prevController.Disk[prevDiskIndex].ModelName)
                            && Enumerable.SequenceEqual(currController.Disk[currDiskIndex].SerialNumber, prevController.Disk[prevDiskIndex].SerialNumber))
                        {
                            // Names come from prevController, because the array no longer exists
                            // in the current snapshot.
                            modelName = Encoding.UTF8.GetString(prevController.RAID[raidIndex].ModelName).Replace("\0", "").Trim();
                            string serialNumber = Encoding.UTF8.GetString(prevController.RAID[raidIndex].SerialNumber).Replace("\0", "").Trim();
                            string raidLevel = getStringFunctions.GetRaidPortLevelString(prevController.RAID[raidIndex]).Replace("\0", "").Trim();
                            string RaidModelName = modelName + ": " + raidLevel;
                            mapKey = modelName + serialNumber;
                            if (deletedRaidModel.ContainsKey(mapKey)) break;
                            deletedRaidModel.Add(mapKey, RaidModelName);
                            break;
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, string> kvp in deletedRaidModel)
            {
                string eventType = LocalLanguage.InfoString;
                string eventMessage = LocalLanguage.DeletedString;
                RecordEventToLog(controllerIndex, eventType, eventMessage, kvp.Value, skip);
            }
        }

        /// <summary>
        /// Builds the message as the localized controller word and a one-based index in brackets,
        /// followed by the target name and the action. Example: controllerIndex 0, target 2 and the
        /// disk word as targetName give controller 1 and the disk word followed by 3.
        /// </summary>
        private void RecordEventToLog(int controllerIndex, string type, string action, string targetName, int target)
        {
            CommonFunction.LogInfo log;
            log.eventType = type;
            if (skip == target)
            {
                // With target equal to skip, no number is appended and a space separates name and
                // action.
                log.eventMessage = "[" + LocalLanguage.ControllerString + " " + Convert.ToString(controllerIndex + 1) + "] "
                               + targetName + " " + action;
            }
            else
            {
                log.eventMessage = "[" + LocalLanguage.ControllerString + " " + Convert.ToString(controllerIndex + 1) + "] "
                               + targetName + Convert.ToString(target + 1) + " " + action;
            }
            
            log.device = LocalLanguage.ControllerString + " " + Convert.ToString(controllerIndex + 1);
            // Time is formatted with the current culture's short date and short time.
            log.time = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();

            // Each entry goes straight to MainForm. The flag makes the next changed snapshot push
            // current controller data along with it.
            mainForm.UpdateLog(log);
            isUpdateMainForm = true;
        }

        /// <summary>
        /// Scans every controller slot up to MAX_CONTROLLER and every RAID slot, not only the
        /// current count. Rebuilding arrays update their disk frame, and a log entry is written
        /// whenever the whole percentage moves.
        /// </summary>
        private void UpdateRebuildPercent()
        {
            uint capacity;
            uint currRebuilded;
            uint prevRebuilded;

            for (byte controller = 0; controller < DllDefine.Macro.MAX_CONTROLLER; controller++)
            {
                for (byte raid = 0; raid < DllDefine.Macro.MAX_RAID; raid++)
                {

                    DllDefine.EnumRaidPortState currStatus = (DllDefine.EnumRaidPortState)currControllers[controller].RAID[raid].RAIDStatus;
                    if(DllDefine.EnumRaidPortState.RaidStateRebuilding == currStatus)
                    {
                        // MarkMember selects the member being rebuilt. Its port is the disk that
                        // shows the percentage.
                        byte index = currControllers[controller].RAID[raid].MarkMember;
                        byte port = currControllers[controller].RAID[raid].RAIDMember[index].Port;
                        // For the R1 level with 4 members, half the reported capacity is taken as
                        // the rebuild span.
                        if (currControllers[controller].RAID[raid].RAIDLevel == (byte)DllDefine.EnumRaidPortLevel.RaidLevelR1 && currControllers[controller].RAID[raid].RAIDMemberCount == 4)
                            capacity = currControllers[controller].RAID[raid].Capacity / 2;
                        else
                            capacity = currControllers[controller].RAID[raid].Capacity;
                        if (capacity > 0)
                        {
                            // Integer math truncates the percentage. MarkLevel 250 of capacity
                            // 1000 gives 25, and 259 still gives 25, so a log entry is written
                            // only when the whole number changes.
                            currRebuilded = currControllers[controller].RAID[raid].MarkLevel * 100 / capacity;
                            mainForm.diskFormFrameArray[controller].UpdateRebuildingPercentage(raid, port, currRebuilded);

                            // Previous progress comes from tempPrevControllers, which
                            // ProgressChanged filled with the snapshot from before this change. It
                            // is divided by the current capacity.
                            prevRebuilded = tempPrevControllers[controller].RAID[raid].MarkLevel * 100 / capacity;
                            if (currRebuilded != prevRebuilded)
                            {
                                // event log
                                string modelName = Encoding.UTF8.GetString(currControllers[controller].RAID[raid].ModelName).Replace("\0", "").Trim();
                                string raidLevel = getStringFunctions.GetRaidPortLevelString(currControllers[controller].RAID[raid]);
                                string rebuildBracket = " (" + LocalLanguage.DiskString + Convert.ToString(port + 1) + ": " + Convert.ToString(currRebuilded) + "%)";
                                string eventType = LocalLanguage.InfoString;
                                string eventMessage = LocalLanguage.RebuildingString;
                                string RaidModelName = modelName + " " + raidLevel + "–" + eventMessage + rebuildBracket;
                                // targetName is null, which concatenates as empty, and skip drops
                                // the port number. The action string already holds the model,
                                // level, disk and percentage.
                                RecordEventToLog(controller, eventType, RaidModelName, null, skip);
                            }
                        }
                        else
                        {
                            Debug.WriteLine("error! rebuild capacity=0");
                        }
                    }
                }
            }
        }

        // For Debugging
        private void WriteToLog()
        {
            // Appends a dump of each current controller, with its disks, live arrays, ready
            // members and local spares, to ControllerInfoLog.log in the working directory. A new
            // writer is opened for each controller.
            byte controllerIndex = 0, diskIndex = 0, raidIndex = 0, memberIndex = 0;
            UInt64 sizebyte = 0;
            UInt64 raidsizebyte = 0;

            StringMapping getStringFunctions = new StringMapping();

            for (controllerIndex = 0; controllerIndex < currControllerCount; controllerIndex++)
            {
                // The second argument opens the file in append mode, so earlier dumps are kept.
                StreamWriter sw1 = new StreamWriter("ControllerInfoLog.log", true);
                sw1.WriteLine("Controller Size        {0} Byte", System.Runtime.InteropServices.Marshal.SizeOf(typeof(DllDefine.Controller)));

                sw1.WriteLine("ControllerIndex[{0}]", controllerIndex);
                sw1.WriteLine("InterfaceType:         {0}", currControllers[controllerIndex].InterfaceType);
                sw1.WriteLine("ParentControllerIndex: {0}", currControllers[controllerIndex].ParentControllerIndex);
                sw1.WriteLine("DriverName:            {0}", Encoding.UTF8.GetString(currControllers[controllerIndex].DriveName));
                // The password field is never read, and a fixed mask is written in its place.
                sw1.WriteLine("GlobalPassword:        {0}", "********");
                sw1.WriteLine("AESPowerOnState:       {0}", currControllers[controllerIndex].AESPowerOnState);
                sw1.WriteLine("ChipID:                {0}", currControllers[controllerIndex].ChipID);
                sw1.WriteLine("ControllerNumber:      {0}", currControllers[controllerIndex].ControllerNumber);
                sw1.WriteLine("SectorSize:            {0}", currControllers[controllerIndex].SectorSize);

                // Write Disk Info
                for (diskIndex = 0; diskIndex < DllDefine.Macro.MAX_PORT; diskIndex++)
                {
                    DllDefine.DiskPort currDisk = currControllers[controllerIndex].Disk[diskIndex];
                    if (currDisk.PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeHdd || currDisk.PortType == (byte)DllDefine.EnumDiskPortType.DiskPortTypeRaid)
                    {
                        if (currDisk.State[0] == (byte)DllDefine.EnumDiskPortState.DiskPortStateNull)
                        {
                            continue;
                        }

                        // disk size calculate
                        sizebyte = (((UInt64)currDisk.Capacity << 16) + currDisk.CapacityOffset) * currDisk.SectorSize;

                        sw1.WriteLine("--DiskIndex[{0}]", diskIndex);
                        sw1.WriteLine("-----ModelName          {0}", Encoding.UTF8.GetString(currDisk.ModelName));
                        sw1.WriteLine("-----SerialNumber       {0}", Encoding.UTF8.GetString(currDisk.SerialNumber));
                        // Firmware revision is written only for SATA controllers, and lane info
                        // only for NVMe.
                        if (currControllers[controllerIndex].InterfaceType == DllDefine.JMInterfaceType.InterfaceTypeSata) sw1.WriteLine("-----FirmwareRevision   {0}", Encoding.UTF8.GetString(currDisk.FirmwareVersion));
                        sw1.WriteLine("-----Capacity           {0} GB", sizebyte / 1024 / 1024 / 1024);
                        sw1.WriteLine("-----PortType           {0}", getStringFunctions.GetDiskPortTypeString(currDisk.PortType));
                        sw1.WriteLine("-----PortState          {0}", getStringFunctions.GetDiskPortStateString(currDisk.State[0], currDisk.PortType));
                        sw1.WriteLine("-----PortSpeed          {0}", getStringFunctions.GetDiskPortSpeedString(currDisk.PortSpeed));
                        if (currControllers[controllerIndex].InterfaceType == DllDefine.JMInterfaceType.InterfaceTypeNvme) sw1.WriteLine("-----PortLANE          {0}", getStringFunctions.GetDiskPortLANEString(currDisk.PortLANE));
                        sw1.WriteLine("-----RaidIndex          {0}", currDisk.RAIDIndex[0]);
                        sw1.WriteLine("-----MemberIndex        {0}", currDisk.MemberIndex[0]);
                        sw1.WriteLine("-----RAIDName           {0}", Encoding.UTF8.GetString(currDisk.RAIDNamePage0));
                        sw1.WriteLine("-----RAIDSerialNumber   {0}", Encoding.UTF8.GetString(currDisk.RAIDSerialNumberPage0));
                        if (currDisk.RAIDNamePage0.Length != 0)
                        { sw1.WriteLine("-----Length != 0"); sw1.WriteLine("-----RAIDModelName        {0}", Encoding.UTF8.GetString(currDisk.RAIDNamePage0)); }
                        else { sw1.WriteLine("-----Length == 0"); }
                    }
                }


                // Write Raid Info
                for (raidIndex = 0; raidIndex < DllDefine.Macro.MAX_RAID; raidIndex++)
                {
                    DllDefine.RaidPort currRaid = currControllers[controllerIndex].RAID[raidIndex];

                    // Only RAID slots whose PortState is 1 are written.
                    if (currRaid.PortState != 1)
                    {
                        continue;
                    }


                    // raid size calculate
                    sizebyte = (((UInt64)currRaid.Capacity << 16) + currRaid.CapacityOffset) * currControllers[controllerIndex].SectorSize;

                    sw1.WriteLine("--RaidIndex[{0}]", raidIndex);
                    sw1.WriteLine("-----ModelName          {0}", Encoding.UTF8.GetString(currRaid.ModelName).Replace("\0", "").Trim());
                    sw1.WriteLine("-----SerialNumber       {0}", Encoding.UTF8.GetString(currRaid.SerialNumber));
                    sw1.WriteLine("-----Capacity           {0}", sizebyte / 1024 / 1024 / 1024);
                    sw1.WriteLine("-----RAIDState          {0}", getStringFunctions.GetRaidPortStateString(currRaid.RAIDStatus));
                    sw1.WriteLine("-----RAIDLevel          {0}", getStringFunctions.GetRaidPortLevelString(currRaid));
                    sw1.WriteLine("-----RAIDMemberCount    {0}", currRaid.RAIDMemberCount);
                    sw1.WriteLine("-----RebuildPriority    {0}", currRaid.RebuildPriority);
                    sw1.WriteLine("-----StandbyTimer       {0} (unit:10s)", currRaid.StandbyTimer10S);

                    // raidmember
                    for (memberIndex = 0; memberIndex < DllDefine.Macro.MAX_PORT; memberIndex++)
                    {
                        // Members whose Ready flag is 1 are written. LBA48 support is read from
                        // bit 0 only.
                        if (currRaid.RAIDMember[memberIndex].Ready == 1)
                        {
                            // disk size calculate
                            raidsizebyte = (((UInt64)currRaid.RAIDMember[memberIndex].Capacity << 16) + currRaid.RAIDMember[memberIndex].CapacityOffset) * currControllers[controllerIndex].SectorSize;

                            sw1.WriteLine("-----RAIDMember[{0}]", memberIndex);
                            sw1.WriteLine("--------Ready           {0}", currRaid.RAIDMember[memberIndex].Ready);
                            sw1.WriteLine("--------DiskPort        {0}", currRaid.RAIDMember[memberIndex].Port);
                            sw1.WriteLine("--------DiskSize        {0} GB", raidsizebyte / 1024 / 1024 / 1024);
                            if (currControllers[controllerIndex].InterfaceType == DllDefine.JMInterfaceType.InterfaceTypeSata)
                            {
                                sw1.WriteLine("--------DiskBase        {0}", currRaid.RAIDMember[memberIndex].SATABase);
                                sw1.WriteLine("--------DiskPage        {0}", currRaid.RAIDMember[memberIndex].SATAPage);
                                if ((currRaid.RAIDMember[memberIndex].LBA48BitSupport & 0x1) == 1)
                                    sw1.WriteLine("--------LBA48Support    {0}", "Yes");
                                else
                                    sw1.WriteLine("--------LBA48Support    {0}", "No");
                            }
                        }
                    }

                    // local spare
                    for (diskIndex = 0; diskIndex < DllDefine.Macro.MAX_PORT; diskIndex++)
                    {
                        DllDefine.DiskPort currDisk = currControllers[controllerIndex].Disk[diskIndex];

                        // A local spare here is a disk in the Spare state with the LocalSpare port
                        // type whose decoded page-0 RAID name equals the array's decoded model name.
                        if ((byte)DllDefine.EnumDiskPortState.DiskPortStateSpare != currDisk.State[0]
                            || (byte)DllDefine.EnumDiskPortType.DiskPortTypeLocalSpare != currDisk.PortType
                            || false == Equals(Encoding.UTF8.GetString(currDisk.RAIDNamePage0), Encoding.UTF8.GetString(currRaid.ModelName)))
                            continue;

                        // disk size calculate
                        sizebyte = (((UInt64)currDisk.Capacity << 16) + currDisk.CapacityOffset) * currDisk.SectorSize;
                        // calc rebuildsize (32MB * capacity of MB)
                        raidsizebyte = (UInt64)currDisk.Capacity * 32 * 1024 * 1024;

                        sw1.WriteLine("-----LocalSpare[{0}]", diskIndex);
                        sw1.WriteLine("--------DiskPort      {0}", diskIndex);
                        sw1.WriteLine("--------DiskSize      {0} GB", sizebyte / 1024 / 1024 / 1024);
                    }
                }
                // The writer is closed for each controller, so each pass flushes its part before
                // the next pass reopens the file.
                sw1.Close();
            }
        }

        /// <summary>
        /// When the worker runs, it is cancelled and window messages are pumped until it ends. Its
        /// last cycle waits for ProgressChanged, which only this thread can run, so sleeping
        /// without DoEvents would keep the worker from finishing.
        /// </summary>
        private void InitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // BackgroundWorker 取消程式
            if (backgroundWorker1.IsBusy)
            {
                StopMonitor();
                while (backgroundWorker1.IsBusy) // 保持與背景工作同步,讓主機處理所有目前在佇列中的視窗訊息
                {
                    System.Threading.Thread.Sleep(500);
                    Application.DoEvents();
                }
            }
        }
        /****** End of Self-define function ******/
    }
}
