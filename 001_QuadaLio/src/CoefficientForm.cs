/*
 * Shows a read-only grid of calibration values fetched from the board when the window loads. The
 * constructor used decides the content: the one given an IDigitalCalibration fills a table of
 * positive and negative compensation values per index, the other an analog table of active and
 * theoretical slope and offset per channel and range. Each fill stops at the first failed read,
 * adds a row holding the error message and shows it in the status label. The Settings argument is
 * not kept, and m_GridType only chooses the window title.
 */
using System;
using System.Windows.Forms;
using ProductionTestControlsLib;

namespace QuadaLio
{
    /// <summary>
    /// Coefficient snapshot: the active and theoretical analog calibration coefficients of every
    /// channel and range, or the digital-input compensation values, read from the board when the
    /// window opens.
    /// </summary>
    public partial class CoefficientForm : Form
    {
        #region DEFINITIONS---------------------------------------------
        /// <summary>
        /// Range labels in volts; a channel gets at most five rows, fewer if the board returns
        /// fewer active slopes.
        /// </summary>
        private static readonly int[] RangeVolts = { 1, 2, 5, 10, 50 };
        /// The digital calibration writes one entry per 0.5 V step from -8 V (DigitalCalibration.cs).
        private const int NumberOfDigCalEntries = 29;
        /// <summary>
        /// Each entry holds this many positive and this many negative values, giving 2 + 2 × 8 = 18
        /// grid columns.
        /// </summary>
        private const int NumberOfDigCalInputs = 8;
        #endregion

        #region PROPERTIES----------------------------------------------
        /// <summary>
        /// Each constructor sets only one of these two; Load picks the digital grid when
        /// TheDigitalCalibration is non-null.
        /// </summary>
        private ICalibration TheCalibration = null;
        private IDigitalCalibration TheDigitalCalibration = null;
        private eGridType m_GridType;
        /// Cal-target index; it is the board number of the active-coefficient read.
        private uint m_uiRangeType;
        #endregion

        #region FUNCTIONS-----------------------------------------------
        public CoefficientForm(ICalibration Cal, ConfigurationSettings Settings, eGridType GridType, uint RangeType)
        {
            InitializeComponent();
            TheCalibration = Cal;
            m_GridType = GridType;
            m_uiRangeType = RangeType;
        }

        public CoefficientForm(IDigitalCalibration Cal, ConfigurationSettings Settings, eGridType GridType, uint RangeType)
        {
            InitializeComponent();
            TheDigitalCalibration = Cal;
            m_GridType = GridType;
            m_uiRangeType = RangeType;
        }

        private void CoefficientForm_Load(object sender, EventArgs e)
        {
            Text = String.Format("Coefficient Snapshot - {0}", GetGridName());
            // The reads run synchronously on the UI thread, so the wait cursor stays up for their
            // whole length.
            Cursor = Cursors.WaitCursor;
            if (TheDigitalCalibration != null)
            {
                FillDigitalGrid();
            }
            else
            {
                FillAnalogGrid();
            }
            Cursor = Cursors.Default;
        }

        private string GetGridName()
        {
            switch (m_GridType)
            {
                case eGridType.PHOENIX_AM:
                    return "Analog";
                case eGridType.FALCON_MAIN:
                    return "C3-MP Analog";
                case eGridType.FALCON_LEIA:
                    // Only this title includes m_uiRangeType, shown as the board number.
                    return String.Format("C3-VI Board {0} Analog", m_uiRangeType);
                case eGridType.PHOENIX_DICAL:
                    return "Digital Compensation";
                default:
                    return "C3 Digital Compensation";
            }
        }

