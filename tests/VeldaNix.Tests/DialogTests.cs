using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VeldaNix;
using VeldaNix.View;
using Xunit;

namespace VeldaNix.Tests
{
    /// <summary>
    /// Create, delete and add a spare as a user does it: the buttons of the main window, the
    /// dialogs, and the device file that the stand-in writes back.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Opens the create dialog from the main window's button and plays the steps in it. Returns
        /// the texts of the message boxes answered.
        /// </summary>
        private static List<string> CreateRaid(Session session, params Func<bool>[] steps)
        {
            return Ui.Drive(() => Ui.Find<Button>(session.Frame, "createRaidBtn").PerformClick(), steps);
        }

        [Fact]
        public void ARaid0MadeAutomaticallyFromAllDisksIsCreatedThenDeleted()
        {
            using (Session session = new Session())
            {
                CreateRaid(session,
                    Ui.In<CreateRaidForm>(dialog =>
                    {
                        Ui.Find<RadioButton>(dialog, "raid0RadioBtn").PerformClick();
                        Ui.Find<Button>(dialog, "createBtn").PerformClick();
                    }),
                    Ui.Answer(DialogResult.OK));

                Assert.Contains("\nraid | 0 | Volume 1 |", session.Device);
                // Each member gets the smallest disk's size less one: 14901 - 1 = 14900, from the
                // 500GB disk.
                Assert.Contains("| 1 | 1 | 3 | 0 |  | 0:14900,1:14900,2:14900,3:14900 |", session.Device);
                session.WaitForEvent("[Controller 1] Volume 1: RAID0 created");
                // The new volume's group is the only visible group tile.
                GroupForm group = session.Frame.Controls.OfType<GroupForm>().Single(tile => tile.Visible);

                // Deleting goes through the group's manage label, the manage dialog, and then a
                // message box.
                Ui.Drive(() => Ui.Click(Ui.Find<Label>(group, "manageGroupLabel")),
                    Ui.In<ManagerRaidForm>(dialog => Ui.Find<Button>(dialog, "deleteRaidBtn").PerformClick()),
                    Ui.Answer(DialogResult.OK));

                Assert.DoesNotContain("\nraid |", session.Device);
                // Disk 3's line goes back to the plain form, with no volume fields.
                Assert.Contains("disk | 3 | Sample Disk 500GB | SD5H0004 | 14901 | 512 | 1 | 2\n", session.Device);
                session.WaitForEvent("[Controller 1] Volume 1: RAID0 deleted");
                // The tile hides once the monitor sees that the volume is gone.
                Ui.WaitFor(() => !group.Visible);
            }
        }

        [Fact]
        public void ARaid1MadeByHandFromTwoDisksKeepsItsPassword()
        {
            // Disk 3 is one unit smaller than disk 2: the members take its size.
            string device = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"));
            using (Session session = new Session(device.Replace("SD1T0003 | 29802", "SD1T0003 | 29801")))
            {
                CreateRaid(session,
                    Ui.In<CreateRaidForm>(dialog =>
                    {
                        Ui.Find<RadioButton>(dialog, "manualRadioBtn").PerformClick();
                        Ui.Find<RadioButton>(dialog, "raid1RadioBtn").PerformClick();
                        Ui.Click(Ui.Tile(dialog, 1));
                        Ui.Click(Ui.Tile(dialog, 2));
                        Ui.Find<CheckBox>(dialog, "passwordCheckBox").Checked = true;
                        Ui.Find<TextBox>(dialog, "passwordTextBox").Text = "secret";
                        Ui.Find<Button>(dialog, "createBtn").PerformClick();
                    }),
                    Ui.Answer(DialogResult.OK));

                // 29800 is disk 3's 29801 less one unit. The password is written into the volume's
                // line.
                Assert.Contains("| 29800 | 1 | 1 | 3 | 1 | secret | 1:29800,2:29800 |", session.Device);
                session.WaitForEvent("[Controller 1] Volume 1: RAID1 created");
            }
        }

