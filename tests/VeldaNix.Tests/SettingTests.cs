using System.IO;
using VeldaNix;
using Xunit;

namespace VeldaNix.Tests
{
    public class SettingTests
    {
        [Fact]
        public void TheShippedSettingsAreRead()
        {
            // Reads the settings file shipped beside the tests.
            Assert.True(IniSetting.ReadConfig());
            Assert.Equal("591", IniSetting.id);
            Assert.Equal("Large", IniSetting.largeAlias);
            Assert.True(IniSetting.enManual);
        }

        [Fact]
        public void AMissingFileOrKeyFailsTheSettings()
        {
            string shipped = IniSetting.path;
            try
            {
                IniSetting.path = Path.GetTempFileName();
                // No enManual key: a single missing key is enough to fail.
                File.WriteAllText(IniSetting.path, "[Setting]\nid=591\nlargeAlias=Large\n");
                Assert.False(IniSetting.ReadConfig());

                File.Delete(IniSetting.path);
                Assert.False(IniSetting.ReadConfig());
            }
            finally
            {
                // IniSetting is static, so the shipped path must be restored for the other tests.
                IniSetting.path = shipped;
            }
        }

        [Fact]
        public void AProgressDialogFinishedBeforeItIsShownClosesAtOnce()
        {
            ProgressBarForm progress = new ProgressBarForm();
            progress.sleepMs = 100;
            // The dialog is finished before it is shown, so the first tick closes it with OK and
            // no worker is needed.
            progress.Finish();

            Assert.Equal(System.Windows.Forms.DialogResult.OK, progress.ShowDialog());
        }
    }
}
