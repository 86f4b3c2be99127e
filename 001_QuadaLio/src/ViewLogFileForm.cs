/*
 * Shows a form that lists the log files found under one folder and its subfolders and displays the
 * one the user picks. The folder is fixed in the constructor. Load fills the list with paths
 * relative to that folder, and the selection handler joins the chosen path back onto the folder
 * and reads the file into a read-only text box, showing any read error there instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QuadaLio
{
    /// <summary>
    /// Lists the log files (.txt, .csv, .log) of a folder and its subfolders and shows the chosen
    /// one. Without a folder it lists the configured log directory.
    /// </summary>
    public partial class ViewLogFileForm : Form
    {
        #region DEFINITIONS---------------------------------------------
        private static readonly string[] LogFileExtensions = { ".txt", ".csv", ".log" };
        #endregion

        #region PROPERTIES----------------------------------------------
        private DirectoryInfo LogFolder;
        #endregion

        #region FUNCTIONS-----------------------------------------------
        public ViewLogFileForm(ref ConfigurationSettings ConfigSettings, string strFolder)
        {
            InitializeComponent();
            // Only a null strFolder falls back to the configured log directory.
            LogFolder = new DirectoryInfo(strFolder ?? ConfigSettings.LogFileDirectory);
        }

        private void ViewLogFileForm_Load(object sender, EventArgs e)
        {
            FolderLabel.Text = LogFolder.FullName;
            if (!LogFolder.Exists)
            {
                LogFileTextBox.Text = String.Format("The folder {0} does not exist.", LogFolder.FullName);
                return;
            }

            List<string> LogFiles = new List<string>();
            // The search covers every subfolder. Extensions are compared in lower case, so a file
            // named RUN.LOG is listed too.
            foreach (FileInfo LogFile in LogFolder.GetFiles("*", SearchOption.AllDirectories))
            {
                if (Array.IndexOf(LogFileExtensions, LogFile.Extension.ToLowerInvariant()) >= 0)
                {
                    // paths are shown relative to the listed folder
                    LogFiles.Add(LogFile.FullName.Substring(LogFolder.FullName.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                }
            }
            // The list is sorted ignoring case, so its order does not depend on the order in which
            // the file system returns names.
            LogFiles.Sort(StringComparer.OrdinalIgnoreCase);
            LogFilesListBox.Items.AddRange(LogFiles.ToArray());
            if (LogFiles.Count == 0)
            {
                LogFileTextBox.Text = "No log files found.";
            }
        }

        private void LogFilesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LogFilesListBox.SelectedItem == null)
            {
                return;
            }
            // Joining the relative item back onto the folder rebuilds the full path found in Load;
            // TrimStart there removed the leading separator, so Path.Combine does not treat the
            // item as rooted.
            string strFileName = Path.Combine(LogFolder.FullName, (string)LogFilesListBox.SelectedItem);
            try
            {
                // the program may still hold the file open for writing
                using (StreamReader Reader = new StreamReader(new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    LogFileTextBox.Text = Reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Any failure to open or read the file is shown in the text box instead of being
                // thrown, and the list stays usable.
                LogFileTextBox.Text = String.Format("Error reading {0}: {1}", strFileName, ex.Message);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
