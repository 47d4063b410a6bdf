using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VeldaNix;
using Xunit;

namespace VeldaNix.Tests
{
    public class MonitorTests
    {
        [Fact]
        public void DiskChangesOfTheDeviceReachTheEventListAndTheWindow()
        {
            using (Session session = new Session())
            {
                // The sample device has four disks, each with a visible tile.
                Assert.Equal(4, session.Frame.Controls.OfType<DiskForm>().Count(tile => tile.Visible));
                string sample = session.Device;

                // Removing disk 2's line is reported as Disk3: the events count disks from one.
                session.Device = sample.Replace("disk | 2 | Sample Disk 1TB | SD1T0003 | 29802 | 512 | 1 | 2\n", "");
                string[] unplugged = session.WaitForEvent("[Controller 1] Disk3 unplugged");
                // Rows are time, type, message and device.
                Assert.Equal("Warning", unplugged[1]);
                Assert.Equal("Controller 1", unplugged[3]);
                Assert.NotEmpty(unplugged[0]);
                Ui.WaitFor(() => session.Frame.Controls.OfType<DiskForm>().Count(tile => tile.Visible) == 3);

                session.Device = sample;
                Assert.Equal("Information", session.WaitForEvent("[Controller 1] Disk3 plugged in")[1]);

                // The last field going from 2 to 4 makes disk 2 bad, which is logged as an Error.
                session.Device = sample.Replace("SD1T0002 | 29802 | 512 | 1 | 2", "SD1T0002 | 29802 | 512 | 1 | 4");
                Assert.Equal("Error", session.WaitForEvent("[Controller 1] Disk2 bad")[1]);
            }
        }

        [Fact]
        public void RaidStatusChangesAndRebuildProgressAreLogged()
        {
            using (Session session = new Session(Session.RaidOneOnFirstTwoDisks))
            {
                // RAIDStatus going from 3 to 1 is Normal to Degraded.
                session.Device = Session.RaidOneOnFirstTwoDisks.Replace("| 1 | 1 | 3 | 1 |", "| 1 | 1 | 1 | 1 |");
                Assert.Equal("Warning", session.WaitForEvent("[Controller 1] Volume 1: RAID1 Degraded")[1]);

                // Rebuilding member 1 (disk 2) from 80 percent: the stand-in adds a tenth a poll.
                session.Device = Session.RaidOneOnFirstTwoDisks.Replace("| 1 | 1 | 3 | 1 | | 0:29801,1:29801 | 0 | 0", "| 1 | 1 | 2 | 1 | | 0:29801,1:29801 | 1 | 23840");
                session.WaitForEvent("[Controller 1] Volume 1: RAID1 Rebuilding");
                // Matched character for character, with the double space and the dash.
                session.WaitForEvent("[Controller 1]  Volume 1 RAID1–Rebuilding (Disk2: 89%)");
                GroupForm group = session.Frame.Controls.OfType<GroupForm>().Single();
                Assert.Contains("(Disk2: 89%)", group.Controls.Find("groupInfoLabel", true).Single().Text);
                // A window busy for longer than a poll still sees every step.
                Thread.Sleep(5000);
                session.WaitForEvent("[Controller 1]  Volume 1 RAID1–Rebuilding (Disk2: 99%)");
                session.WaitForEvent("[Controller 1] Volume 1: RAID1 rebuild done");
                Assert.Contains("| 1 | 1 | 3 | 1 |", session.Device);
            }
        }

        [Fact]
        public void LosingEveryDiskBringsBackTheWaitingWindowUntilTheyReturn()
        {
            using (Session session = new Session())
            {
                string sample = session.Device;
                // A controller with no disks sends the program back to the waiting window.
                session.Device = "controller | 512\n";
                Ui.WaitFor(() => session.InitForm.Visible && !session.MainForm.Visible);

                session.Device = sample;
                Ui.WaitFor(() => session.MainForm.Visible && !session.InitForm.Visible);
            }
        }

        [Fact]
        public void ClosingTheMainWindowEndsTheProgramAndItsMonitor()
        {
            using (Session session = new Session())
            {
                // Closing the main window disposes the waiting window and stops its monitor.
                session.MainForm.Close();

                Assert.True(session.InitForm.IsDisposed);
                Assert.False(session.InitForm.MonitorBusying());
            }
        }

        [Fact]
        public void TheAboutDialogOpensFromTheWaitingWindowAndCloses()
        {
            // An empty device file reports no controller, so the main window never opens.
            using (Session session = new Session("", waitForMainWindow: false))
            {
                bool seen = false;
                Ui.Drive(() => Ui.Click(Ui.Find<Label>(session.InitForm, "aboutToolLabel")),
                    Ui.In<AboutToolForm>(about =>
                    {
                        seen = about.Controls.Find("aboutLabel", true).Single().Text.StartsWith("RAID Manager");
                        Ui.Find<Button>(about, "confirmBtn").PerformClick();
                    }));

                Assert.True(seen);
                Assert.Null(Ui.Open<AboutToolForm>());
            }
        }
    }
}