        [Fact]
        public void TheCreateDialogRefusesALongPasswordAndAWrongMemberCount()
        {
            using (Session session = new Session())
            {
                var messages = CreateRaid(session,
                    Ui.In<CreateRaidForm>(dialog =>
                    {
                        Ui.Find<RadioButton>(dialog, "manualRadioBtn").PerformClick();
                        Ui.Find<RadioButton>(dialog, "raid1RadioBtn").PerformClick();
                        Ui.Click(Ui.Tile(dialog, 0));
                        Ui.Click(Ui.Tile(dialog, 1));
                        // A third disk for RAID1 is refused with TwoDiskOnlyString, and the dialog
                        // stays open for the next step.
                        Ui.Click(Ui.Tile(dialog, 2));
                        Ui.Find<Button>(dialog, "createBtn").PerformClick();
                    }),
                    Ui.Answer(DialogResult.OK),
                    Ui.In<CreateRaidForm>(dialog =>
                    {
                        // Clicking a picked tile again drops it, leaving two disks.
                        Ui.Click(Ui.Tile(dialog, 2));
                        Ui.Find<CheckBox>(dialog, "passwordCheckBox").Checked = true;
                        // Nine characters, one past the limit of eight.
                        Ui.Find<TextBox>(dialog, "passwordTextBox").Text = "ninechars";
                        Ui.Find<Button>(dialog, "createBtn").PerformClick();
                    }),
                    Ui.Answer(DialogResult.OK),
                    Ui.In<CreateRaidForm>(dialog =>
                    {
                        // Another level drops the picked disks and their count.
                        Ui.Find<RadioButton>(dialog, "raid0RadioBtn").PerformClick();
                        Ui.Find<Button>(dialog, "createBtn").PerformClick();
                    }),
                    Ui.Answer(DialogResult.OK),
                    Ui.In<CreateRaidForm>(dialog => Ui.Find<Button>(dialog, "cancelBtn").PerformClick()));

                // The texts come in the order the refusals were made.
                Assert.Equal(new[] { LocalLanguage.TwoDiskOnlyString, LocalLanguage.PasswordExceed8CharString, LocalLanguage.TwoDiskAtLeastString }, messages);
                // None of the refused attempts wrote a volume.
                Assert.DoesNotContain("\nraid |", session.Device);
            }
        }

        [Fact]
        public void ASpareAddedToARaid1IsConfigured()
        {
            using (Session session = new Session(Session.RaidOneOnFirstTwoDisks))
            {
                GroupForm group = session.Frame.Controls.OfType<GroupForm>().Single();
                Ui.Drive(() => Ui.Find<Button>(group, "addSpareBtn").PerformClick(),
                    Ui.In<AddSpareForm>(dialog =>
                    {
                        // Disk 2 is the one free 1TB disk; disk 3 is the 500GB one.
                        Ui.Click(Ui.Tile(dialog, 2));
                        Ui.Find<Button>(dialog, "addSpareBtn").PerformClick();
                    }),
                    Ui.Answer(DialogResult.OK));

                // Disk 2's line now carries Volume 1's name and serial, as the members' lines do.
                Assert.Contains("disk | 2 | Sample Disk 1TB | SD1T0003 | 29802 | 512 | 2 | 3 | 0 | 0 | Volume 1 | SERIAL1", session.Device);
                session.WaitForEvent("[Controller 1] Disk3 configured as spare");
                // A spare joined to a volume shows as a local spare.
                Ui.WaitFor(() => session.Frame.Controls.OfType<DiskForm>().Any(tile => tile.Visible && tile.Controls.Find("spareLabel", true).Single().Text == LocalLanguage.LocalSpareString));
            }
        }

        [Fact]
        public void AddSpareRefusesNoDiskAndADiskTooSmallForTheRaid()
        {
            using (Session session = new Session(Session.RaidOneOnFirstTwoDisks))
            {
                GroupForm group = session.Frame.Controls.OfType<GroupForm>().Single();
                // Starts true so the assert fails if the last step never reads the tile.
                bool smallDiskSelected = true;
                // The first attempt picks nothing. The second clicks the 500GB disk, which is
                // refused at the click itself.
                var messages = Ui.Drive(() => Ui.Find<Button>(group, "addSpareBtn").PerformClick(),
                    Ui.In<AddSpareForm>(dialog => Ui.Find<Button>(dialog, "addSpareBtn").PerformClick()),
                    Ui.Answer(DialogResult.OK),
                    Ui.In<AddSpareForm>(dialog => Ui.Click(Ui.Tile(dialog, 3))),
                    Ui.Answer(DialogResult.OK),
                    Ui.In<AddSpareForm>(dialog =>
                    {
                        smallDiskSelected = Ui.Tile(dialog, 3).manualSelect;
                        Ui.Find<Button>(dialog, "cancelBtn").PerformClick();
                    }));

                Assert.False(smallDiskSelected);

                Assert.Equal(new[] { LocalLanguage.OneDiskAtLeastString, LocalLanguage.AtLeastCapacityString + "931GB" }, messages);
                // Disk 3's line is left unchanged.
                Assert.Contains("disk | 3 | Sample Disk 500GB | SD5H0004 | 14901 | 512 | 1 | 2", session.Device);
            }
        }
    }
}
