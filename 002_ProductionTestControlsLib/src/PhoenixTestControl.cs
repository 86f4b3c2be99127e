using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProductionTestControlsLib
{
    // Helper class for exchanging the status string between ui and worker thread
    internal class SharedStatus
    {
	    /// <summary>
	    /// The worker thread writes and the UI thread reads. The lock orders the two.
	    /// </summary>
	    private Object m_Lock = new Object();  
	    private string m_strStatus; 
		 
	    public void SetStatusStr(string strStatus) 
	    { 
		    lock (m_Lock) 
		    { 
			    m_strStatus = strStatus; 
		    } 
	    }

	    public string GetStatusStr() 
	    { 
		    string strStatus; 
		     
		    lock (m_Lock) 
		    { 
			    strStatus = m_strStatus; 
		    } 
		     
		    return strStatus; 
	    } 
    }

    /// <summary>
    /// Standard test component, guarantees a consistent look and feel.
    /// Calling code implements the logic (as a delegate), passes it via
    /// a helper method (SetCallback), which this class invokes.
    /// 
    /// NOTE: _DO_NOT_ try to reference any ui elements from within the worker
    /// thread invoked by this base class -- doing so will cause difficult to find
    /// threading errors.
    /// </summary>
    public partial class PhoenixTestControl : UserControl
    {
	    // This change will allow the user controls to be overidden for actual use
	    [DefaultValue("Test 1")]
	    [Category("Appearance")]
	    [Browsable(true)] 
	    public string Title
	    {
		    get { return grbControl.Text; }
		    set { grbControl.Text = value; }
	    }

        /// <summary>
        /// The work specific for this control.
        /// </summary>
        /// <param name="strStatus"></param>
        /// <returns>100 -> complete (success), 0 or less -> complete error, 1 - 99 -> percent complete</returns>
        public delegate int WorkerCallback(ref string strStatus);
        /// <summary>
        /// The worker is called repeatedly until it returns a value outside 1 to 99.
        /// </summary>
        private WorkerCallback m_WorkCallback;

        /// <summary>
        /// Called when the test is complete.
        /// </summary>
        public delegate void CompletionCallback(int iStatus);
        /// <summary>
        /// Invoked from DoWork, so it runs on the worker thread and must not touch controls.
        /// </summary>
        private CompletionCallback m_CompleteCallback;

        /// <summary>
        /// Set this control's worker callback.
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="complete"></param>
        public void SetCallback(WorkerCallback worker, CompletionCallback complete = null)
        {
            // A worker must be set before Start is clicked; DoWork calls it without a check.
            m_WorkCallback = worker;
            m_CompleteCallback = complete;
        }

	    // This change will allow the user controls to be overidden for actual use
	    [DefaultValue("")]
	    [Category("Appearance")]
	    [Browsable(true)] 
	    public string HelpText
	    {
		    get { return m_HelpText; }
		    set 
            {
                m_HelpText = value;
                // The status strip shows the help text until a run replaces it.
                tssStatus.Text = value; 
            }
	    }

        private SharedStatus m_SharedStatus = new SharedStatus();
        private String m_HelpText;

        /// <summary>
        /// Constructor
        /// </summary>
        public PhoenixTestControl()
        {
            InitializeComponent();

	        // Prime the status string with something nice
	        tssStatus.Text = m_HelpText;
        }


        // This change will allow the user controls to be overidden for actual use
        [DefaultValue("")]
        [Category("Misc")]
        [Browsable(true)]
        public string HelpUri
        {
            get { return m_strHelpUri; }
            set { m_strHelpUri = value; }
        }

        private String m_strHelpUri;
        private String m_strLogFile;

        public void SetLogFile(String strLogFile)
        {
            m_strLogFile = strLogFile;
        }

        /// <summary>
        /// Restores the idle look. It leaves the Start button as it is.
        /// </summary>
        public void Reset()
        {
            // Reset control status
            tssStatus.ForeColor = Color.Black;
            tssStatus.Text = m_HelpText;
            pbarTest.Value = 0;
        }

        private void bwTest_DoWork(object sender, DoWorkEventArgs e)
        {
            // Starting at 1 enters the loop. 1 to 99 keep looping, 100 ends with success, and 0 or
            // less ends with an error.
            int iStatus = 1;
	        // Passed by ref so the worker can keep or extend the previous call's text.
	        String strStatus = "";	// Helps in error RTM.. better than nothing
            while (iStatus > 0 && iStatus < 100)
            {
                iStatus = m_WorkCallback(ref strStatus);
                    
                // Stored before reporting because ReportProgress posts asynchronously. The UI may
                // show a newer string than the percent it receives.
                m_SharedStatus.SetStatusStr(strStatus);
                bwTest.ReportProgress(iStatus);
            }

            if (iStatus <= 0)
            {
                bwTest.ReportProgress(0);
            }

            if (m_CompleteCallback != null)
            {
                m_CompleteCallback(iStatus);
            }
        }

        private void bwTest_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Start is re-enabled only here, on 0 or less (red text) or on 100 and above, which
            // also end the worker's loop.
            if (e.ProgressPercentage <= 0)
            {
                tssStatus.ForeColor = Color.Red;
                btnStart.Enabled = true;
            }
            else if (e.ProgressPercentage >= 100)
            {
                btnStart.Enabled = true;
                tssStatus.Text = m_HelpText;
            }            

            tssStatus.Text = m_SharedStatus.GetStatusStr();
            // ProgressBar.Value throws outside Minimum to Maximum. With the default 0 to 100, -3
            // shows as 0 and 150 as 100.
            pbarTest.Value = Math.Max(pbarTest.Minimum, Math.Min(pbarTest.Maximum, e.ProgressPercentage));
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Do not allow multiple starts
            btnStart.Enabled = false;
            tssStatus.ForeColor = Color.Black;
            pbarTest.Value = 0;

            // Start was disabled above because RunWorkerAsync throws while the worker is still
            // busy.
            bwTest.RunWorkerAsync();
        }

        private void logFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if ((m_strLogFile != null) && (m_strLogFile.Length > 0))
            {
                // Opens the file with its associated application.
                OpenWithDesktop(m_strLogFile, null);
            }

        }

        /// <summary>
        /// Hands a file or folder to the desktop: on Unix to xdg-open, elsewhere to
        /// Process.Start, with strWindowsProgram when one is given.
        /// </summary>
        public static void OpenWithDesktop(string strPath, string strWindowsProgram)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", String.Format("\"{0}\"", System.IO.Path.GetFullPath(strPath)));
            }
            else if (strWindowsProgram != null)
            {
                System.Diagnostics.Process.Start(strWindowsProgram, strPath);
            }
            else
            {
                System.Diagnostics.Process.Start(strPath);
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((m_strHelpUri != null) && (m_strHelpUri.Length > 0))
            {
                System.Diagnostics.Process.Start(m_strHelpUri);
            }

        }

        private void tssbCmd_ButtonClick(object sender, EventArgs e)
        {
            // The split button's face opens the log; Help is only in the drop-down.
            logFileToolStripMenuItem_Click(sender, e);
        }
    }

    /// <summary>
    /// Use this renderer to disable highlighting of the labels we make
    /// look like buttons.
    /// </summary>
    public class CustomRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Status labels are drawn with no background and with EndEllipsis, so long status text
        /// ends in "..." instead of being cut off.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.Item is ToolStripStatusLabel)
            {
                TextRenderer.DrawText(e.Graphics, e.Text, e.TextFont, e.TextRectangle, e.TextColor, Color.Transparent, e.TextFormat | TextFormatFlags.EndEllipsis);
            }
            else
            {
                base.OnRenderItemText(e);
            }
        }
    }
}
