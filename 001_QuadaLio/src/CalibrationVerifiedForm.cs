/*
 * Collects the calibrator's initials and the calibration date in a modal sign-off dialog and
 * exposes them afterwards, including packed as a CALIBRATION_INFO_DATA record. OK stores the
 * values only when the initials are not blank; until then the properties return the defaults, the
 * current date and empty initials.
 */
using System;
using System.Windows.Forms;

namespace QuadaLio
{
    /// <summary>
    /// Sign-off dialog shown after a successful calibration: the calibrator enters initials and
    /// the calibration date. OK closes with DialogResult.Yes, Cancel with DialogResult.No.
    /// </summary>
    public partial class CalibrationVerifiedForm : Form
    {
        #region LOCALS------------------------------------------------
        // Filled when OK is pressed, so the callers can read them from their worker thread
        // after the dialog has closed.
        private DateTime m_CalibrationDate = DateTime.Now;
        private string m_strCalibratorInitials = String.Empty;
        #endregion

        #region PROPERTIES----------------------------------------------
        public CALIBRATION_INFO_DATA CalibrationInfoData
        {
            get
            {
                // A new record is built on each get, so callers receive a fresh copy of the stored
                // values every time.
                CALIBRATION_INFO_DATA CalInfo = new CALIBRATION_INFO_DATA();
                CalInfo.CalibrationDate.Day = (ushort)m_CalibrationDate.Day;
                CalInfo.CalibrationDate.Month = (ushort)m_CalibrationDate.Month;
                CalInfo.CalibrationDate.Year = (ushort)m_CalibrationDate.Year;
                // Copying stops at the shorter of the initials and the four-char buffer; unused
                // slots keep '\0', e.g. "AB" gives 'A', 'B', '\0', '\0'.
                CalInfo.CalibratorInitials = new char[4];
                for (int i = 0; i < m_strCalibratorInitials.Length && i < CalInfo.CalibratorInitials.Length; i++)
                {
                    CalInfo.CalibratorInitials[i] = m_strCalibratorInitials[i];
                }
                return CalInfo;
            }
        }

        public string CalibrationLongDateString
        {
            get
            {
                return m_CalibrationDate.ToLongDateString();
            }
        }

        public string CalibratorInitials
        {
            get
            {
                return m_strCalibratorInitials;
            }
        }
        #endregion

        #region FUNCTIONS-----------------------------------------------
        public CalibrationVerifiedForm()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Trim makes all-space input count as blank; ToUpperInvariant upper-cases the text
            // regardless of how it was entered.
            string strInitials = InitialsTextBox.Text.Trim().ToUpperInvariant();
            if (strInitials.Length == 0)
            {
                MessageBox.Show(this, "Please enter the calibrator's initials.", "Calibration Sign-off", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                InitialsTextBox.Focus();
                // Returning without setting DialogResult keeps the dialog open for another try.
                return;
            }
            m_strCalibratorInitials = strInitials;
            // .Date drops the time of day carried in the picker's value.
            m_CalibrationDate = CalibrationDatePicker.Value.Date;
            // Setting DialogResult on a modal form closes it; callers test for Yes, not OK.
            DialogResult = DialogResult.Yes;
        }
        #endregion
    }
}
