/*
 * Tests the log file viewer form. One test writes a calibration log through the main form into a
 * board folder, then checks that the viewer lists only that log and shows its text once it is
 * selected. The other opens the viewer from the main form's toolbar handler while nothing is
 * connected, and checks that it points at the Logs folder of the working directory. Both tests run
 * inside a WorkFolder and a DialogAnswerer, so files land in a temporary folder and any message
 * box gets answered.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class LogViewerTests
    {
        [Fact]
        public void ViewerListsTheLogFilesOfAFolderAndShowsTheChosenOne()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();
                ConfigurationSettings Settings = Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings");
                string strFolder = Path.Combine(Folder.Path, "Board");

                Form.Show();
                Directory.CreateDirectory(strFolder);
                // This non-log file sits beside the log, and the list asserted below holds only
                // the .log name, so the viewer must leave it out.
                File.WriteAllText(Path.Combine(strFolder, "main.hex"), ":00000001FF");
                // The log name is built from this time: 2024-05-06 07:08:09 becomes
                // "calibration@2024-05-06 07-08-09.log", as the list check below expects.
                Form.OpenCalibrationLogFile(strFolder, new System.DateTime(2024, 5, 6, 7, 8, 9), 0);
                Form.WriteToCalibrationLogFile("Channel 1 calibrated", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
                Form.CloseCalibrationLogFile();

                ViewLogFileForm Viewer = new ViewLogFileForm(ref Settings, strFolder);
                ListBox Files = Private.Get<ListBox>(Viewer, "LogFilesListBox");
                Viewer.Show();
                Assert.Equal(new[] { "calibration@2024-05-06 07-08-09.log" }, Files.Items.Cast<string>());
                // Selecting the entry is what fills the text box; "Board MAC Address" comes from
                // opening or closing the log, not from the written line.
                Files.SelectedIndex = 0;
                string strText = Private.Get<TextBox>(Viewer, "LogFileTextBox").Text;
                Assert.Contains("Board MAC Address", strText);
                Assert.Contains("Channel 1 calibrated", strText);
                Viewer.Close();
            }
        }

        [Fact]
        public void ToolbarShowsTheLogFolderWhileDisconnected()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();

                Form.Show();
                Private.Click(Form, "ViewLogFilesButton_Click");
                // The click handler returns nothing, so the viewer it opened is taken as the
                // newest ViewLogFileForm among the open forms.
                ViewLogFileForm Viewer = Application.OpenForms.OfType<ViewLogFileForm>().Last();
                Assert.Equal(Path.Combine(Folder.Path, "Logs"), Private.Get<Label>(Viewer, "FolderLabel").Text);
                // ProductionTest.log is present because starting the main form creates its program
                // log in Logs.
                Assert.Contains("ProductionTest.log", Private.Get<ListBox>(Viewer, "LogFilesListBox").Items.Cast<string>());
                Viewer.Close();
            }
        }
    }
}
