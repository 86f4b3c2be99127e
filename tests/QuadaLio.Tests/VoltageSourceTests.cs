/*
 * Drives each voltage source class against the bench simulator and reads the resulting output back
 * over TCP. It also checks the GPIB tool form, an open that fails when no bench is running, and
 * the production test connecting and disconnecting its configured source. NewSource maps a model
 * enum value to its device class, and OutputLines reads the main form's output list so the tests
 * can check what was reported.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuadaLio.Tests
{
    public class VoltageSourceTests
    {
        [Theory]
        [InlineData(eVOLTAGE_SOURCE_MODEL.HP3245A, "127.0.0.1")]
        [InlineData(eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF, "127.0.0.1")]
        [InlineData(eVOLTAGE_SOURCE_MODEL.ADR6161, "127.0.0.1")]
        [InlineData(eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF, "")]
        public void ModelSetsTheVoltageTheBenchHolds(eVOLTAGE_SOURCE_MODEL Model, string strGpibIp)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            {
                IVoltageSource Source = NewSource(Model, new ProductionTestForm(), strGpibIp);
                // Only this model is expected to accept AC and frequency settings, and to come
                // back at 0 V after standby then operational; the others restore the last DC level
                // of -3.5.
                bool bHasAC = Model == eVOLTAGE_SOURCE_MODEL.HP3245A;

                Assert.True(Source.Open(0, 9));
                Assert.True(Source.SetCalibratorOperational());
                Assert.True(Source.SetDCVoltage(-3.5, 0));
                Assert.Equal(-3.5, Bench.SourceOutput());
                Assert.True(Source.SetCalibratorStandby());
                Assert.Equal(0.0, Bench.SourceOutput());
                Assert.True(Source.SetCalibratorOperational());
                Assert.Equal(bHasAC ? 0.0 : -3.5, Bench.SourceOutput());
                Assert.Equal(bHasAC, Source.SetACVoltage(5.0, 0));
                Assert.Equal(bHasAC, Source.SetFrequency(1000.0, 0));
                Source.Close();
            }
        }

        [Fact]
        public void GpibToolShowsTheReplyOfAQueryAndReadsNothingAfterASetting()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();
                using GPIBToolForm Tool = new GPIBToolForm(Form, Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings"));
                ComboBox Command = Private.Get<ComboBox>(Tool, "CommandComboBox");
                TextBox BoardID = Private.Get<TextBox>(Tool, "BoardID");

                // A board ID that is no number fails the open, and the tool stays closed.
                Private.Get<RadioButton>(Tool, "Fluke5440BAFVoltageSourceButton").Checked = true;
                BoardID.Text = "GPIB0";
                Private.Click(Tool, "OpenDevice_Click");
                // A failed open shows as the open button still enabled and the send button
                // disabled.
                Assert.True(Private.Get<Button>(Tool, "OpenDeviceButton").Enabled);
                Assert.False(Private.Get<Button>(Tool, "SendCommandButton").Enabled);
                BoardID.Text = "0";
                Private.Click(Tool, "OpenDevice_Click");
                Command.Text = "SOUT +3.5";
                Private.Click(Tool, "SendCommandButton_Click");
                Command.Text = "GOUT";
                Private.Click(Tool, "SendCommandButton_Click");
                // Only the query fills the response box, with 3.5 echoed in exponent form, and
                // nothing is written to the main form's output list.
                Assert.Equal("3.500000E+00", Private.Get<TextBox>(Tool, "ResponseTextBox").Text.Trim());
                Assert.Empty(OutputLines(Form));
                Private.Click(Tool, "CloseDevice_Click");
                // Closing the device leaves the source at 0 V.
                Assert.Equal(0.0, Bench.SourceOutput());
            }
        }

        [Fact]
        public void UnreachableAdapterFailsOpenAndReportsIt()
        {
            // No Bench is started here, so nothing is listening and the open must fail.
            using (WorkFolder Folder = new WorkFolder())
            {
                ProductionTestForm Form = new ProductionTestForm();
                IVoltageSource Source = NewSource(eVOLTAGE_SOURCE_MODEL.HP3245A, Form, "127.0.0.1");

                Assert.False(Source.Open(0, 9));
                // The failure is reported as a line in the main form's output list.
                Assert.Contains(OutputLines(Form), l => l.StartsWith("GPIB-LAN 488.2 open failed"));
            }
        }

        [Fact]
        public void ProductionTestOpensTheConfiguredSourceUntilDisconnected()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            {
                ProductionTestForm Form = new ProductionTestForm();
                ProductionTest Test = Private.Get<ProductionTest>(Form, "TheProductionTest");
                // The source object is taken before connecting; the final Same check shows that
                // connect and disconnect keep that object.
                IVoltageSource Source = Test.VoltageSourceInterface;

                Test.ConnectCalibrationVoltageSource();
                Assert.Equal("HP3245A", Source.Name);
                Assert.True(Source.SetDCVoltage(2.0, 0));
                Assert.Equal(2.0, Bench.SourceOutput());
                Test.DisconnectCalibrationVoltageSource();
                // Once disconnected, the same object refuses further settings.
                Assert.False(Source.SetDCVoltage(1.0, 0));
                Assert.Same(Source, Test.VoltageSourceInterface);
            }
        }

        private static IVoltageSource NewSource(eVOLTAGE_SOURCE_MODEL Model, ProductionTestForm Form, string strGpibIp)
        {
            switch (Model)
            {
                case eVOLTAGE_SOURCE_MODEL.HP3245A:
                    return new HP3245ADevice(Form, strGpibIp);
                case eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF:
                    return new Fluke5440BAFDevice(Form, strGpibIp);
                // Takes ADR6161 and any other enum value.
                default:
                    return new ADR6161Device(Form, strGpibIp);
            }
        }

        public static string[] OutputLines(ProductionTestForm Form)
        {
            // The list box sits inside a nested control held in a field, so two Private.Get steps
            // are needed; each item is turned into text with ToString.
            ListBox Lines = Private.Get<ListBox>(Private.Get<Control>(Form, "OutputListBoxControl"), "OutputListBox");

            return Lines.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }
    }
}
