/*
 * Covers the main form's start and close, the settings round trip, the MAC list rebuild, the About
 * box, the calibration self test, and two rules of the configuration dialog. The tests reach
 * private fields and handlers through Private and let DialogAnswerer click through message boxes,
 * then assert on the texts it recorded. Each test runs in its own WorkFolder, which is the current
 * directory, so settings.xml, Logs and macaddr.dat are read and written there. The dialog tests
 * call validating and click handlers directly on a form that is never shown.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class ProgramStartTests
    {
        [Fact]
        public void StartReadsSettingsAndAsksForTheMissingMacList()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();

                Form.Show();
                // WorkFolder copies no macaddr.dat, so start-up reports the missing file in a
                // message box, and the answerer records its text.
                Assert.Contains("Error Openning macaddr.dat", Answerer.Texts);
                // The button's own visibility (its tab page is not shown while disconnected).
                Assert.True(Private.Get<bool>(Private.Get<Button>(Form, "btnCreateBinary"), "is_visible"));
                Assert.Equal("127.0.0.1", Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings").EthernetIPAddress);
                // Three tab pages are expected right after start, before any connection is made.
                Assert.Equal(3, Private.Get<TabControl>(Form, "ProductionTestTabControl").TabPages.Count);
                Assert.True(File.Exists(Path.Combine(Folder.Path, "Logs", "ProductionTest.log")));
                Form.Close();
            }
        }

        [Fact]
        public void CloseSavesTheSettings()
        {
            // No settings.xml is copied here, so the reload at the end can only see port 6123 if
            // closing the form wrote the file.
            using (WorkFolder Folder = new WorkFolder(false))
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();

                Form.Show();
                Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings").EthernetPort = 6123;
                Private.Click(Form, "MenuItemClose_Click");
                Assert.True(Form.IsDisposed);
                // A new ConfigurationSettings loads from the current folder's file, so this shows
                // that the close handler saved the changed port.
                Assert.Equal(6123, new ConfigurationSettings().EthernetPort);
            }
        }

        [Fact]
        public void SettingsSaveAndReloadEveryField()
        {
            using (WorkFolder Folder = new WorkFolder(false))
            {
                ConfigurationSettings Saved = new ConfigurationSettings();

                Saved.BoardId = 2;
                Saved.VoltageSourceAddress = 12;
                Saved.DacMuxAddress = 14;
                Saved.EthernetIPAddress_GPIB = "127.0.0.2";
                Saved.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.HP3245A;
                Saved.CalibrationOutputVoltagePassFailTolerance = 3;
                Saved.CalibrationSourceVoltagePassFailTolerance = 4;
                Saved.CalibrationOutputVoltagePassFailToleranceC3_MP = 5;
                Saved.CalibrationSourceVoltagePassFailToleranceC3_MP = 6;
                Saved.CalibrationOutputVoltagePassFailToleranceC3_VI = 7;
                Saved.CalibrationSourceVoltagePassFailToleranceC3_VI = 2;
                Saved.EthernetIPAddress = "127.0.0.3";
                Saved.EthernetPort = 6001;
                Saved.SocketSendTimeOutMs = 1500;
                Saved.SocketRecieveTimeOutMs = 2500;
                Saved.LogFileName = "run.log";
                Saved.LogFileDirectory = Folder.Path;
                Saved.AppendLogFile = false;
                Saved.AllAccessKeyFileName = "key.txt";
                Saved.AllAccessKeyFileDirectory = Folder.Path;
                Saved.DebugMode = true;
                Saved.SaveCurrentSettings();

                ConfigurationSettings Loaded = new ConfigurationSettings();
                // Every public property is compared by reflection, so any property whose saved
                // value is not read back fails this test without the test being edited.
                foreach (PropertyInfo Property in typeof(ConfigurationSettings).GetProperties())
                {
                    Assert.Equal(Property.GetValue(Saved), Property.GetValue(Loaded));
                }
            }
        }

        [Fact]
        public void CreateMacListRebuildsItFromTheLogFolders()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();

                Form.Show();
                // Two folder names in MAC form are placed under Logs; the rebuild finds both,
                // reports "Added 2 MAC Entries" and writes macaddr.dat.
                Directory.CreateDirectory(Path.Combine(Folder.Path, "Logs", "00-09-1F-00-00-01"));
                Directory.CreateDirectory(Path.Combine(Folder.Path, "Logs", "00-09-1F-00-00-0A"));
                Private.Click(Form, "btnCreateBinary_Click");
                Assert.Contains("Added 2 MAC Entries", Answerer.Texts);
                // Sorting makes the check independent of the order in which the rebuild enumerated
                // the folders.
                Assert.Equal(new[] { "00-09-1F-00-00-01", "00-09-1F-00-00-0A" }, Form.m_MACList.Select(m => m.Text).OrderBy(t => t));
                Assert.True(File.Exists(Path.Combine(Folder.Path, "macaddr.dat")));
                Form.Close();
            }
        }

        [Fact]
        public void AboutShowsTheProgramNameAndVersion()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();

                Form.Show();
                Private.Click(Form, "MenuItemAbout_Click");
                Assert.Contains("QuadaLio", Answerer.Texts);
                // The expected text is built from the assembly's own version, so a version change
                // needs no edit here.
                Assert.Contains("Version " + typeof(ProductionTestForm).Assembly.GetName().Version, Answerer.Texts);
                Form.Close();
            }
        }

        [Fact]
        public void UnitTestFitsEveryLine()
        {
            // A false return is the passing result of the calibration self test.
            Assert.False(Calibration.UnitTest());
        }
    }

    public class ConfigurationDialogTests
    {
        [Fact]
        public void AddressesMustBeInRangeAndUnique()
        {
            using (WorkFolder Folder = new WorkFolder())
            {
                // The dialog is never shown; its handlers are called directly through Private.
                ConfigurationForm Dialog = NewDialog();
                NumericTextBox Source = Private.Get<NumericTextBox>(Dialog, "VoltageSourceAddress");
                NumericTextBox DacMux = Private.Get<NumericTextBox>(Dialog, "DacMuxAddress");

                // Worked case: with DacMux at 10, a source address of 31 is rejected. At 10, both
                // boxes are rejected because they clash. At 9, both are accepted.
                DacMux.Value = 10;
                Source.Value = 31;
                Assert.True(Validate(Dialog, "VoltageSourceAddress_Validating", Source));
                Source.Value = 10;
                Assert.True(Validate(Dialog, "VoltageSourceAddress_Validating", Source));
                Assert.True(Validate(Dialog, "DacMuxAddress_Validating", DacMux));
                Source.Value = 9;
                Assert.False(Validate(Dialog, "VoltageSourceAddress_Validating", Source));
                Assert.False(Validate(Dialog, "DacMuxAddress_Validating", DacMux));
            }
        }

        [Fact]
        public void ToleranceIsStoredAsCountLessIndexPerProduct()
        {
            using (WorkFolder Folder = new WorkFolder())
            {
                ConfigurationForm Dialog = NewDialog();
                DomainUpDown Output = Private.Get<DomainUpDown>(Dialog, "VoltageToleranceUpDown");
                DomainUpDown Source = Private.Get<DomainUpDown>(Dialog, "SourceVoltageToleranceUpDown");

                // The checked product radio button decides which tolerance pair the save handler
                // writes.
                Private.Get<RadioButton>(Dialog, "rdoC3_MP").Checked = true;
                Output.SelectedIndex = 3;
                Source.SelectedIndex = 1;
                Private.Click(Dialog, "SaveGPIBConfigurationButton_Click");

                ConfigurationSettings Loaded = new ConfigurationSettings();
                // The stored value is the item count less the selected index; for example, with N
                // items, index 3 is stored as N-3.
                Assert.Equal(Output.Items.Count - 3, Loaded.CalibrationOutputVoltagePassFailToleranceC3_MP);
                Assert.Equal(Source.Items.Count - 1, Loaded.CalibrationSourceVoltagePassFailToleranceC3_MP);
                // The plain output tolerance is expected at 1 after the save, so the up-down
                // values went to the product pair only.
                Assert.Equal(1, Loaded.CalibrationOutputVoltagePassFailTolerance);
            }
        }

        /// <summary>
        /// Builds a main form that is never shown, and hands its private test and settings objects
        /// by ref, as the dialog constructor takes them.
        /// </summary>
        private static ConfigurationForm NewDialog()
        {
            ProductionTestForm Parent = new ProductionTestForm();
            ProductionTest Test = Private.Get<ProductionTest>(Parent, "TheProductionTest");
            ConfigurationSettings Settings = Private.Get<ConfigurationSettings>(Parent, "TheConfigurationSettings");

            return new ConfigurationForm(Parent, ref Test, ref Settings);
        }

        /// <summary>
        /// Calls a validating handler with a new CancelEventArgs and returns its Cancel flag, so
        /// true means the handler rejected the box's value.
        /// </summary>
        private static bool Validate(ConfigurationForm Dialog, string strHandler, NumericTextBox Box)
        {
            CancelEventArgs Args = new CancelEventArgs();

            Private.Call(Dialog, strHandler, Box, Args);
            return Args.Cancel;
        }
    }
}