        private void FillAnalogGrid()
        {
            float[] TheoreticalSlopes;
            float[] TheoreticalOffsets;
            float[] ActiveSlopes;
            float[] ActiveOffsets;

            CoefficientGridView.Columns.Add("Channel", "Channel");
            CoefficientGridView.Columns.Add("Range", "Range");
            CoefficientGridView.Columns.Add("ActiveSlope", "Active Slope");
            CoefficientGridView.Columns.Add("ActiveOffset", "Active Offset");
            CoefficientGridView.Columns.Add("TheoreticalSlope", "Theoretical Slope");
            CoefficientGridView.Columns.Add("TheoreticalOffset", "Theoretical Offset");

            // Read once for all channels. A failure is shown in the status label but does not stop
            // the table; it only leaves the theoretical columns blank.
            bool bTheoretical = TheCalibration.GetTheoreticalCalibrationCoefficients(out TheoreticalSlopes, out TheoreticalOffsets);
            if (!bTheoretical)
            {
                StatusLabel.Text = String.Format("Theoretical coefficients: {0}", TheCalibration.LastParseErrorMessage);
            }

            for (int iChannel = 0; iChannel < ProductionTest.number_of_channels; iChannel++)
            {
                // m_uiRangeType is passed with the channel index; a failure on any channel ends
                // the fill, keeping the rows already added.
                if (!TheCalibration.GetActiveCalibrationCoefficients(m_uiRangeType, iChannel, out ActiveSlopes, out ActiveOffsets))
                {
                    // The error row puts the message in the third column, Active Slope, with an
                    // empty Range cell.
                    CoefficientGridView.Rows.Add(iChannel + 1, String.Empty, TheCalibration.LastParseErrorMessage);
                    StatusLabel.Text = String.Format("Channel {0} active coefficients: {1}", iChannel + 1, TheCalibration.LastParseErrorMessage);
                    return;
                }
                // Bounded by both arrays, so a short slope array yields fewer rows instead of an
                // index error.
                for (int iRange = 0; iRange < RangeVolts.Length && iRange < ActiveSlopes.Length; iRange++)
                {
                    string strTheoreticalSlope = String.Empty;
                    string strTheoreticalOffset = String.Empty;
                    // Theoretical values are shared by all channels and indexed by range only.
                    if (bTheoretical && iRange < TheoreticalSlopes.Length)
                    {
                        // G7 keeps up to seven significant digits, e.g. 1.23456789 shows as
                        // 1.234568.
                        strTheoreticalSlope = String.Format("{0:G7}", TheoreticalSlopes[iRange]);
                        strTheoreticalOffset = String.Format("{0:G7}", TheoreticalOffsets[iRange]);
                    }
                    CoefficientGridView.Rows.Add(iChannel + 1, String.Format("{0} V", RangeVolts[iRange]),
                                                 String.Format("{0:G7}", ActiveSlopes[iRange]), String.Format("{0:G7}", ActiveOffsets[iRange]),
                                                 strTheoreticalSlope, strTheoreticalOffset);
                }
            }
            // The read time replaces the status only when the theoretical read succeeded, so
            // otherwise that error message stays visible.
            if (bTheoretical)
            {
                StatusLabel.Text = String.Format("Read on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString());
            }
        }

        private void FillDigitalGrid()
        {
            CoefficientGridView.Columns.Add("Index", "Index");
            CoefficientGridView.Columns.Add("Volts", "Volts");
            for (int i = 0; i < NumberOfDigCalInputs; i++)
            {
                CoefficientGridView.Columns.Add(String.Format("Pos{0}", i + 1), String.Format("Pos {0}", i + 1));
            }
            // Negative columns follow all positive ones, so Pos 1-8 are grid columns 2-9 and Neg
            // 1-8 are columns 10-17.
            for (int i = 0; i < NumberOfDigCalInputs; i++)
            {
                CoefficientGridView.Columns.Add(String.Format("Neg{0}", i + 1), String.Format("Neg {0}", i + 1));
            }

            for (int iIndex = 0; iIndex < NumberOfDigCalEntries; iIndex++)
            {
                // New arrays for each index, so a read that fills only part of them cannot show
                // values left from the previous index.
                int[] PosCompValues = new int[NumberOfDigCalInputs];
                int[] NegCompValues = new int[NumberOfDigCalInputs];
                // Index 0 gives "-8.0" and the last index, 28, gives "6.0".
                string strVolts = String.Format("{0:F1}", -8.0 + 0.5 * iIndex);
                if (!TheDigitalCalibration.ReadDigCalCompValues(iIndex, ref PosCompValues, ref NegCompValues))
                {
                    CoefficientGridView.Rows.Add(iIndex, strVolts, TheDigitalCalibration.LastParseErrorMessage);
                    StatusLabel.Text = String.Format("Index {0}: {1}", iIndex, TheDigitalCalibration.LastParseErrorMessage);
                    return;
                }
                // Cells follow the column order added above: index, volts, the eight positive
                // values, then the eight negative values.
                object[] Cells = new object[2 + 2 * NumberOfDigCalInputs];
                Cells[0] = iIndex;
                Cells[1] = strVolts;
                for (int i = 0; i < NumberOfDigCalInputs; i++)
                {
                    Cells[2 + i] = PosCompValues[i];
                    Cells[2 + NumberOfDigCalInputs + i] = NegCompValues[i];
                }
                CoefficientGridView.Rows.Add(Cells);
            }
            // Reached only when all 29 indices were read without a failure.
            StatusLabel.Text = String.Format("Read on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString());
        }
        #endregion
    }
}
