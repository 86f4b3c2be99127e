/*
 * Calibrates and verifies ADC input boards by driving a programmable DC source, averaging board
 * readings, and writing gain and offset coefficients per channel and range. RunPhoenix and
 * RunFalcon pass a start-up gate (CheckIfNew, CheckForValidSettings) and prepare the source and
 * board. For each selected channel and range they then sample eleven set points, fit a line with
 * CurveFit, derive coefficients in UpdateCalCoeff and confirm them with VerifyCalibration;
 * RunFalcon first nulls each channel with a zeroing routine chosen by board type. Instance fields
 * carry the last set point, rail readings from zeroing and a sample multiplier between steps. Most
 * failures call StandbyHardware before returning false, and dialogs are marshalled to the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;

using ProductionTestControlsLib;

namespace QuadaLio
{
    /// <summary>
    /// Instance fields such as CalibratorVoltage, dVoltageMult and the two offset rails are written
    /// during a run and read by later steps, so two runs interleaved on one instance would share
    /// them. The fitting and set-point helpers are static and touch no instance fields.
    /// </summary>
    public class Calibration
    {
        /// <summary>
        /// Every ReadADCSamples call takes this many readings of one channel. Callers average them
        /// with Statistics.GetAverage, and the calibration and verification sweeps log every one,
        /// so raising it lengthens each log row and each set point's dwell (at least 10 ms per
        /// reading on hardware).
        /// </summary>
        private const int NUMBER_OF_SAMPLES_TO_AVERAGE = 32;
        /// <summary>
        /// Eleven calibration and verification set points per range: index 0 is -FS, index 10 is
        /// +FS, with 0.2 FS between them. calSamples, vsDiagMatrix and coefficientsVerified are
        /// sized by this count, and GetCalculationSetPoint's end-point cases assume the last index
        /// is 10.
        /// </summary>
        private const int NUMBER_OF_POINTS_TO_SAMPLE = 11;
        /// <summary>
        /// Linearization sweep length for ePhoenixAM: 221 points from -1.1 FS to +1.1 FS give 220
        /// steps of exactly FS/100, e.g. 0.1 V on the 10 V range.
        /// </summary>
        private const int AM_LINEARIZATION_POINTS_TO_SAMPLE = 221;
        /// <summary>
        /// Sweep length for every other eCalType: 190 steps of 2.2 FS/190, about 0.1158 V on the 10
        /// V range. RunFalcon sizes linSamples with this count, RunPhoenix with the larger one.
        /// </summary>
        private const int C3_LINEARIZATION_POINTS_TO_SAMPLE = 191;

        /// <summary>
        /// A first-order fit: CurveFit returns coeff[0] as the constant term and coeff[1] as the
        /// first-order term, so coefficient arrays passed with this order need two entries.
        /// </summary>
        private const int POLYNOMIAL_ORDER_TO_SOLVE = 1;
        /// <summary>
        /// Highest order CurveFit accepts. It fixes the working matrix at 7 rows by 8 columns and
        /// the power-sum array at 13 entries, and RowSwap and RowMult always walk all 8 columns.
        /// </summary>
        private const int MAX_POLYNOMIAL_ORDER = 6;
        /// <summary>
        /// Pivot threshold in SolveSystemOfEquations: a best pivot magnitude at or below 1e-20 is
        /// treated as a singular system and the solve returns false.
        /// </summary>
        private const double EPSILON = 0.00000000000000000001;
        /// <summary>
        /// This and the next three constants become Major, Minor, Build and Development of
        /// MinimumCompatiblePhoenixRevison.
        /// </summary>
        private const int MIN_PHOENIX_MAJ = 2;
        private const int MIN_PHOENIX_MIN = 2;
        private const int MIN_PHOENIX_BUILD = 2;
        private const int MIN_PHOENIX_DEV = 4;
        /// <summary>
        /// Used by RunFalcon's offset check: each rail reading from zeroing must lie within this
        /// margin of ±FS. For example, on the 10 V range the top rail must read between 9.75 and
        /// 10.25 V.
        /// </summary>
        private const double MAX_OFFSET_VOLTAGE = 0.25;	// Voltage cannot exceed +/- this value on auto-zero
        /// <summary>
        /// Builds a new PHOENIX_REVISION on every read, so a caller that changes the returned value
        /// leaves later reads unaffected.
        /// </summary>
        public static PHOENIX_REVISION MinimumCompatiblePhoenixRevison { get { return new PHOENIX_REVISION() {Major = MIN_PHOENIX_MAJ,
                    Minor = MIN_PHOENIX_MIN,
                    Build = MIN_PHOENIX_BUILD,
                    Development = MIN_PHOENIX_DEV }; }}
        /// <summary>
        /// Full-scale volts by range index 0 to 4. Loops elsewhere use the literal 5 as its length.
        /// Range filters cast these values to eCAL_RANGE, so a range is chosen when the enum's
        /// numeric value equals its volt count.
        /// </summary>
        private static int[] FullScaleVoltages = { 1, 2, 5, 10, 50 };

        /// <summary>
        /// The form that owns the run: it supplies the hardware interfaces, receives every progress
        /// and log line, and is the owner window that dialogs are marshalled to.
        /// </summary>
        private ProductionTestForm MyParent;
        /// <summary>
        /// Board-side interface cached from the parent at construction. Zeroing, sampling and
        /// coefficient writes go through it, while some paths call MyParent.CalibrationInterface
        /// directly.
        /// </summary>
        private ICalibration Cal;
        /// <summary>
        /// Voltage-source interface cached at construction; the zeroing routines and RunFalcon use
        /// it to set the span and set-point voltages.
        /// </summary>
        private IVoltageSource Volts;
        /// <summary>
        /// The set point most recently commanded by a sweep. ReadADCSamples returns it as every
        /// sample when bSimulator is true, and RunFalcon copies it into pVerifyResults.TargetVolts.
        /// </summary>
        private double CalibratorVoltage;
        /// <summary>
        /// When true, ReadADCSamples skips the hardware and the 10 ms waits and returns
        /// CalibratorVoltage for each sample.
        /// </summary>
        private bool bSimulator;
        /// <summary>
        /// Upper rail from the zeroing routines: the average reading with the offset DAC at 65535.
        /// RunFalcon seeds it with +FS before each zeroing call and checks it against
        /// MAX_OFFSET_VOLTAGE afterwards.
        /// </summary>
        private double dMaxOffsetVoltage;
        /// <summary>
        /// Lower rail, read with the offset DAC at 0. A routine that does not measure the rails
        /// leaves RunFalcon's seed of -FS in place, which passes the check with zero difference.
        /// </summary>
        private double dMinOffsetVoltage;
        /// <summary>
        /// Multiplier applied to every hardware ADC reading in ReadADCSamples; it starts at 1.0 and
        /// ZeroSpanAM2Channel sets it to 1.0 again.
        /// </summary>
        private double dVoltageMult = 1.0;

        /// <summary>
        /// Shows a message box owned by the parent form. From a thread other than the form's, it
        /// goes through Control.Invoke, which blocks until the operator answers, so the run pauses
        /// at this call and resumes with the chosen DialogResult.
        /// </summary>
        private DialogResult SafeMessageBox(string text, string caption, MessageBoxButtons mb, MessageBoxIcon mi)
        {
            if (MyParent.InvokeRequired)
            {
                return (DialogResult)MyParent.Invoke(new Func<DialogResult>(() =>
                {
                    return MessageBox.Show((IWin32Window)MyParent, text, caption, mb, mi);
                }));
            }
            else
            {
                return (DialogResult)MessageBox.Show((IWin32Window)MyParent, text, caption, mb, mi);
            }
        }

        /// <summary>
        /// Like SafeMessageBox, it marshals the modal dialog to the UI thread and disposes it there
        /// once closed; the caller reads frm.DialogResult afterwards.
        /// </summary>
        private DialogResult SafeShowDialog(Form frm)
        {
            // Invoke blocks the calling thread until the dialog closes, so a run waits on the
            // operator here just as with SafeMessageBox.
            if (MyParent.InvokeRequired)
            {
                return (DialogResult)MyParent.Invoke(new Func<DialogResult>(() =>
                {
                    using (frm)
                    {
                        return frm.ShowDialog(MyParent);
                    }
                }));
            }
            else
            {
                using (frm)
                {
                    return (DialogResult)frm.ShowDialog(MyParent);
                }
            }
        }

        /// <summary>
        /// Only stores the parent and caches its two interfaces; no hardware is touched until a run
        /// method is called.
        /// </summary>
        public Calibration(ProductionTestForm pParent)
        {
            MyParent = pParent;
            Cal = MyParent.CalibrationInterface;
            Volts = MyParent.VoltageSourceInterface;
        }

        /// <summary>
        /// Each UpdateProgress overload and the two Update helpers below fill the same eight-slot
        /// ReportProgressItem call, passing empty text for unused slots and null for Passed/Failed.
        /// This overload is the only one that forwards a percentage; the others pass -1 in its
        /// place.
        /// </summary>
        private void UpdateProgress(string strProgress, string strStatus, int PercentProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress,                    // Sequence Text
                                        strStatus,                      // Status Text
                                        string.Empty,                   // Diagnostic Text 
                                        string.Empty,                   // Verification Text
                                        string.Empty,                   // Linearization Text
                                        PercentProgress,                // Percentage
                                        Level,                          // Text Level
                                        null);                          // Passed/Failed
        }

        /// <summary>
        /// Sequence and status text at a chosen highlight level; the run methods use it for lines
        /// that carry a short state word such as "Failed" or "Aborted".
        /// </summary>
        private void UpdateProgress(string strProgress, string strStatus, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress,                    // Sequence Text
                                        strStatus,                      // Status Text
                                        string.Empty,                   // Diagnostic Text
                                        string.Empty,                   // Verification Text
                                        string.Empty,                   // Linearization Text
                                        -1,                             // Percentage
                                        Level,                          // Text Level
                                        null);                          // Passed/Failed
        }

        /// <summary>
        /// Sequence text only; used for most per-point log lines.
        /// </summary>
        private void UpdateProgress(string strProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress,                    // Sequence Text
                                        string.Empty,                   // Status Text
                                        string.Empty,                   // Diagnostic Text
                                        string.Empty,                   // Verification Text
                                        string.Empty,                   // Linearization Text
                                        -1,                             // Percentage
                                        Level,                          // Text Level
                                        null);                          // Passed/Failed
        }

        /// <summary>
        /// Adds verification text. The runners pass empty sequence and status text with a
        /// comma-separated row of channel, range, Passed/Failed, worst error and coefficients, so
        /// those rows go only to the verification slot.
        /// </summary>
        private void UpdateProgress(string strProgress, string strStatus, string strVerify, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress,                    // Sequence Text
                                        strStatus,                      // Status Text
                                        string.Empty,                   // Diagnostic Text 
                                        strVerify,                      // Verification Text
                                        string.Empty,                   // Linearization Text
                                        -1,                             // Percentage
                                        Level,                          // Text Level
                                        null);                          // Passed/Failed
        }

        /// <summary>
        /// Writes one line to the diagnostic slot at normal level. The sampling loops send CSV rows
        /// through it with range volts, 1-based channel, set point, average and each raw sample.
        /// </summary>
        private void UpdateDiagnostic(string strDiagnostic)
        {
            MyParent.ReportProgressItem(string.Empty,                   // Sequence Text
                                        string.Empty,                   // Status Text
                                        strDiagnostic,                  // Diagnostic Text
                                        string.Empty,                   // Verification Text
                                        string.Empty,                   // Linearization Text
                                        -1,                             // Percentage
                                        e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL,  // Text Level
                                        null);                          // Passed/Failed
        }


        /// <summary>
        /// Writes one line to the linearization slot at normal level; CheckLinearization sends its
        /// header and one CSV row per sweep point here.
        /// </summary>
        private void UpdateLinearization(string strLinearization)
        {
            MyParent.ReportProgressItem(string.Empty,                   // Sequence Text
                                        string.Empty,                   // Status Text
                                        string.Empty,                   // Diagnostic Text
                                        string.Empty,                   // Verification Text
                                        strLinearization,               // Linearization Text
                                        -1,                             // Percentage
                                        e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL,  // Text Level
                                        null);                          // Passed/Failed
        }

        /// <summary>
        /// New gain multiplier from the first-order term of the fit of measured volts against set
        /// volts; dividing by its magnitude undoes the observed scale. Example: old gain 1.0 and a
        /// term of 1.02 give 0.98039. A term of -1.02 gives the same, since the sign is dropped,
        /// and a term of zero gives infinity.
        /// </summary>
        private static double AdjustGain(double OldGain, double CalSlope)
        {
            return (((Math.Abs(1.0 / CalSlope)) * OldGain));
        }

        /// <summary>
        /// Converts an offset in volts into offset-code counts on a scale where 32768 counts span
        /// the full-scale voltage. Example: 0.003 V on the 10 V range gives 32768 * 0.003 / 10 =
        /// 9.8304 counts.
        /// </summary>
        private static double GetPhoenixAMOffsetAdjustment(double CalOffset, double FullScaleVoltage)
        {
            double Adjust;
            Adjust = ((32768.0 * CalOffset) / FullScaleVoltage);
            return Adjust;
        }

        /// <summary>
        /// Offset counts scaled by range and present gain. SystemGain is volts per count (FS * Gain
        /// / 32768), and the offset is divided by it. Example: 0.01 V with FS 10 and Gain 1.0 gives
        /// 32.768 counts; with Gain 2.0 it gives 16.384.
        /// </summary>
        private static double GetLeiaOffsetAdjustment(double CalOffset, int FullScaleVoltage, double Gain)
        {
            double Adjust;
            double SystemGain;

            SystemGain = ((((double)FullScaleVoltage) * Gain) / 32768.0);
            Adjust = (CalOffset / SystemGain);
            return Adjust;
        }

        /// <summary>
        /// Offset counts on a fixed 10 V scale divided by the gain, so the range plays no part.
        /// Example: 0.005 V with Gain 1.0 gives 32768 * 0.005 / 10 = 16.384 counts.
        /// </summary>
        private static double GetFalconOffsetAdjustment(double CalOffset, double Gain)
        {
            double Adjust;
            Adjust = (32768.0 * CalOffset) / (10.0 * Gain);
            return Adjust;
        }

        /// <summary>
        /// Absolute value of a double. Zero, negative zero and NaN come back unchanged, since none
        /// of them compares below 0.
        /// </summary>
        private static double fabs(double Arg)
        {
            if (Arg < 0.0)
            {
                return (-(Arg));
            }
            return Arg;
        }

        /// <summary>
        /// Swaps two rows of the augmented matrix across all MAX_POLYNOMIAL_ORDER + 2 columns,
        /// including columns past the active order, so the matrix must have at least that many
        /// columns.
        /// </summary>
        private static void RowSwap(int row1, int row2, double[,] matrix)
        {
            double holding;
            int colidx;

            for (colidx = 0; colidx < MAX_POLYNOMIAL_ORDER + 2; colidx++)
            {
                holding = matrix[row1, colidx];
                matrix[row1, colidx] = matrix[row2, colidx];
                matrix[row2, colidx] = holding;
            }
        }

        /// <summary>
        /// Scales every one of the MAX_POLYNOMIAL_ORDER + 2 columns of a row;
        /// SolveSystemOfEquations uses it to turn each pivot into 1.
        /// </summary>
        private static void RowMult(int row, double multiplier, double[,] matrix)
        {
            int colidx;

            for (colidx = 0; colidx < MAX_POLYNOMIAL_ORDER + 2; colidx++)
            {
                matrix[row, colidx] = matrix[row, colidx] * multiplier;
            }
        }

        /// <summary>
        /// Evaluates coeff[0] + coeff[1]*x + ... + coeff[order]*x^order term by term with Math.Pow.
        /// Example: order 1, coeff {0.5, 2.0} and x 3 give 0.5 + 6.0 = 6.5. coeff must hold order +
        /// 1 entries.
        /// </summary>
        private static double CalcAPoly(int order, double x, double[] coeff)
        {
            double retval;
            int idx;

            retval = coeff[0];

            for (idx = 1; idx <= order; idx++)
            {
                retval = retval + (coeff[idx] * Math.Pow(x, (double)idx));
            }

            return retval;
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting on an (order+1) by (order+2) augmented
        /// matrix whose column order + 1 is the right-hand side. On success that column holds the
        /// solution and the left block is the identity. On a near-zero pivot it returns false with
        /// the matrix partly reduced. The matrix is changed in place.
        /// </summary>
        private static bool SolveSystemOfEquations(int order, double[,] matrix)
        {
            double currentBiggest;
            int colidx,
                rowidx,
                passidx,
                swapidx = 0;

            // One pass per unknown: pick a pivot, move it to the diagonal, clear its column in
            // every other row, then normalize the pivot row.
            for (passidx = 0; passidx < order + 1; passidx++)
            {
                // Starting below any magnitude guarantees the first candidate row is taken, so
                // swapidx always names a row from this pass.
                currentBiggest = -1.0;
                for (rowidx = passidx; rowidx < order + 1; rowidx++)
                {
                    if (currentBiggest < fabs(matrix[rowidx, passidx]))
                    {
                        swapidx = rowidx;
                        currentBiggest = fabs(matrix[rowidx, passidx]);
                    }
                }
                /* make sure there is a non-zero divisor */
                if (currentBiggest <= EPSILON)
                {
                    // Every remaining candidate in this column is at most EPSILON, so no usable
                    // pivot exists; callers treat false as a singular system.
                    return false;
                }
                /* do the row swap */
                if (swapidx != passidx)
                {
                    // Brings the largest-magnitude candidate onto the diagonal, which keeps each
                    // elimination multiplier at most 1 in size.
                    RowSwap(swapidx, passidx, matrix);
                }
                /* now eliminate the rest of the rows */
                for (rowidx = 0; rowidx <= order; rowidx++)
                {
                    // Rows above the pivot are cleared as well as rows below, so no back
                    // substitution is needed after the last pass.
                    if (rowidx != passidx)
                    {
                        /* rows are coeff[0-3][] */
                        double tmult = (-1.0 * matrix[rowidx, passidx])
                            / matrix[passidx, passidx];
                        // Columns left of passidx are already zero in the pivot row from earlier
                        // passes, so the update starts at passidx and runs through the right-hand
                        // side at order + 1.
                        for (colidx = passidx; colidx < order + 2; colidx++)
                        {
                            matrix[rowidx, colidx] = matrix[rowidx, colidx]
                                + (tmult * matrix[passidx, colidx]);
                        }
                    }
                }
                /* root is on diagonal, normalize to one */
                RowMult(passidx, 1.0 / matrix[passidx, passidx], matrix);
            }

            // Reached after order + 1 passes with every pivot above EPSILON.
            return true;
        }

        /// <summary>
        /// Goodness-of-fit figures for a fit already solved by CurveFit. It computes sample
        /// standard deviations of y and x and the largest signed residual. It also computes the
        /// standard error of estimate Syx, with numPts - (order + 1) degrees of freedom, and r from
        /// r² = 1 - Syx²/s_y². With too few points or constant y, r, r2 and Syx are set to 0.
        /// </summary>
        private static void CoefficientCorrelation(int numPts, int order, double[] x, double[] y, double[] coeff, ref regrStats regrInfo)
        {
            double calc;
            double yMean = 0.0;
            double xMean = 0.0;
            double ssXY = 0;
            double ssXX = 0;
            double ssYY = 0;
            double Syx = 0;
            int i;

            // yMean and xMean hold sums here; each use below divides by numPts to get the mean.
            for (i = 0; i < numPts; i++)
            {
                yMean += y[i];
                xMean += x[i];
            }

            // Sums of squared deviations from the means, converted to sample standard deviations
            // next.
            for (i = 0; i < numPts; i++)
            {
                ssYY += Math.Pow(y[i] - yMean / ((double)(numPts)), 2.0);
                ssXX += Math.Pow(x[i] - xMean / ((double)(numPts)), 2.0);
            }

            // Sample standard deviation with n - 1 in the denominator; a single point yields 0
            // instead of a division by zero.
            regrInfo.yStdDev = (numPts == 1) ? 0.0 : Math.Pow(ssYY / (double)(numPts - 1), 0.5);
            // ssXX now holds the x standard deviation; it enters only the sign test for
            // second-order fits.
            ssXX = (numPts == 1) ? 0.0 : Math.Pow(ssXX / (double)(numPts - 1), 0.5);

            // ssYY is reused as the residual sum of squares, and maxEquError restarts at zero.
            ssYY = regrInfo.maxEquError = (double)(0.0);

            for (i = 0; i < numPts; i++)
            {
                calc = CalcAPoly(order, ((double)(x[i])), coeff);
                // A residual replaces the stored one only when its magnitude beats it by more than
                // 0.001, so near-ties keep the earlier point, and the stored value keeps its sign.
                // Example: residuals 0.0005 then 0.002 leave 0 after the first and 0.002 after the
                // second.
                if (fabs(((double)(y[i])) - calc) > ((double)(0.001)) + fabs(regrInfo.maxEquError))
                {
                    regrInfo.maxEquError = (double)(y[i]) - calc;
                }
                ssYY += Math.Pow(y[i] - calc, 2.0);
            }

            // Syx needs more points than coefficients, and r needs a non-zero y spread. With 11
            // points and order 1 there are 9 degrees of freedom.
            if (numPts > order + 1 && regrInfo.yStdDev > 0)
            {
                // Standard error of estimate: square root of the residual sum of squares over
                // numPts - (order + 1).
                Syx = Math.Pow(ssYY / ((double)numPts - ((double)(order + 1))), 0.5);
                /* don't allow the numerator to be larger than the denominator */
                if (Math.Pow(Syx, 2.0) / (Math.Pow(regrInfo.yStdDev, 2.0)) > 1.0)
                {
                    // When the residual variance exceeds the y variance, r would be the root of a
                    // negative number, so it is clamped to 0.
                    regrInfo.r = 0.0;
                }
                else
                {
                    // r is the square root of the share of y variance the fit explains, and it is
                    // non-negative at this point.
                    regrInfo.r = Math.Pow(1.0 -
                    (Math.Pow(Syx, 2.0) / (Math.Pow(regrInfo.yStdDev, 2.0))), 0.5);
                }
                // Only for second-order fits, r turns negative when the first-order coefficient
                // times s_x / s_y is negative.
                if (coeff[1] * ssXX / regrInfo.yStdDev < 0.0 && order == 2)
                {
                    /* bowed in the wrong direction, make it negative r */
                    regrInfo.r = -regrInfo.r;
                }
                // r2 is taken after any sign change, so it stays non-negative.
                regrInfo.r2 = Math.Pow(regrInfo.r, 2.0);
                regrInfo.Syx = Syx;
            }
            else
            {
                // Fallback when numPts <= order + 1 or y is constant.
                regrInfo.r = regrInfo.r2 = regrInfo.Syx = 0.0;
            }
        }

        /// <summary>
        /// Least-squares polynomial fit through the normal equations. It builds sums of x^k and
        /// y*x^k, lays them out as an augmented matrix, solves it with SolveSystemOfEquations,
        /// copies the solution into coeff (coeff[0] is the constant term) and fills regrInfo. It
        /// returns false, leaving coeff unchanged, when the clamped order exceeds
        /// MAX_POLYNOMIAL_ORDER or the system is singular.
        /// </summary>
        private static bool CurveFit(int numPts, int order, double[] x, double[] y, double[] coeff, ref regrStats regrInfo)
        {
            int colidx,
                rowidx,
                idx;
            // Fixed-size working storage; only the top-left (order+1) by (order+2) block is used.
            double[,] matrix = new double[MAX_POLYNOMIAL_ORDER + 1, MAX_POLYNOMIAL_ORDER + 2];
            // Power sums Σx^0 .. Σx^(2·order); entry k feeds every matrix cell whose row plus
            // column equals k.
            double[] Sx = new double[MAX_POLYNOMIAL_ORDER * 2 + 1];
            // Right-hand sums Σy·x^k for k = 0 .. order.
            double[] Sx_y = new double[MAX_POLYNOMIAL_ORDER + 1];

            // A polynomial of degree n - 1 already passes through n points, so the order is cut to
            // that. For example, two points with order 3 give a straight line.
            if (order > numPts - 1)
            {
                order = numPts - 1;
            }

            // Checked after the clamp, so many points with a high requested order still fail here.
            if (order > MAX_POLYNOMIAL_ORDER)
            {
                return false;
            }

            for (idx = 0; idx <= order; idx++)
            {
                Sx_y[idx] = 0.0;
            }

            for (idx = 0; idx <= order * 2; idx++)
            {
                Sx[idx] = 0.0;
            }

            // Σx^0 is just the point count, set once rather than summed.
            Sx[0] = (double)(numPts);

            /* generate the sums of the vectors for the system of equations */
            for (rowidx = 0; rowidx < numPts; rowidx++)
            {
                // Σy, the k = 0 term, needs no power.
                Sx_y[0] += (double)(y[rowidx]);

                for (idx = 1; idx <= order; idx++)
                {
                    Sx_y[idx] +=
                        ((double)(y[rowidx]) * Math.Pow(x[rowidx], ((double)(idx))));
                }

                // Powers up to 2·order are needed because the matrix cell at row r and column c
                // holds Σx^(r+c).
                for (idx = 1; idx <= order * 2; idx++)
                {
                    Sx[idx] +=
                        Math.Pow(x[rowidx], (double)(idx));
                }
            }

            /* set up the matrix */
            for (rowidx = 0; rowidx <= order; rowidx++)
            {
                for (colidx = 0; colidx < order + 1; colidx++)
                {
                    // Hankel layout of the normal equations. For order 1 the system is rows [n, Σx
                    // | Σy] and [Σx, Σx² | Σxy].
                    matrix[rowidx, colidx] = Sx[colidx + rowidx];
                }
                // After the inner loop colidx equals order + 1, so the right-hand side lands in
                // the augmentation column.
                matrix[rowidx, colidx] = Sx_y[rowidx];
            }

            // A singular system, such as all x values equal for order 1, may be caught here by a
            // vanishing pivot.
            if (SolveSystemOfEquations(order, matrix) == false)
            {
                /* got a singularity in the matrix */
                return false;
            }

            for (rowidx = 0; rowidx < order + 1; rowidx++)
            {
                // Column order + 1 now holds the solution, lowest order first.
                coeff[rowidx] = matrix[rowidx, order + 1];
            }

            // regrInfo is filled only on success.
            CoefficientCorrelation(numPts, order, x, y, coeff, ref regrInfo);

            return true;
        }

        /// <summary>
        /// Worst point seen by VerifyCalibration or by RunFalcon's skip check. MaxErrThreshold is
        /// the largest rounded |delta| in volts and MaxErrPercentage is the signed delta as a
        /// fraction of full scale (formatted with P3). TargetVolts and ActualVolts are the set
        /// point and averaged reading where that delta occurred.
        /// </summary>
        public struct VerifyResults
        {
            public double MaxErrThreshold;
            public double MaxErrPercentage;
            public double TargetVolts;
            public double ActualVolts;
        }

        /// <summary>
        /// Selects set-point spacing, linearization length and the offset conversion in
        /// UpdateCalCoeff. Only ePhoenixAM pulls the end calibration points inward and uses the
        /// 221-point sweep.
        /// </summary>
        public enum eCalType
        {
            ePhoenixAM = 0,
            eFalconMain,
            eFalconLeia,
            ePhoenixAM2_High_Speed,
            ePhoenixAM2_Low_Speed,
        };

        /// <summary>
        /// One calibration point for the diagnostic log: the commanded voltage and the averaged
        /// board reading.
        /// </summary>
        public struct VoltageSourceDiagnostics
        {
            public double Vcalibrator;
            public double Vphoenix;
        }

        /// <summary>
        /// Shared signature of ZeroFalconChannel, ZeroLeiaChannel and ZeroSpanAM2Channel, so
        /// RunFalcon can pick one by board type and call it through one variable.
        /// </summary>
        private delegate bool funcInitChannel(BackgroundWorker Worker, int channel, int range, float[, ,] coefficients);

        /// <summary>
        /// Fit statistics filled by CoefficientCorrelation: r and r2, the standard error Syx, the y
        /// standard deviation, and the largest signed residual.
        /// </summary>
        public struct regrStats
        {
            public double r;
            public double r2;
            public double Syx;
            public double yStdDev;
            public double maxEquError;
        }

        /// <summary>
        /// Set point for calibration index Point on range Range: -FS plus Point tenths of the 2·FS
        /// span. Example: range 1 (2 V) and point 3 give -2 + 0.3·4 = -0.8 V; point 10 gives +2 V.
        /// </summary>
        private static double GetCalculationSetPoint(int Range, int Point, eCalType CalType)
        {
            double PointVoltage;

            PointVoltage = FullScaleVoltages[Range] * -1;

            // Point 0 keeps -FS. The expression ((Point - 1) + 1) / 10 reduces to Point / 10.
            if (Point > 0)
            {
                PointVoltage = PointVoltage + (((((double)Point) - 1.0) + 1.0) / 10.0) *
                    2.0 * FullScaleVoltages[Range];
            }

            // For ePhoenixAM only, the two end points move inward by FS/20 (FS / 5 / 4). On the 10
            // V range they become -9.5 V and +9.5 V; on the 2 V range, -1.9 V and +1.9 V.
            if (CalType == eCalType.ePhoenixAM)
            {
                if (Point == 0)
                {
                    PointVoltage = PointVoltage + FullScaleVoltages[Range] / 5.0 / 4.0;
                }
                else if (Point == 10)
                {
                    PointVoltage = PointVoltage - FullScaleVoltages[Range] / 5.0 / 4.0;
                }
            }

            return PointVoltage;
        }

        /// <summary>
        /// Set point for linearization index Point: from -1.1·FS upward in 2.2·FS / (N - 1) steps,
        /// where N is 221 for ePhoenixAM and 191 otherwise.
        /// </summary>
        private static double GetLinearizationSetPoint(int Range, int Point, eCalType CalType)
        {
            double PointVoltage, PointStep;
            if (CalType == eCalType.ePhoenixAM)
            {
                PointVoltage = FullScaleVoltages[Range] * -1.1;
                PointStep = (2.2 * FullScaleVoltages[Range]) / ((double)(AM_LINEARIZATION_POINTS_TO_SAMPLE - 1));

                // The last index is set to exactly +1.1·FS by negating the start, rather than by
                // Point · PointStep, so the top point is the exact mirror of the bottom one.
                if (Point == AM_LINEARIZATION_POINTS_TO_SAMPLE - 1)
                {
                    PointVoltage = PointVoltage * -1.0;
                }
                else if (Point > 0)
                {
                    // Example for ePhoenixAM on the 10 V range: step 0.1 V, so index 110 is -11 +
                    // 11 = 0 V and index 219 is 10.9 V.
                    PointVoltage = PointVoltage + (Point * PointStep);
                }
            }
            else
            {
                PointVoltage = FullScaleVoltages[Range] * -1.1;
                // Example on the 10 V range: step 22 / 190 ≈ 0.1158 V, so index 95 is -11 + 11 = 0
                // V and index 190 is +11 V.
                PointStep = (2.2 * FullScaleVoltages[Range]) / ((double)(C3_LINEARIZATION_POINTS_TO_SAMPLE - 1));

                if (Point == C3_LINEARIZATION_POINTS_TO_SAMPLE - 1)
                {
                    PointVoltage = PointVoltage * -1.0;
                }
                else if (Point > 0)
                {
                    PointVoltage = PointVoltage + (Point * PointStep);
                }
            }

            return PointVoltage;
        }

        /// <summary>
        /// Same -FS to +FS spacing as GetCalculationSetPoint, without the ePhoenixAM end-point
        /// adjustment.
        /// </summary>
        private static double GetVerificationSetPoint(int Range, int Point)
        {
            double PointVoltage;

            PointVoltage = FullScaleVoltages[Range] * -1;

            if (Point > 0)
            {
                PointVoltage = PointVoltage + (((((double)Point) - 1.0) + 1.0) / 10.0) *
                    2.0 * FullScaleVoltages[Range];
            }

            return PointVoltage;
        }

        /// <summary>
        /// Fills x with the ePhoenixAM calibration set points for Range and y with the exact line
        /// Slope·x + Offset, giving CurveFit input with a known answer.
        /// </summary>
        private static void GenerateUnitTestXandYArrays(int NumberOfPoints, int Range, double Slope, double Offset, double[] x, double[] y)
        {
            int idx;
            for (idx = 0; idx < NumberOfPoints; idx++)
            {
                x[idx] = GetCalculationSetPoint(Range, idx, eCalType.ePhoenixAM);
                y[idx] = (Slope * x[idx]) + Offset;
            }
        }

        /// <summary>
        /// Self-check of CurveFit over 5 ranges, slopes 1 to 4 and intercepts 1 to 4, 80 fits in
        /// all. Each fit of exact line data is compared after rounding the coefficients to two
        /// decimals. It returns true when at least one fit differs and false when all 80 match.
        /// </summary>
        public static bool UnitTest()
        {
            int Range, ErrorCount = 0;
            double y_intercept, slope;
            double[] x = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] y = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] o = new double[2];
            regrStats p = new regrStats();

            /* iterate through the fullscale voltages */
            for (Range = 0; Range < 5; Range++)
            {
                /* iterate through gains and offsets with random starting points */
                for (slope = 1.0; slope < 5.0; slope++)
                {
                    // The doubles step by exactly 1.0, so the loops visit 1, 2, 3 and 4 with no
                    // drift.
                    for (y_intercept = 1.0; y_intercept < 5.0; y_intercept++)
                    {
                        // x and y are overwritten on every pass, so the same two arrays serve all
                        // 80 fits.
                        GenerateUnitTestXandYArrays(NUMBER_OF_POINTS_TO_SAMPLE, Range,
                            slope, y_intercept, x, y);
                        // o receives the constant term in o[0] and the slope in o[1].
                        CurveFit(NUMBER_OF_POINTS_TO_SAMPLE, POLYNOMIAL_ORDER_TO_SOLVE, x, y, o, ref p);
                        // Rounding to two decimals absorbs floating-point noise from the normal
                        // equations before the exact comparison below.
                        o[0] = Math.Round(o[0], 2);
                        o[1] = Math.Round(o[1], 2);

                        if ((y_intercept != o[0]) || (slope != o[1]))
                        {
                            ErrorCount++;
                        }
                    }
                }
            }

            // True reports one or more mismatches.
            if (ErrorCount != 0)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Element-wise copy bounded by the dimensions of from; to must be at least as large in
        /// every dimension or an IndexOutOfRangeException is thrown.
        /// </summary>
        private void CopyCalibrationCoefficients(float[, ,] from, float[, ,] to)
        {
            for (int i = 0; i < from.GetLength(0); i++)
            {
                for (int j = 0; j < from.GetLength(1); j++)
                {
                    for (int k = 0; k < from.GetLength(2); k++)
                    {
                        to[i, j, k] = from[i, j, k];
                    }
                }
            }
        }

        /// <summary>
        /// Reads the stored gain and offset for one channel and range index and logs them with a
        /// 1-based channel number. On failure it logs the interface's last parse error code and
        /// message and returns false.
        /// </summary>
        private bool ReadCalibrationCoefficients(int channel, int range, out float fGain, out float fOffset)
        {
            /* fetch the channels current coefficients */
            if (MyParent.CalibrationInterface.ReadCalibrationCoefficients(channel, FullScaleVoltages[range],
                        out fGain, out fOffset))
            {
                UpdateProgress(string.Format("Coefficients for Channel {0} Range {1} volts: [Gain {2} Offset {3}]", channel + 1,
                    FullScaleVoltages[range], fGain, fOffset), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                return true;
            }
            else
            {
                UpdateProgress(string.Format("Failed to read coefficients for Channel {0} Range {1} volts: Error code: {2} Error Data: {3}",
                    channel + 1, FullScaleVoltages[range], MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                    "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                return false;
            }
        }

        /// <summary>
        /// Fills Coefficients[channel, range, 0] (gain) and [.., 1] (offset) for every selected
        /// channel and range, using the same range filter as RunPhoenix's loop. It stops at the
        /// first failed read and returns false, leaving earlier entries filled and later ones
        /// unchanged.
        /// </summary>
        private bool ReadCalibrationCoefficients(CALIBRATE_RUN_ARG Args, float[, ,] Coefficients)
        {
            for (int range = 0; range < 5; range++)
            {
                /* If a specific range is desired but this isn't it... keep looking */
                if (Args.CalibrateThisRange != eCAL_RANGE.ALL &&
                    Args.CalibrateThisRange != (eCAL_RANGE)FullScaleVoltages[range])
                    continue;

                /* Skip fifty volt range if not enabled */
                if (Args.CalibrateThisRange == eCAL_RANGE.ALL &&
                    !Args.bAllowFiftyVoltRangeCalibration &&
                    FullScaleVoltages[range] == 50)
                    continue;
                
                /* If we get here, we should be calibrating this range */
                for (int channel = 0; channel < ProductionTest.number_of_channels; channel++)
                {
                    // Channels are selected unless their list entry equals false.
                    if (!Args.CalibrateThisChannelList[channel].Equals(false))
                    {
                        float fGain, fOffset;
                        /* fetch the channels current coefficients */
                        if (MyParent.CalibrationInterface.ReadCalibrationCoefficients(channel, FullScaleVoltages[range],
                                    out fGain, out fOffset))
                        {
                            // Index 0 is gain and index 1 is offset throughout the coefficient
                            // arrays.
                            Coefficients[channel, range, 0] = fGain;
                            Coefficients[channel, range, 1] = fOffset;
                            UpdateProgress(string.Format("Coefficients for Channel {0} Range {1} volts: [Gain {2} Offset {3}]", channel + 1,
                                FullScaleVoltages[range], fGain, fOffset), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                        }
                        else
                        {
                            UpdateProgress(string.Format("Failed to read coefficients for Channel {0} Range {1} volts: Error code: {2} Error Data: {3}", channel + 1,
                                FullScaleVoltages[range], MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                                "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Collects NUMBER_OF_SAMPLES_TO_AVERAGE readings of one channel into a new array. On
        /// hardware each reading waits 10 ms, reads all channels into a 12-slot buffer and keeps
        /// the requested one scaled by dVoltageMult; in simulator mode each reading is
        /// CalibratorVoltage. A failed read logs the parse error and returns false with the
        /// remaining entries still 0.
        /// </summary>
        private bool ReadADCSamples(int Channel, out double[] SamplesToAverage)
        {
            // Buffer for one read of every channel; it is cleared before each read so no slot
            // carries a value from the previous reading.
            double[] InputValues = new double[(int)12];
            SamplesToAverage = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            for (int i = 0; i < NUMBER_OF_SAMPLES_TO_AVERAGE; i++)
            {
                for (int j = 0; j < (int)12; j++)
                {
                    InputValues[j] = (double)(0);
                }

                if (bSimulator == false)
                {
                    // Spaces readings at least 10 ms apart, so one call takes at least about 320
                    // ms on hardware.
                    Thread.Sleep(10);
                    bool bReadFailed = true;
                    // A single attempt per reading: a failed read goes straight to the error
                    // below.
                    for (int tries = 0; tries < 1; tries++)
                    {
                        if (Cal.ReadADCSamples(ref InputValues))
                        {
                            // A channel index beyond the buffer only logs a warning; the reading
                            // still counts as successful and its entry stays 0.
                            if (Channel < InputValues.Length)
                            {
                                SamplesToAverage[i] = dVoltageMult * InputValues[Channel];
                            }
                            else
                            {
                                UpdateProgress(string.Format("The number of ADC samples exceed the maximum number of channels {0}",
                                    InputValues.Length), "Warning", e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                            }
                            bReadFailed = false;
                            break;
                        }
                    }
                    // Reached only when the read call returned false.
                    if (bReadFailed)
                    {
                        UpdateProgress(string.Format("Failed to read sample! : Error code: {0} Error Data : {1}",
                            MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                            "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                        return false;
                    }
                }
                else
                {
                    // With every simulated sample equal to the set point, callers see zero spread
                    // and zero delta.
                    SamplesToAverage[i] = CalibratorVoltage * 1.0;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the Vcalibrator/Vphoenix pairs collected by VerifyCalibration as CSV lines, one
        /// per point, for each channel and range that passes the same filter as
        /// ReadCalibrationCoefficients. Entries that no verification filled print as 0, since the
        /// struct array starts zeroed.
        /// </summary>
        private void LogVoltageSourceDiagnostics(CALIBRATE_RUN_ARG Args, VoltageSourceDiagnostics[, ,] Matrix)
        {
            UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
            UpdateDiagnostic(string.Format("Diagnostic data for voltage source {0}", MyParent.VoltageSourceInterface.Name));
            UpdateDiagnostic("range,channel,Vcalibrator,Vaverage");
            for (int range = 0; range < 5; range++)
            {
                /* If a specific range is desired but this isn't it... keep looking */
                if (Args.CalibrateThisRange != eCAL_RANGE.ALL &&
                    Args.CalibrateThisRange != (eCAL_RANGE)FullScaleVoltages[range])
                    continue;

                /* Skip fifty volt range if not enabled */
                if (Args.CalibrateThisRange == eCAL_RANGE.ALL &&
                    !Args.bAllowFiftyVoltRangeCalibration &&
                    FullScaleVoltages[range] == 50)
                    continue;

                for (int channel = 0; channel < ProductionTest.number_of_channels; channel++)
                {
                    if (!Args.CalibrateThisChannelList[channel].Equals(false))
                    {
                        // Matrix is indexed [range, channel, point], matching how
                        // VerifyCalibration stores it.
                        for (int point = 0; point < NUMBER_OF_POINTS_TO_SAMPLE; point++)
                        {
                            UpdateDiagnostic(string.Format("{0},{1},{2},{3}", FullScaleVoltages[range], channel + 1,
                                Matrix[range, channel, point].Vcalibrator, Matrix[range, channel, point].Vphoenix));
                        }
                    }
                }
            }
            UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Puts the setup into an idle state in a fixed order: source to 0 V, calibrator to
        /// standby, every ADC channel disconnected from the front end, then calibration mode
        /// stopped. The results of the four calls are not tested, so each step runs even if an
        /// earlier one fails.
        /// </summary>
        private void StandbyHardware()
        {
            MyParent.VoltageSourceInterface.SetDCVoltage(0, 1000);
            MyParent.VoltageSourceInterface.SetCalibratorStandby();
            MyParent.CalibrationInterface.DisconnectAllADCChannelsFromFrontEnd();
            MyParent.CalibrationInterface.StopCalibration();
        }

        /// <summary>
        /// Nulls one Leia channel. It records readings at offset codes 65535, 0x8000 and 0, the
        /// first and last going to the rail fields. It finds the offset code whose reading is
        /// nearest 0 V by successive approximation, then writes gain 1, applies 0.8·FS and stores
        /// gain = span / reading with the chosen code. The source is left at the span voltage when
        /// it returns.
        /// </summary>
        private bool ZeroLeiaChannel(BackgroundWorker Worker, int channel, int range, float[, ,] coefficients)
        {
            int g;
            double[] ofsetmax = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            double[] ofsetmin = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            double[] ofsetmid = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            double[] ofsetval;
            double offsetdacval, gainval;

            // Local copies of the rails for the console summary at the end; the fields receive the
            // same values for RunFalcon's check.
            double maxOffsetVoltage = 0;
            double minOffsetVoltage = 0;
            

            /* first write the current values for the channel */
            float fGain = (float)coefficients[channel, range, 0];
            // The existing gain stays in place while the offset code changes, so the rail and
            // search readings are taken at the old gain.
            int fsr = FullScaleVoltages[range];

            /* start with the zero DAC all the way high to see if we hit the top rail. */
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, (float)65535);
            // The reading at code 65535 becomes the max rail.
            if (!ReadADCSamples(channel, out ofsetmax))
                return false;
            maxOffsetVoltage = Statistics.GetAverage(ofsetmax);
            dMaxOffsetVoltage = maxOffsetVoltage;

            /* now check to see whether we hit the bottom rail in the other direction */
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, (float)0x8000);
            // Mid-scale reading, kept only for the console summary.
            if (!ReadADCSamples(channel, out ofsetmid))
                return false;
            double middleOffsetVoltage = Statistics.GetAverage(ofsetmid);

            // Code 0 gives the min rail.
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, (float)0);
            if (!ReadADCSamples(channel, out ofsetmin))
                return false;
            double zeroOffsetVoltage = Statistics.GetAverage(ofsetmin);
            minOffsetVoltage = zeroOffsetVoltage;
            dMinOffsetVoltage = minOffsetVoltage;

            // Parks the code at mid-scale before the search begins.
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, (float)0x8000);

            /* begin the binary search for zero.  This is a median fit binary search */
            double bestOfset;
            // Stays 0x8000 if no reading in a pass falls below 1 V in magnitude.
            int bestDAC = 0x8000;
            int dacVal = 0;

            // Up to three full searches. Each restarts from code 0 and keeps its own best, so only
            // the last pass's best code is used.
            for (g = 0; g < 3; g++)
            {
                // MSB-first successive approximation over 16 bits: each step sets the next lower
                // bit, measures, and clears the bit if the reading is above 0 V, which assumes a
                // larger code drives the reading upward. Example: 0x8000 reads +0.2 V, so the bit
                // clears and 0x4000 is tried; if that reads -0.1 V it stays and 0x6000 follows.
                int testbit = 0x8000;
                dacVal = 0;
                // Starting at 1.0 V means only readings under 1 V in magnitude can become the best
                // code.
                bestOfset = 1.0;
                bestDAC = 0x8000;
                while (testbit > 0)
                {
                    // Cancellation returns false with the channel at the last written test code;
                    // RunFalcon then puts the hardware in standby.
                    if (Worker.CancellationPending)
                    {
                        return false;
                    }

                    dacVal = dacVal | testbit;

                    Cal.WriteCalibrationCoefficients(channel, fsr, fGain, dacVal);
                    // The low eight bits get a 500 ms wait before reading, so each pass spends 4 s
                    // on these waits.
                    if (testbit < 0x100)
                        Thread.Sleep(500);
                    if (!ReadADCSamples(channel, out ofsetval))
                        return false;
                    // The search tracks the smallest |reading| seen, not just the final code, so a
                    // noisy last step cannot displace a better earlier one.
                    offsetdacval = Statistics.GetAverage(ofsetval);

                    // Debug output to the console only, not to the progress log.
                    Console.WriteLine("Zero DAC={0:X}, {1}", dacVal, offsetdacval);

                    /* A lower number within the DAC output range is a better match */
                    if (fabs(offsetdacval) < fabs(bestOfset))
                    {
                        bestOfset = offsetdacval;
                        bestDAC = dacVal;
                    }

                    /* bit was too high, so clear it */
                    if (offsetdacval > 0.0)
                    {
                        // A positive reading means this bit overshoots zero.
                        dacVal = dacVal & ~testbit;
                    }

                    // After 0x0001 the shift gives 0 and the pass ends with all 16 bits decided.
                    testbit = testbit >> 1;
                }

                // A best reading under 1 mV ends the retries early; otherwise another pass runs,
                // up to three in all.
                if (fabs(bestOfset) < 0.001)
                {
                    break;
                }
                /* if the absolute value is greater than 1, try again, there is noise on the signal */
                Console.WriteLine("Zero Retry");
            }

            /* now select the best fit dac value remembered */
            Cal.WriteCalibrationCoefficients(channel, fsr, (float)1, bestDAC);
            // This reading, taken with gain 1 and the chosen offset code, is printed to the
            // console as dacv.
            if (!ReadADCSamples(channel, out ofsetval))
                return false;
            offsetdacval = Statistics.GetAverage(ofsetval);

            /* Now we are ready to calculate the multiplier to null the gain */

            double span = fsr * 0.8;
            // The span point is 0.8·FS, e.g. 8 V on the 10 V range.
            Volts.SetDCVoltage(span, 1000);
            
            Thread.Sleep(10);

            if (!ReadADCSamples(channel, out ofsetval))
                return false;
            // Measured with gain 1 in place, so the ratio below is an absolute gain multiplier
            // rather than a correction to the old gain.
            gainval = Statistics.GetAverage(ofsetval);

            // Example: span 8 V read as 7.9 V gives a gain of 1.01266. A zero reading gives an
            // infinite gain.
            double Gain = span / gainval;

            // The gain is written with bestDAC, the best zero code remembered, alongside it.
            Cal.WriteCalibrationCoefficients(channel, FullScaleVoltages[range], (float)Gain, bestDAC);


            // Console summary of the rails, the chosen code and its residual reading.
            Console.WriteLine("Offset voltages chan={0} range={1} max={2} min={3} mid={4} dac={5:X} dacv={6}",
                channel, fsr, maxOffsetVoltage, minOffsetVoltage, middleOffsetVoltage, bestDAC, offsetdacval);
            return true;
        }

        /// <summary>
        /// Zero and span nulling for the AM2 board type, using a DAC code for both. It records the
        /// rails at offset codes 65535 and 0 and searches for the offset code whose reading is
        /// nearest 0 V. With 0.8·FS applied it searches for the gain code whose reading is nearest
        /// the span, then writes both codes and returns the source to 0 V.
        /// </summary>
        private bool ZeroSpanAM2Channel(BackgroundWorker Worker, int channel, int range, float[, ,] coefficients)
        {
            // Hack to account for the inverted channel for beta speed
            dVoltageMult = 1.0;

            double[] ofsetmax = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            double[] ofsetmin = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            double[] ofsetmid;

            /* first write the current values for the channel */
            float fGain = (float)coefficients[channel, range, 0];
            int fsr = FullScaleVoltages[range];

            // Serves as the offset code during the zero search and is then reused as the gain code
            // in the span search.
            int zeroDAC = 0;

            /* start with the zero DAC all the way high to see if we hit the top rail. */
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, (float)65535);
            // A 10 ms wait after each rail write, before sampling.
            Thread.Sleep(10);
            if (!ReadADCSamples(channel, out ofsetmax))
                return false;
            // Written straight into the field RunFalcon checks after this routine returns.
            dMaxOffsetVoltage = Statistics.GetAverage(ofsetmax);

            /* now check to see whether we hit the bottom rail in the other direction */
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, (float)0);
            Thread.Sleep(10);
            if (!ReadADCSamples(channel, out ofsetmin))
                return false;
            // Same for the lower rail, read with offset code 0.
            dMinOffsetVoltage = Statistics.GetAverage(ofsetmin);

            /* begin the binary search for zero.  This is a median fit binary search */
            double bestOfset;
            int bestDAC = 0;

            // Same three-pass, 16-bit successive approximation as ZeroLeiaChannel, but the low-bit
            // settle wait is 1 ms instead of 500 ms.
            for (int g = 0; g < 3; g++)
            {
                int testbit = 0x8000;
                zeroDAC = 0;
                bestOfset = 1.0;
                bestDAC = 0x8000;
                // Each step is one write plus 32 readings, and a full pass is 16 steps.
                while (testbit > 0)
                {
                    if (Worker.CancellationPending)
                    {
                        return false;
                    }

                    zeroDAC = zeroDAC | testbit;

                    // The existing gain coefficient stays fixed throughout the zero search.
                    Cal.WriteCalibrationCoefficients(channel, fsr, fGain, zeroDAC);
                    if (testbit < 0x100)
                        Thread.Sleep(1);
                    if (!ReadADCSamples(channel, out ofsetmid))
                        return false;
                    double offsetmid = Statistics.GetAverage(ofsetmid);

                    Console.WriteLine("Zero DAC={0:X}, {1}", zeroDAC, offsetmid);

                    /* A lower number within the DAC output range is a better match */
                    if (fabs(offsetmid) < fabs(bestOfset))
                    {
                        bestOfset = offsetmid;
                        bestDAC = zeroDAC;
                    }

                    /* bit was too high, so clear it */
                    if (offsetmid > 0.0)
                    {
                        zeroDAC = zeroDAC & ~testbit;
                    }

                    testbit = testbit >> 1;
                }

                // Stops retrying once the best offset is under 1 mV in magnitude.
                if (fabs(bestOfset) < 0.001)
                {
                    break;
                }
                /* if the absolute value is greater than 1, try again, there is noise on the signal */
                Console.WriteLine("Zero Retry");
            }

            /* now select the best fit dac value remembered */
            int savedZeroDAC = bestDAC;
            // The chosen offset code, kept in savedZeroDAC, is paired with every gain code tried
            // below.
            Cal.WriteCalibrationCoefficients(channel, fsr, fGain, bestDAC);
            if (!ReadADCSamples(channel, out ofsetmid))
                return false;
            double offsetdacval = Statistics.GetAverage(ofsetmid);


            /* Now we are ready to calculate the multiplier to null the gain */

            /* now measure the output of the board for a set span long enough to allow the filters to settle */          

            zeroDAC = 0x8000;
            // bestOfset is reused in the gain search as the best distance from the span. 100
            // ensures the first reading is taken, since |reading - span| starts below it.
            bestOfset = (double)100;
            bestDAC = 0x8000;
            // Gain search over 16 bits, MSB first. zeroDAC was set to 0x8000 just above, so the
            // first step's OR leaves it at mid-scale. The starting distance of 100 lets the first
            // reading become the best.
            int gainbit = 0x8000;

            double span = fsr * 0.8;
            // The span point 0.8·FS, e.g. 4 V on the 5 V range, is held for the whole gain search.
            Volts.SetDCVoltage(span, 1000);

            // Successive approximation on the gain code: a reading above the span clears the bit,
            // which assumes a larger gain code gives a larger reading. Example on 5 V: code 0x8000
            // reads 4.1 V, above 4 V, so the bit clears and 0x4000 is tried next.
            while (gainbit > 0)
            {
                if (Worker.CancellationPending)
                {
                    return false;
                }

                zeroDAC = zeroDAC | gainbit;

                // The gain slot receives an integer DAC code here rather than a multiplier, with
                // the saved offset code alongside.
                Cal.WriteCalibrationCoefficients(channel, fsr, zeroDAC, savedZeroDAC);
                // The low eight bits wait 250 ms before sampling, 2 s per search in all.
                if (gainbit < 0x100)
                    Thread.Sleep(250);
                if (!ReadADCSamples(channel, out ofsetmid))
                    return false;
                double gainval = Statistics.GetAverage(ofsetmid);

                Console.WriteLine("Gain DAC={0}, {1}", zeroDAC, gainval);

                /* Find the result closest to the desired span */
                if (fabs(gainval - span) < fabs(bestOfset))
                {
                    // Stores the signed difference, but the comparison uses magnitudes, so
                    // readings 0.01 V over and 0.01 V under rank the same and the earlier one is
                    // kept.
                    bestOfset = gainval - span;
                    bestDAC = zeroDAC;
                }

                /* bit was too high, so clear it */
                if (gainval > span)
                {
                    zeroDAC = zeroDAC & ~gainbit;
                }

                gainbit = gainbit >> 1;
            }

            // Source back to 0 V before the final write, so the reading after it is taken at zero
            // input.
            Volts.SetDCVoltage(0, 1000);

            // Final pair: best gain code and the saved offset code.
            Cal.WriteCalibrationCoefficients(channel, fsr, bestDAC, savedZeroDAC);

            /* finished with gain, the zero and the gain calibration values are done */
            if (!ReadADCSamples(channel, out ofsetmid))
                return false;
            // Console-only check reading at 0 V input with both codes in place.
            double gain = Statistics.GetAverage(ofsetmid);


            Console.WriteLine("Zero DAC={0}, {1} Gain DAC={2}", savedZeroDAC, gain, bestDAC);
            return true;
        }

        /// <summary>
        /// Offset-then-gain correction for the main Falcon board, without any search. It reads the
        /// channel with its existing coefficients (RunFalcon sets the source to 0 V first) and
        /// converts that offset to counts with GetFalconOffsetAdjustment, adding them to the stored
        /// offset. Then it measures 0.8·FS at gain 1 and stores span / reading as the gain. The
        /// rail fields are left untouched.
        /// </summary>
        private bool ZeroFalconChannel(BackgroundWorker Worker, int channel, int range, float[, ,] coefficients)
        {
            double[] ofset = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            // Current gain and offset from the array ReadCalibrationCoefficients filled; gain
            // scales the count conversion and offset is the base the correction adds to.
            double gain = coefficients[channel, range, 0];
            double offset = coefficients[channel, range, 1];
            int fsr = FullScaleVoltages[range];
            // A local that hides the Cal field; it is read from MyParent.CalibrationInterface at
            // this call.
            ICalibration Cal = MyParent.CalibrationInterface;

            /* Start by zeroing the board */

            /* read the current offset with the existing calibration constants! */
            if (!ReadADCSamples(channel, out ofset))
                return false;
            // The cast truncates toward zero. Example: 0.005 V at gain 1.0 gives 16.384, so 16
            // counts.
            int newOffsetBits = (int)GetFalconOffsetAdjustment(Statistics.GetAverage(ofset), gain);

            // The float offset is truncated to int before the addition. Example: a stored offset
            // of 100 plus 16 gives 116.
            int finalOffset = (int)offset + newOffsetBits;

            /* special case */
            Cal.WriteCalibrationCoefficients(channel, fsr, (float)1, finalOffset);


            /* now measure the output of the board for a 100% FSR to use as the final gain calc */

            double span = FullScaleVoltages[range] * 0.8;

            // The span point is 0.8·FS, e.g. 8 V on the 10 V range, measured with gain 1 in place
            // from the write above.
            Volts.SetDCVoltage(span, 1000);

            // 10 ms before sampling, on top of each reading's own 10 ms spacing.
            Thread.Sleep(10);

            if (!ReadADCSamples(channel, out ofset))
                return false;
            // Measured with gain 1, so the ratio computed below is an absolute gain multiplier.
            double MeasuredFSR = Statistics.GetAverage(ofset);
            // A reading under half the span, e.g. below 4 V for an 8 V span, returns false without
            // writing a gain, leaving the new offset with gain 1 on the board.
            if (MeasuredFSR < span * .5)
            {
                /* Bad configuration or missing front end module... so try again some other time! */
                return false;
            }

            /* write the new gain adjustment constant Gain is stored as a multiplier */
            gain = span / MeasuredFSR;
            // Example: span 8 V read as 8.1 V gives gain 0.98765.
            Cal.WriteCalibrationCoefficients(channel, fsr, (float)gain, finalOffset);
            return true;
        }
        
        /// <summary>
        /// Tells the board to apply the stored coefficients for every channel whose list entry
        /// equals true, with a five-entry range mask built from CalibrateThisRange. With bRevertAll
        /// it makes no calls and returns true. The loop stops at the first channel whose apply call
        /// fails and returns false.
        /// </summary>
        private bool ApplyCoefficients(bool bRevertAll, CALIBRATE_RUN_ARG Args)
        {
            bool bRes = true;

            if (!bRevertAll)
            {
                // Mask indexed like FullScaleVoltages, rebuilt for each channel.
                bool[] ActivateThisRange = new bool[5];

                for (int i = 0; i < ProductionTest.number_of_channels && bRes; i++)
                {
                    if (Args.CalibrateThisChannelList[i].Equals(true))
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            ActivateThisRange[j] = false;
                        }

                        switch (Args.CalibrateThisRange)
                        {
                            case eCAL_RANGE.ALL:
                                for (int j = 0; j < 5; j++)
                                {
                                    // Under ALL, index 4 (the 50 V range) is included only when
                                    // fifty-volt calibration is allowed.
                                    if (j != 4 || Args.bAllowFiftyVoltRangeCalibration)
                                    {
                                        ActivateThisRange[j] = true;
                                    }
                                }
                                break;
                            case eCAL_RANGE.ONE:
                                ActivateThisRange[0] = true;
                                break;
                            case eCAL_RANGE.TWO:
                                ActivateThisRange[1] = true;
                                break;
                            case eCAL_RANGE.FIVE:
                                ActivateThisRange[2] = true;
                                break;
                            case eCAL_RANGE.TEN:
                                ActivateThisRange[3] = true;
                                break;
                            case eCAL_RANGE.FIFTY:
                                ActivateThisRange[4] = true;
                                break;
                        }

                        bRes = MyParent.CalibrationInterface.ApplyCalibrationCoefficients(i, ActivateThisRange);
                    }
                }
            }

            return bRes;
        }

        /// <summary>
        /// Turns the eleven averaged readings of one channel and range into new coefficients and
        /// writes them. x is each set point as it was applied and y the reading stored in
        /// calSamples. Gain becomes old gain / |first-order term|. The constant term, in volts, is
        /// converted to counts by CalType and added to the old offset. The coefficients array and
        /// the board are both updated; a failed write puts the hardware in standby and returns
        /// false.
        /// </summary>
        public bool UpdateCalCoeff(int channel, int range, ref float[, ,] coefficients, ref double[,] calSamples,
            eCalType CalType = eCalType.ePhoenixAM)
        {
            // Sized for the eleven calibration points, one x per applied set point.
            double[] xpoints = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] samples = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] coeff = new double[2];
            regrStats regrInfo = new regrStats();
            double y_intercept, slope;
            double calculatedOffset = 0.0;

            double[, ,] vsDiagMatrix = new double[12, 5, 2];

            for (int i = 0; i < NUMBER_OF_POINTS_TO_SAMPLE; i++)
            {
                // The same set-point function and CalType as the sampling loop, rounded to two
                // decimals as there, so each x matches the voltage that produced its reading.
                xpoints[i] = Math.Round(GetCalculationSetPoint(range, i, CalType), 2);
                // calSamples is indexed [point, channel].
                samples[i] = calSamples[i, (channel)];
            }

            CurveFit(NUMBER_OF_POINTS_TO_SAMPLE, POLYNOMIAL_ORDER_TO_SOLVE, xpoints, samples, coeff, ref regrInfo);

            /* calculate new cal coeffecients */
            slope = coeff[0];
            // slope holds coeff[0], the constant term in volts, and y_intercept holds coeff[1],
            // the first-order term; the code below uses them in those roles.
            y_intercept = coeff[1];

            // Old values come from the array, which the caller filled by reading the board or by
            // an earlier update.
            float fOldGain = coefficients[channel, range, 0];
            float fOldOffset = coefficients[channel, range, 1];

            // Example: old gain 1.0 and a first-order term of 1.001 give 0.999.
            float fNewGain = (float)(AdjustGain(fOldGain, y_intercept));

            // Offset conversion by board family. Leia uses the range and old gain; Falcon main and
            // AM2 low speed use a fixed 10 V scale and the old gain; Phoenix AM and AM2 high speed
            // use the range only.
            switch (CalType)
            {
                case eCalType.eFalconLeia:
                    calculatedOffset = GetLeiaOffsetAdjustment(slope, FullScaleVoltages[range], fOldGain);
                    break;
                case eCalType.eFalconMain:
                case eCalType.ePhoenixAM2_Low_Speed:
                    calculatedOffset = GetFalconOffsetAdjustment(slope, fOldGain);
                    break;
                case eCalType.ePhoenixAM:
                case eCalType.ePhoenixAM2_High_Speed:
                    calculatedOffset = GetPhoenixAMOffsetAdjustment(slope, FullScaleVoltages[range]);
                    break;
            }

            // The sum is rounded to a whole count with Math.Round's default to-even rule, so 20.5
            // gives 20. Example on the 10 V Phoenix AM range: a constant term of 0.003 V gives
            // 9.8304 counts, so an old offset of 10 becomes 20.
            float fNewOffset = (float)((int)Math.Round(fOldOffset + (float)calculatedOffset));
            vsDiagMatrix[channel, range, 0] = slope;
            vsDiagMatrix[channel, range, 1] = calculatedOffset;

            // The caller's array is updated before the write, so it holds the new values even if
            // the write below fails.
            coefficients[channel, range, 0] = (float)fNewGain;
            coefficients[channel, range, 1] = (float)fNewOffset;

            /* calibration data collected and computed, now update the new calibration constants */

            UpdateProgress(string.Format("Writing newly calculated coefficients for Channel {0} Range {1} volts: [Gain {2} Offset {3}]", channel + 1,
                FullScaleVoltages[range], fNewGain, fNewOffset), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
            // Written to the board one channel and range at a time; the run methods call
            // ApplyCoefficients only after their loops finish.
            if (!Cal.WriteCalibrationCoefficients(channel, FullScaleVoltages[range], fNewGain, fNewOffset))
            {
                UpdateProgress(string.Format("Failed writing calculated coefficients for Channel {0} Range {1} volts : Error code: {2} Error Data : {3}", channel + 1,
                    FullScaleVoltages[range], MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                    "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                StandbyHardware();
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Checks one channel and range against the output tolerance at the eleven calibration set
        /// points. Each averaged reading overwrites calSamples, so a following UpdateCalCoeff fits
        /// these readings; it also fills vsDiagMatrix and coefficientsVerified and may record the
        /// worst error in results. It returns false if any point is out of tolerance, or after
        /// StandbyHardware on connect failure, cancellation, failed read or a stop on warning or
        /// error.
        /// </summary>
        public bool VerifyCalibration(BackgroundWorker Worker, CALIBRATE_RUN_ARG Args, bool bVerifyError,
            int channel, int range, ref double[,] calSamples, ref bool[, , ,] coefficientsVerified,
            ref VoltageSourceDiagnostics[, ,] vsDiagMatrix, ref VerifyResults results, eCalType CalType)
        {
            double[, ,] coeff = new double[12, 5, 2];
            double[] samples = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            double setpoint;
            double sample_delta=0;
            double sample_range;
            int outliers;
            bool bRes = true;

            // results is reset per call, so it describes only this channel and range.
            results.MaxErrThreshold   = 0;
            results.MaxErrPercentage  = 0;
            results.TargetVolts       = 0;
            results.ActualVolts       = 0;

	        // Selects the range and connects the channel before any voltage is applied.
	        if( MyParent.CalibrationInterface.SetMeasuringRangeAndConnectChannel(FullScaleVoltages[range], channel) == false )
	        {
		    UpdateProgress(string.Format("Failed to set Range to {0} volts : Error code: {1} Error Data : {2}", FullScaleVoltages[range],
                MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                        "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
		    StandbyHardware();
		    return false;
	        }
            UpdateProgress("Verifying coefficients...", "Verifying", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
            UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
            UpdateDiagnostic("Diagnostic data for verification of new coefficents");
            UpdateDiagnostic("range,channel,Vcalibrator,Vaverage,Vsamples...");


            for (int i = 0; i < NUMBER_OF_POINTS_TO_SAMPLE; i++)
            {
                if (Worker.CancellationPending)
                {
                    StandbyHardware();
                    return false;
                }

                // Cleared first, so a point whose read fails keeps 0 rather than an older reading.
                calSamples[i, (channel)] = 0;

                // Rounded to two decimals before being sent, as in the other sweeps; deltas below
                // are measured against this rounded value.
                setpoint = Math.Round(GetCalculationSetPoint(range, i, CalType), 2);

                // Kept for simulator mode, where ReadADCSamples returns it as every reading.
                CalibratorVoltage = setpoint;

                UpdateProgress(string.Format("Reading {0} samples Vcalibrator = {1} volts", NUMBER_OF_SAMPLES_TO_AVERAGE, setpoint), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                // Readings begin right after this call, each after its own 10 ms wait.
                MyParent.VoltageSourceInterface.SetDCVoltage(setpoint, 1000);

                /* measure cal samples */
                if (!ReadADCSamples(channel, out samples))
                {
                    StandbyHardware();
                    return false;
                }
                // The average is both the verified value and the input to any following fit.
                calSamples[i, (channel)] = Statistics.GetAverage(samples);
                // Same row layout as the calibration sweep, under the verification header.
                string pstrSamples = string.Format("{0},{1},{2},{3}", FullScaleVoltages[range], channel + 1, setpoint, calSamples[i, (channel)]);
                foreach (double j in samples)
                {
                    pstrSamples += string.Format(",{0}", j);
                }
                UpdateDiagnostic(pstrSamples);

                /* check the signal sigma to make sure there are no outliers */
                outliers = Statistics.CountOutliersBeyondOneSigma(setpoint, samples);
                // Outliers here are counted around the set point, whereas the calibration sweeps
                // in the run methods count them around the average.
                if (outliers == 0)
                {
                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6}]",
                        channel + 1, FullScaleVoltages[range], setpoint, calSamples[i, (channel)], Statistics.GetMaxValue(samples),
                        Statistics.GetMinValue(samples), Statistics.GetStdDev(samples)), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                }
                else
                {
                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6} WARNING {7} Outliers detected]",
                        channel + 1, FullScaleVoltages[range], setpoint, calSamples[i, (channel)], Statistics.GetMaxValue(samples),
                        Statistics.GetMinValue(samples), Statistics.GetStdDev(samples), outliers), e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                    // With bStopOnWarning, any outlier ends the check after StandbyHardware.
                    if (Args.bStopOnWarning)
                    {
                        StandbyHardware();
                        return false;
                    }
                }

                // Allowed error in volts. Example: a tolerance of 0.001 on the 10 V range gives
                // 0.01 V.
                sample_range = (double)(Args.OutputVoltageVerificationTolerance * FullScaleVoltages[range]);

                /* round to four decimal places and remove some noise in the measurement */
                sample_range = Math.Round(sample_range, 4);

                // Stored as [range, channel, point] for LogVoltageSourceDiagnostics.
                vsDiagMatrix[range, channel, i].Vphoenix = calSamples[i, channel];
                vsDiagMatrix[range, channel, i].Vcalibrator = setpoint;

                // Signed error: positive when the board reads above the set point.
                sample_delta = calSamples[i, (channel)] - setpoint;

                /* round delta to four decimal places to clear out the noise resulting from small */
                /* offset differences in calibrator and product */
                /* check the signal delta to check end point linearity */

                if (fabs(Math.Round(sample_delta, 4)) > results.MaxErrThreshold)
                {
                    // Keeps the point with the largest rounded |delta|. Because the threshold
                    // starts at 0 and the test is strict, a channel whose rounded deltas are all 0
                    // leaves target and actual at 0.
                    results.MaxErrThreshold = fabs(Math.Round(sample_delta, 4));
                    // Signed fraction of full scale; e.g. -0.004 V on the 2 V range is -0.002,
                    // which P3 shows as -0.200 percent.
                    results.MaxErrPercentage = (sample_delta) / FullScaleVoltages[range];
                    results.TargetVolts = setpoint;
                    results.ActualVolts = calSamples[i, (channel)];
                }

                // Deltas are rounded to four decimals before the compare, so a delta of 0.01004 V
                // against a 0.01 V limit rounds to 0.0100 and passes.
                if (fabs(Math.Round(sample_delta, 4)) > sample_range)
                {
                    coefficientsVerified[range, i, (channel), 0] = false;
                }
                else
                {
                    coefficientsVerified[range, i, (channel), 0] = true;
                }

                // Each report shows the tolerance times 100 as a percent, and %FullScale is delta
                // / FS.
                if (coefficientsVerified[range, i, (channel), 0])
                {
                    UpdateProgress(string.Format("Output voltage verification of Channel {0} Range {1} PASSED +/-{2}% " +
                        "[Threshold = {3}] [Vcalibrator = {4:G6} volts] [Vavg = {5:G6} volts] [%FullScale = {6:P3}]", channel + 1,
                        FullScaleVoltages[range], Args.OutputVoltageVerificationTolerance * 100.0, sample_range, setpoint,
                        calSamples[i, (channel)], sample_delta / FullScaleVoltages[range]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                }
                else if (!bVerifyError)
                {
                    // With bVerifyError false, an out-of-tolerance point is logged at normal level
                    // and only marks the result false. RunPhoenix passes false on its first two
                    // calibration rounds, and RunFalcon passes false in verify-only runs.
                    UpdateProgress(string.Format("Output voltage verification of Channel {0} Range {1} Out Of Range +/-{2}% " +
                        "[Threshold = {3}] [Vcalibrator = {4:G6} volts] [Vavg = {5:G6} volts] [%FullScale = {6:P3}]", channel + 1,
                        FullScaleVoltages[range], Args.OutputVoltageVerificationTolerance * 100.0, sample_range, setpoint,
                        calSamples[i, (channel)], sample_delta / FullScaleVoltages[range]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                    bRes = false;
                }
                else
                {
                    // With bVerifyError true, the point is logged as an error, and bStopOnError
                    // ends the check at once after standby.
                    UpdateProgress(string.Format("Output voltage verification of Channel {0} Range {1} FAILED +/-{2}% " +
                        "[Threshold = {3}] [Vcalibrator = {4:G6} volts] [Vavg = {5:G6} volts] [%FullScale = {6:P3}]", channel + 1,
                        FullScaleVoltages[range], Args.OutputVoltageVerificationTolerance * 100.0, sample_range,  setpoint,
                        calSamples[i, (channel)], sample_delta / FullScaleVoltages[range]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    bRes = false;
                    if (Args.bStopOnError)
                    {
                        StandbyHardware();
                        return false;
                    }
                }
            }

            // All eleven points were measured unless a stop occurred.
            return bRes;
        }

        /// <summary>
        /// Sweeps the linearization set points over one channel and range, records each averaged
        /// reading in linSamples[point, channel] and logs each as a CSV row to the linearization
        /// slot. Nothing is compared against a tolerance. It returns false only on connect failure,
        /// cancellation, a failed read or an outlier warning with bStopOnWarning, each after
        /// StandbyHardware.
        /// </summary>
        public bool CheckLinearization(BackgroundWorker Worker, CALIBRATE_RUN_ARG Args, bool bVerifyError,
            int channel, int range, ref double[,] linSamples, eCalType CalType)
        {
            double[,,] coeff = new double[12, 5, 2];
            double[] samples = new double[NUMBER_OF_SAMPLES_TO_AVERAGE];
            int outliers;
            bool bRes = true;
            // 221 points for ePhoenixAM and 191 for any other type, so linSamples must have at
            // least that many rows.
            int num_points = (CalType == eCalType.ePhoenixAM) ? AM_LINEARIZATION_POINTS_TO_SAMPLE : C3_LINEARIZATION_POINTS_TO_SAMPLE;
	        if( MyParent.CalibrationInterface.SetMeasuringRangeAndConnectChannel(FullScaleVoltages[range], channel) == false )
	        {
		    UpdateProgress(string.Format("Failed to set Range to {0} volts : Error code: {1} Error Data : {2}", FullScaleVoltages[range],
                MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                        "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
		    StandbyHardware();
		    return false;
	        }
            UpdateProgress("Checking linearization...", "Checking", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
            UpdateLinearization("--------------------------------------------------------------------------------------------------------------");
            UpdateLinearization("Diagnostic data for linearity check");
            UpdateLinearization("range,channel,Vcalibrator,Vaverage");
            for (int i = 0; i < num_points; i++)
            {
                if (Worker.CancellationPending)
                {
                    StandbyHardware();
                    return false;
                }

                // Cleared before reading, as in VerifyCalibration.
                linSamples[i, (channel)] = 0;

                // Two-decimal rounding makes the C3 spacing uneven: on the 10 V range the first
                // steps land on -10.88 and -10.77.
                double setpoint = Math.Round(GetLinearizationSetPoint(range, i, CalType), 2);

                CalibratorVoltage = setpoint;

                UpdateProgress(string.Format("Reading {0} samples Vcalibrator = {1} volts", NUMBER_OF_SAMPLES_TO_AVERAGE, setpoint), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                MyParent.VoltageSourceInterface.SetDCVoltage(setpoint, 1000);

                /* measure cal samples */
                if (!ReadADCSamples(channel, out samples))
                {
                    StandbyHardware();
                    return false;
                }
                linSamples[i, (channel)] = Statistics.GetAverage(samples);
                string pstrLin = string.Format("{0},{1},{2},{3}", FullScaleVoltages[range], channel + 1, setpoint, linSamples[i, (channel)]);
                UpdateLinearization(pstrLin);

                /* check the signal sigma to make sure there are no outliers */
                outliers = Statistics.CountOutliersBeyondOneSigma(setpoint, samples);
                // Outliers counted around the set point, as in VerifyCalibration.
                if (outliers == 0)
                {
                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6}]",
                        channel + 1, FullScaleVoltages[range], setpoint, linSamples[i, (channel)], Statistics.GetMaxValue(samples),
                        Statistics.GetMinValue(samples), Statistics.GetStdDev(samples)), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                }
                else
                {
                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6} WARNING {7} Outliers detected]",
                        channel + 1, FullScaleVoltages[range], setpoint, linSamples[i, (channel)], Statistics.GetMaxValue(samples),
                        Statistics.GetMinValue(samples), Statistics.GetStdDev(samples), outliers), e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                    if (Args.bStopOnWarning)
                    {
                        StandbyHardware();
                        return false;
                    }
                }
            }

            // bRes is never cleared, so a completed sweep returns true.
            return bRes;
        }

        /// <summary>
        /// Reads the stored calibration info and reports whether the module looks never calibrated:
        /// a calibration date equal to either of two fixed dates counts as new. If the read fails,
        /// it returns false and logs nothing.
        /// </summary>
        public bool CheckIfNew()
        {
            bool bNew = false;
            CALIBRATION_INFO_DATA data = new CALIBRATION_INFO_DATA();
            if (MyParent.CalibrationInterface.ReadCalibrationInfo(out data))
            {
                if (data.CalibrationDate.Year == 2008 && data.CalibrationDate.Month == 1 && data.CalibrationDate.Day == 1)
                {
                    bNew = true;
                }
                else if (data.CalibrationDate.Year == 1969 && data.CalibrationDate.Month == 12 && data.CalibrationDate.Day == 31)
                {
                    bNew = true;
                }
                // Logged as month/day/year from the date parts.
                string pLastCalibrated = string.Format("Last Calibrated {0}/{1}/{2}", data.CalibrationDate.Month, data.CalibrationDate.Day, data.CalibrationDate.Year);
                UpdateProgress(pLastCalibrated, e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
            }
            return bNew;
        }

        /// <summary>
        /// Gate before a run, by tolerance checking and module age. Checking an already calibrated
        /// module asks to confirm overwriting and proceeds only on Yes. Not checking a new module
        /// refuses with a message. The other two combinations proceed without a prompt. The dialogs
        /// block the calling thread until closed.
        /// </summary>
        public bool CheckForValidSettings(bool bNew, bool bVerifyTolerance)
        {
            bool bRes = false;
            /* verify all passed... prompt for update */
            if (bVerifyTolerance == true && bNew == false)
            {
                // Any answer other than No proceeds.
                DialogResult pRes = SafeMessageBox("Existing calibration will be overwritten!!! " +
                    "Are you sure you want to continue? ",
                    "Overwriting Existing Calibration", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (pRes == System.Windows.Forms.DialogResult.No)
                {
                    UpdateProgress("Existing calibration would be overwritten", "Aborted", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                }
                else
                {
                    bRes = true;
                }
            }
            else if (bVerifyTolerance == false && bNew == true)
            {
                SafeMessageBox("New phoenix module detected.  Enable \"Verify Component Tolerance\" checkbox before continuing", "Verify Component " +
                    "Tolerances", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                UpdateProgress("New phoenix module should verify component tolerances", "Aborted", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                bRes = false;
            }
            else
            {
                // Both true (checking a new module) or both false (not checking a calibrated one).
                bRes = true;
            }

            return bRes;
        }

        /// <summary>
        /// Phoenix calibration run over every selected channel (index 0 to 11) and range. Each
        /// channel and range is connected; in calibrate mode eleven set points are sampled and
        /// checked against the source tolerance. Then up to three rounds of UpdateCalCoeff and
        /// VerifyCalibration, with optional linearization, run until one verifies; verify-only mode
        /// runs one verification per range. Afterwards it logs diagnostics, goes to standby and,
        /// after a clean calibration, asks to apply and collects a sign-off.
        /// </summary>
        public bool RunPhoenix(BackgroundWorker Worker, CALIBRATE_RUN_ARG Args)
        {
            int i, j, k;
            // Gain and offset per [channel, range], sized for 12 channels and 5 ranges.
            float[, ,] coefficients = new float[12, 5, 2];
            float[, ,] verificationMatrix = new float[12, 5, 2];
            // [range, channel, point] diagnostics filled by VerifyCalibration and printed by
            // LogVoltageSourceDiagnostics.
            VoltageSourceDiagnostics[, ,] vsDiagMatrix = new VoltageSourceDiagnostics[5, 12, NUMBER_OF_POINTS_TO_SAMPLE];
            // [point, channel] averages: the sampling loop fills them, UpdateCalCoeff fits them
            // and VerifyCalibration replaces them.
            double[,] calSamples = new double[NUMBER_OF_POINTS_TO_SAMPLE, 12];
            // Sized for the 221-point sweep that CheckLinearization uses with ePhoenixAM.
            double[,] linSamples = new double[AM_LINEARIZATION_POINTS_TO_SAMPLE, 12];
            double[] xpoints = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] samples = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] coeff = new double[2];
            double[,,] vsCoeffMatrix = new double[12, 5, 2];
            double setpoint;
            double[] SignalSamples;
            double sample_delta;
            double sample_range;
            int outliers;
            DateTime csStartTime;
            VerifyResults pVerifyResults = new VerifyResults();

            bool bVerifyError = false;
            // [range, point, channel, 0] pass flags written by VerifyCalibration.
            bool[, , ,] coefficientsVerified = new bool[5, NUMBER_OF_POINTS_TO_SAMPLE, 12, 1];

            // Start time for the elapsed-time line after the loops.
            csStartTime = DateTime.Now;
            // Checked before any hardware is prepared; a refusal returns false without standby.
            bool bNew = CheckIfNew();
            if (CheckForValidSettings(bNew, Args.bVerifyComponentTolerance) == false)
            {
                return false;
            }
            /* Calibration Loop - Read - Adjust - Read - Verify - Write */
            if (Args.bVerifyOnly == false)
            {
                UpdateProgress(string.Format("Preparing to calibrate on {0} at {1}", System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToLongTimeString()), "Preparing", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                // The calibrator is made operational before any voltage is set.
                if (!MyParent.VoltageSourceInterface.SetCalibratorOperational())
                {
                    UpdateProgress("Failed to set the voltage source operational", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }

                /* fetch the channels current coefficients */
                UpdateProgress("Reading coefficients...", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                // In calibrate mode the coefficients are read before PrepareForCalibration, so
                // they are the values in use before this run.
                if (!ReadCalibrationCoefficients(Args, coefficients))
                {
                    StandbyHardware();
                    return false;
                }

                /* If this is a factory calibration, set neutral values */
                if (!MyParent.CalibrationInterface.PrepareForCalibration(Args.bVerifyComponentTolerance))
                {
                    UpdateProgress("Failed to prepare Phoenix for calibration!", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }

                /* determine and remember if this is default or actual, as these values will be static */
                /* with respect to this run */
                if (Args.bVerifyComponentTolerance == true)
                {
                    // With tolerance checking, PrepareForCalibration(true) has run, and reading
                    // again replaces the values above as the starting point for the fit.
                    UpdateProgress("Reading default coefficients...", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                    if (!ReadCalibrationCoefficients(Args, coefficients))
                    {
                        StandbyHardware();
                        return false;
                    }
                }
            }
            else
            {
                // Verify-only order: source operational, prepare with false, then read the
                // coefficients the verification will use.
                if (!MyParent.VoltageSourceInterface.SetCalibratorOperational())
                {
                    UpdateProgress("Failed to set the voltage source operational", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }
                if (!MyParent.CalibrationInterface.PrepareForCalibration(false))
                {
                    UpdateProgress("Failed to prepare Phoenix for calibration!", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }

                /* fetch the channels current coefficients */
                UpdateProgress("Reading coefficients...", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                if (!ReadCalibrationCoefficients(Args, coefficients))
                {
                    StandbyHardware();
                    return false;
                }
            }

            /* initialize arrays to make sure nothing will be read as an outlier if there are not enough readings done */
            for (i = 0; i < NUMBER_OF_POINTS_TO_SAMPLE; i++)
            {
                // The arrays are freshly allocated and already zero and false, so this loop
                // restates those starting values for the first number_of_channels columns.
                for (j = 0; j < ProductionTest.number_of_channels; j++)
                {
                    calSamples[i, (j)] = 0;
                    for (k = 0; k < 5; k++)
                    {
                        coefficientsVerified[k, i, (j), 0] = false;
                    }
                }
            }


            // The channel loop runs over all 12 indices, so CalibrateThisChannelList needs at
            // least 12 entries.
            for (j = 0; j < 12; j++)
            {
                if (Worker.CancellationPending)
                {
                    StandbyHardware();
                    return false;
                }

                if (!Args.CalibrateThisChannelList[j].Equals(false))
                {
                    // Range loop with the same ALL and fifty-volt filter as
                    // ReadCalibrationCoefficients, so every range calibrated here has coefficients
                    // loaded.
                    for (i = 0; i < 5; i++)
                    {
                        if (Worker.CancellationPending)
                        {
                            StandbyHardware();
                            return false;
                        }

                        /* If a specific range is desired but this isn't it... keep looking */
                        if (Args.CalibrateThisRange != eCAL_RANGE.ALL &&
                            Args.CalibrateThisRange != (eCAL_RANGE)FullScaleVoltages[i])
                            continue;

                        /* Skip fifty volt range if not enabled */
                        if (Args.CalibrateThisRange == eCAL_RANGE.ALL &&
                            !Args.bAllowFiftyVoltRangeCalibration &&
                            FullScaleVoltages[i] == 50)
                            continue;

                        // Connects channel j on range i; each range of each channel is connected
                        // afresh.
                        if (MyParent.CalibrationInterface.SetMeasuringRangeAndConnectChannel(FullScaleVoltages[i], j) == false)
                        {
                            UpdateProgress(string.Format("Failed to set Range to {0} volts : Error code: {1} Error Data : {2}", FullScaleVoltages[i],
                                MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                                "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                            StandbyHardware();
                            return false;
                        }

                        // Verify-only skips the sweep and the fit and goes straight to the
                        // verification round.
                        if (Args.bVerifyOnly == false)
                        {
                            /* Ensure we have an accurate sample of the information we are trying to change */
                            UpdateProgress("Calculating new calibration coefficients...", "Calculating", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                            // Calibration sweep: each of the eleven set points is applied, read,
                            // logged, checked against the source tolerance and screened for
                            // outliers before the fit.
                            for (k = 0; k < NUMBER_OF_POINTS_TO_SAMPLE; k++)
                            {
                                if (Worker.CancellationPending)
                                {
                                    StandbyHardware();
                                    return false;
                                }

                                // Always the ePhoenixAM set points, matching the default CalType
                                // that UpdateCalCoeff receives below.
                                setpoint = Math.Round(GetCalculationSetPoint(i, k, eCalType.ePhoenixAM), 2);
                                // A failed source command is only logged; the loop goes on to read
                                // the board.
                                if (MyParent.VoltageSourceInterface.SetDCVoltage(setpoint, 1000) == false)
                                {
                                    UpdateProgress(string.Format("Failed to set voltage source to {0} volts", setpoint),
                                        "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                }

                                /* measure cal samples */
                                if (!ReadADCSamples(j, out SignalSamples))
                                {
                                    StandbyHardware();
                                    return false;
                                }
                                calSamples[k, (j)] = Statistics.GetAverage(SignalSamples);

                                // Header lines go out once per channel and range, before the first
                                // data row.
                                if (k == 0)
                                {
                                    UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
                                    UpdateDiagnostic("Diagnostic data for calculations of new coefficents");
                                    UpdateDiagnostic("range,channel,Vcalibrator,Vaverage,Vsamples...");
                                }
                                string pstrSamples = string.Format("{0},{1},{2},{3}", FullScaleVoltages[i], j + 1, setpoint, calSamples[k, (j)]);
                                foreach (double x in SignalSamples)
                                {
                                    pstrSamples += string.Format(",{0}", x);
                                }
                                UpdateDiagnostic(pstrSamples);

                                /* determine if we are within target accuracy */
                                /* target accuracy - e.g. for 1v at 1%, sample_range = .01 */
                                sample_range = fabs((double)(Args.SourceVoltageVerificationTolerance * FullScaleVoltages[i]));
                                {
                                    /* round to four decimal places and remove some noise in the measurement */
                                    sample_range = Math.Round(sample_range, 4);

                                    // Source check: the board, still on its old or default
                                    // coefficients, must read within
                                    // SourceVoltageVerificationTolerance·FS of the set point. For
                                    // example, 0.005 on the 10 V range allows 0.05 V, so reading
                                    // 5.06 V at a 5 V set point fails.
                                    sample_delta = (calSamples[k, (j)]) - setpoint;
                                    if (fabs(Math.Round(sample_delta, 4)) <= sample_range)
                                    {
                                        UpdateProgress(string.Format("Source voltage [{0} volts] verification of Channel {1} Range {2} +/-{3}% " +
                                            "[Threshold = {4:G4} volts] [Vavg = {5:G4} volts] [%FullScale = {6:P3}]", setpoint, j+1,
                                            FullScaleVoltages[i], Args.SourceVoltageVerificationTolerance * 100.0, sample_range,
                                            calSamples[k, j], sample_delta / FullScaleVoltages[i]),
                                            e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                    }
                                    else
                                    {
                                        // Any point outside the source tolerance ends the whole
                                        // run, regardless of bStopOnError.
                                        UpdateProgress(string.Format("Source voltage [{0} volts] verification of Channel {1} Range {2} FAILED +/-{3}% " +
                                            " [Threshold = {4:G4} volts] [Vavg = {5:G4} volts] [%FullScale = {6:P3}]", setpoint,
                                            j+1, FullScaleVoltages[i], Args.SourceVoltageVerificationTolerance * 100.0, sample_range,
                                            calSamples[k, j], sample_delta / FullScaleVoltages[i]),
                                            e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                        StandbyHardware();
                                        return false;
                                    }
                                }

                                /* check the signal sigma to make sure there are no outliers */
                                outliers = Statistics.CountOutliersBeyondOneSigma(calSamples[k, j], SignalSamples);
                                // Here outliers are counted around the average of the readings.
                                if (outliers == 0)
                                {
                                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6}]",
                                        j + 1, FullScaleVoltages[i], setpoint, calSamples[k, (j)], Statistics.GetMaxValue(SignalSamples),
                                        Statistics.GetMinValue(SignalSamples), Statistics.GetStdDev(SignalSamples)), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                }
                                else
                                {
                                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6} WARNING {7} Outliers detected]",
                                        j + 1, FullScaleVoltages[i], setpoint, calSamples[k, (j)], Statistics.GetMaxValue(SignalSamples),
                                        Statistics.GetMinValue(SignalSamples), Statistics.GetStdDev(SignalSamples), outliers), e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                                    if (Args.bStopOnWarning)
                                    {
                                        StandbyHardware();
                                        return false;
                                    }
                                }
                            }
                        }
                        // Up to three rounds per range. In calibrate mode each later round refits
                        // the readings of the previous verification, so corrections build on the
                        // coefficients now on the board. Verify-only runs a single round whatever
                        // the outcome.
                        for (k = 0; k < 3; k++)
                        {
                            if (Args.bVerifyOnly == false)
                            {
                                /* Calculate new calibration constants */
                                if (!UpdateCalCoeff(j, i, ref coefficients, ref calSamples))
                                    return false;
                            }
                            // lastIter is true on the third round and in verify-only runs. Out-of-range
                            // points on earlier rounds are therefore logged at normal level.
                            bool lastIter = ((k < 2) && (Args.bVerifyOnly == false )) ? false : true;

                            // When enabled, the sweep runs before the verification in every round.
                            if (Args.bCheckLinearization)
                            {
                                CheckLinearization(Worker, Args, lastIter, j, i, ref linSamples, eCalType.ePhoenixAM);
                            }

                            /* verify calibration */
                            if (VerifyCalibration(Worker, Args, lastIter, j, i, ref calSamples, ref coefficientsVerified, ref vsDiagMatrix, ref pVerifyResults, eCalType.ePhoenixAM))
                            {
                                /* If verification was successful, log it */
                                UpdateProgress(string.Empty, string.Empty, string.Format("{0},{1},{2},{3:P3},{4:F2},{5:F6},{6:F2},{7:F2}",
                                    j + 1, FullScaleVoltages[i], "Passed", pVerifyResults.MaxErrPercentage,
                                    pVerifyResults.TargetVolts, pVerifyResults.ActualVolts, coefficients[j, i, 0], coefficients[j, i, 1]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                // A verified range ends the rounds.
                                break;
                            }
                            else if (!Args.bVerifyOnly)
                            {
                                // A third failed round in calibrate mode ends the whole run.
                                if (k == 2)
                                {
                                    UpdateProgress(string.Format("Output voltage verification of Channel {0} Range {1} out of range... maximum iterations exceeded. Calibration has failed!!!", j + 1,
                                        FullScaleVoltages[i]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                    StandbyHardware();
                                    return false;
                                }
                                UpdateProgress(string.Format("Output voltage verification out of range... trying another iteration"), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                            }
                            else
                            {
                                // In verify-only mode a failed range is logged as a Failed row.
                                // The run ends at once if bStopOnError is set; otherwise the
                                // failure is remembered and the next range is checked.
                                UpdateProgress(string.Empty, string.Empty, string.Format("{0},{1},{2},{3:P3},{4:F2},{5:F6},{6:F2},{7:F2}",
                                    j + 1, FullScaleVoltages[i], "Failed", pVerifyResults.MaxErrPercentage,
                                    pVerifyResults.TargetVolts, pVerifyResults.ActualVolts, coefficients[j, i, 0], coefficients[j, i, 1]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                if (Args.bStopOnError)
                                {
                                    return false;
                                }
                                bVerifyError = true;
                                break;
                            }
                        }
                        // Source back to 0 V and a 1 s pause after each range, whatever its
                        // verification outcome.
                        MyParent.VoltageSourceInterface.SetDCVoltage(0, 1000);
                        Thread.Sleep(1000);
                    }
                }
            }
            UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
            // Reached only when the loops completed; early returns skip this log.
            LogVoltageSourceDiagnostics(Args, vsDiagMatrix);
            /* Standby the stuff we only need while calibrating */
            StandbyHardware();
            // Elapsed time shown as hours, minutes and seconds; the Hours component leaves out
            // whole days.
            TimeSpan pCalibrationLength = DateTime.Now - csStartTime;

            // Stays true; the revert path, a declined sign-off and the passed verify-only case end
            // with it.
            bool bRes = true;
            #region Apply new coefficients
            /* Apply new coefficients */
            if (!bVerifyError && !Args.bVerifyOnly)
            {
                UpdateProgress(string.Format("Calibration passed verification on {0} at {1} completed in {2}h:{3}m:{4}s"
                    , DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                    pCalibrationLength.Hours, pCalibrationLength.Minutes, pCalibrationLength.Seconds), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);

                DialogResult pRes1;
                // Without commit permission the answer is forced to No, which takes the revert
                // path.
                if (Args.bAllowCommitOfCoefficients)
                {
                    pRes1 = SafeMessageBox("Verification of the calibration coefficients succeeded, would you like to apply the new coefficients?",
                        "Calibration Passed Verification", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else
                {
                    UpdateProgress("Committing calibration coefficients NOT allowed on", e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                    pRes1 = System.Windows.Forms.DialogResult.No;
                }
                // Revert means nothing is applied: ApplyCoefficients with true makes no calls and
                // returns true, and this method then ends with true without a sign-off.
                bool RevertToDefault = (pRes1 == System.Windows.Forms.DialogResult.No) ? true : false;
                if(!RevertToDefault)
                {
                    UpdateProgress(string.Format("Applying new calibration coefficients on {0} at {1}",
                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Applying", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                }
                else
                {
                    UpdateProgress(string.Format("Reverting calibration coefficients on {0} at {1}",
                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Reverting", e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                }
                // Applies per channel, only after every range has verified.
                if (ApplyCoefficients(RevertToDefault, Args))
                {
                    if (!RevertToDefault)
                    {
                        CalibrationVerifiedForm pNewForm = new CalibrationVerifiedForm();
                        SafeShowDialog(pNewForm);
                        // Only Yes writes the sign-off and stores the changes; any other result
                        // skips both, and the method still ends with true.
                        if (pNewForm.DialogResult == DialogResult.Yes)
                        {
                            CALIBRATION_INFO_DATA pNewData = pNewForm.CalibrationInfoData;
                            /* write the signoff in the phoenix */
                            if (MyParent.CalibrationInterface.WriteCalibrationSignoff(pNewData))
                            {
                                UpdateProgress(string.Format("Writing calibration signoff on {0} by {1}",
                                    pNewForm.CalibrationLongDateString, pNewForm.CalibratorInitials), "Signoff", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                /* calibration complete */
                                if (MyParent.CalibrationInterface.UpdateCalibrationChanges(Args.bReboot))
                                {
                                    UpdateProgress(string.Format("Updated calibration changes on {0} at {1}",
                                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                }
                                else
                                {
                                    UpdateProgress(string.Format("Error updating calibration changes on {0} at {1} : Error code: {2} Error Data : {3}",
                                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                                        MyParent.CalibrationInterface.LastParseErrorMessage), "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                    return false;
                                }
                                // True is returned once the sign-off is written and the changes stored.
                                return true;
                            }
                            else
                            {
                                UpdateProgress(string.Format("Error writing calibration signoff on {0} at {1} : Error code: {2} Error Data : {3}",
                                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                                    MyParent.CalibrationInterface.LastParseErrorMessage), "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Reached when ApplyCalibrationCoefficients failed for a channel; the message
                    // carries the last parse error code and message.
                    string pStrUpdate;
                    if (!RevertToDefault)
                    {
                        pStrUpdate = string.Format("Error applying calibration! on {0} at {1} : Error code: {2} Error Data : {3}",
                            DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                            MyParent.CalibrationInterface.LastParseErrorMessage);
                    }
                    else
                    {
                        pStrUpdate = string.Format("Error reverting calibration! on {0} at {1} : Error code: {2} Error Data : {3}",
                            DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                            MyParent.CalibrationInterface.LastParseErrorMessage);
                    }

                    /* received an error */
                    UpdateProgress(pStrUpdate, "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    return false;
                }
            }
            #endregion
            #region Verification only use case
            else if (!bVerifyError)
            {
                // Verify-only run with every range in tolerance; the message box blocks until
                // acknowledged.
                UpdateProgress(string.Format("Calibration passed verification on {0} at {1} completed in {2}h:{3}m:{4}s", System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToLongTimeString(),
                    pCalibrationLength.Hours, pCalibrationLength.Minutes, pCalibrationLength.Seconds), "Verification Passed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                SafeMessageBox("Verification of the calibration coefficients passed.", "Verification Passed", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            #endregion
            #region Verification failed use case
            else
            {
                // Reached when a verify-only run recorded a failure without stopping.
                SafeMessageBox("Verification of the calibration coefficients failed.", "Calibration Failed Verification", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                UpdateProgress(string.Format("Calibration failed verification! on {0} at {1}",
                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Verification Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                return false;
            }
            #endregion
            return bRes;
        }

        /// <summary>
        /// Calibration run for the Falcon-family boards selected by uiBoardType. Unlike RunPhoenix,
        /// it keeps a copy of the default coefficients and nulls each channel and range with a
        /// board-specific zeroing routine. It checks that result against the rails and the
        /// defaults, skips the fit when the sweep is already within half the output tolerance, and
        /// makes one update and verification pass per range. On decline it stores the reverted
        /// state.
        /// </summary>
        public bool RunFalcon(BackgroundWorker Worker, CALIBRATE_RUN_ARG Args)
        {
            int i, j, k;
            float[, ,] coefficients = new float[12, 5, 2];
            // Coefficients read after PrepareForCalibration. The initial check compares the
            // zeroing results against them, and with tolerance checking they also replace the
            // working set.
            float[, ,] defaultCoefficientds = new float[12, 5, 2];
            float[, ,] verificationMatrix = new float[12, 5, 2];
            double[,] calSamples = new double[NUMBER_OF_POINTS_TO_SAMPLE, 12];
            double[,] linSamples = new double[C3_LINEARIZATION_POINTS_TO_SAMPLE, 12];
            double[] xpoints = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] samples = new double[NUMBER_OF_POINTS_TO_SAMPLE];
            double[] coeff = new double[2];
            VoltageSourceDiagnostics[, ,] vsDiagMatrix = new VoltageSourceDiagnostics[5, 12, NUMBER_OF_POINTS_TO_SAMPLE];
            bool bVerifyError = false;
            bool[, , ,] coefficientsVerified = new bool[5, NUMBER_OF_POINTS_TO_SAMPLE, 12, 1];

            DateTime csStartTime;

            double setpoint;
            double[] SignalSamples;
            double sample_delta;
            double sample_range;

            int outliers;

            // Shared by every range: the skip check and VerifyCalibration write into it, and each
            // Passed or Failed row reads it.
            VerifyResults pVerifyResults = new VerifyResults();

            csStartTime = DateTime.Now;

            bool bNew = CheckIfNew();
            if (CheckForValidSettings(bNew, Args.bVerifyComponentTolerance) == false)
            {
                return false;
            }

            /* Calibration Loop - Read - Adjust - Read - Verify - Write */
            if (Args.bVerifyOnly == false)
            {
                UpdateProgress(string.Format("Preparing to calibrate on {0} at {1}",
                    System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToLongTimeString()), "Preparing", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                if (!MyParent.VoltageSourceInterface.SetCalibratorOperational())
                {
                    UpdateProgress("Failed to set the voltage source operational", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }

                /* fetch the channels current coefficients */
                UpdateProgress("Reading coefficients...", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                // Values in use before this run; they are copied into defaultCoefficientds before
                // the second read overwrites that array with post-preparation values.
                if (!ReadCalibrationCoefficients(Args, coefficients))
                {
                    StandbyHardware();
                    return false;
                }

                /* If this is a factory calibration, set neutral values */
                CopyCalibrationCoefficients(coefficients, defaultCoefficientds);

                if (!Cal.PrepareForCalibration(Args.bVerifyComponentTolerance))
                {
                    // Error code 202 gets a message asking for the identity to be set; other codes
                    // get the generic one.
                    if(MyParent.CalibrationInterface.LastParseErrorCode == 202)
                    {
                        UpdateProgress("FAILED!  Please set C3-VI Identity before continuing", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    }
                    else
                    {
                        UpdateProgress("Failed to prepare Phoenix for calibration!", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    }
                    StandbyHardware();
                    return false;
                }

                /* determine and remember if this is default or actual, as these values will be static */
                /* with respect to this run */
                UpdateProgress("Reading default coefficients...", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                // Read after PrepareForCalibration, so these are the values it left on the board.
                if (!ReadCalibrationCoefficients(Args, defaultCoefficientds))
                {
                    StandbyHardware();
                    return false;
                }

                // With tolerance checking, the run starts from those post-preparation values
                // instead of the ones read before.
                if (Args.bVerifyComponentTolerance == true)
                {
                    CopyCalibrationCoefficients(defaultCoefficientds, coefficients);
                }
            }
            else
            {
                // Verify-only mirrors RunPhoenix: operational, prepare with false, then read.
                if (!Volts.SetCalibratorOperational())
                {
                    UpdateProgress("Failed to set the voltage source operational", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }
                if (!Cal.PrepareForCalibration(false))
                {
                    UpdateProgress("Failed to prepare Phoenix for calibration!", "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    StandbyHardware();
                    return false;
                }

                /* fetch the channels current coefficients */
                UpdateProgress("Reading coefficients...", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                if (!ReadCalibrationCoefficients(Args, coefficients))
                {
                    StandbyHardware();
                    return false;
                }
            }

            // CalType steers the set points, the linearization length, the per-type range filter
            // and the offset conversion in UpdateCalCoeff.
            eCalType CalType = eCalType.eFalconMain;
            funcInitChannel initFunction = ZeroFalconChannel;

            // Board types 10, 20 and 30 choose the set-point variant and the zeroing routine. Any
            // other value keeps eFalconMain with its zeroing routine.
            switch (Args.uiBoardType)
            {
                case 10:
                    CalType = eCalType.eFalconMain;
                    initFunction = ZeroFalconChannel;
                    break;
                case 20:
                    CalType = eCalType.eFalconLeia;
                    initFunction = ZeroLeiaChannel;
                    break;
                // Board type 30 maps to ePhoenixAM2_High_Speed, which takes the plain ±FS end
                // points and the Phoenix AM offset conversion but the 191-point sweep.
                case 30:
                    CalType = eCalType.ePhoenixAM2_High_Speed;
                    initFunction = ZeroSpanAM2Channel;
                    break;
            }

            /* initialize arrays to make sure nothing will be read as an outlier if there are not enough readings done */
            for (i = 0; i < NUMBER_OF_POINTS_TO_SAMPLE; i++)
            {
                // Restates the zero starting values of the fresh arrays, as in RunPhoenix.
                for (j = 0; j < ProductionTest.number_of_channels; j++)
                {
                    calSamples[i, (j)] = 0;
                    for (k = 0; k < 5; k++)
                    {
                        coefficientsVerified[k, i, (j), 0] = false;
                    }
                }
            }


            // Unlike RunPhoenix, this loop stops at number_of_channels.
            for (j = 0; j < ProductionTest.number_of_channels; j++)
            {
                if (Worker.CancellationPending)
                {
                    StandbyHardware();
                    return false;
                }

                if (!Args.CalibrateThisChannelList[j].Equals(false))
                {
                    // Ranges 0 to 4; a specific range request matches through the enum-to-volts
                    // cast.
                    for (i = 0; i < 5; i++)
                    {
                        if (Worker.CancellationPending)
                        {
                            StandbyHardware();
                            return false;
                        }

                        /* If a specific range is desired but this isn't it... keep looking */
                        if (Args.CalibrateThisRange != eCAL_RANGE.ALL &&
                            Args.CalibrateThisRange != (eCAL_RANGE)FullScaleVoltages[i])
                            continue;

                        // Under ALL the range filter depends on the type: Falcon main calibrates
                        // only 10 V, Leia skips 2 V and 50 V, and every other type skips 50 V.
                        // bAllowFiftyVoltRangeCalibration is not consulted here, and a specific
                        // range request passes whatever the type.
                        if (Args.CalibrateThisRange == eCAL_RANGE.ALL)
                        {
                            switch (CalType)
                            {
                                case eCalType.eFalconMain:
                                    if (FullScaleVoltages[i] != 10)
                                        continue;
                                    break;
                                case eCalType.eFalconLeia:
                                    if (FullScaleVoltages[i] == 2 || FullScaleVoltages[i] == 50)
                                        continue;
                                    break;
                                default:
                                    if (FullScaleVoltages[i] == 50)
                                        continue;
                                    break;
                            }
                        }

                        if (Cal.SetMeasuringRangeAndConnectChannel(FullScaleVoltages[i], j) == false)
                        {
                            UpdateProgress(string.Format("Failed to set Range to {0} volts : Error code: {1} Error Data : {2}", FullScaleVoltages[i],
                                MyParent.CalibrationInterface.LastParseErrorCode, MyParent.CalibrationInterface.LastParseErrorMessage),
                                "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                            StandbyHardware();
                            return false;
                        }

                        // Input at 0 V before zeroing; ZeroFalconChannel's first reading is taken
                        // at this input. A failed command is only logged.
                        if (Volts.SetDCVoltage(0, 1000) == false)
                        {
                            UpdateProgress(string.Format("Failed to set voltage source to {0} volts", 0),
                                "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                        }

                        if (Args.bVerifyOnly == false)
                        {
                            /* Process initial offset */
                            UpdateProgress("Initial Calibration...", "Initializing", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                            // Seeding the rails with ±FS makes the offset check pass with zero
                            // difference for a routine that does not measure them, such as
                            // ZeroFalconChannel.
                            dMaxOffsetVoltage = FullScaleVoltages[i];
                            dMinOffsetVoltage = -dMaxOffsetVoltage;
                            // Runs the zeroing routine picked by board type. It writes
                            // coefficients to the board and may leave the source at the span
                            // voltage.
                            if (initFunction(Worker, j, i, coefficients) == false)
                            {
                                StandbyHardware();
                                return false;
                            }

                            float fGain, fOffset;

                            /* fetch the channels current coefficients */
                            if (ReadCalibrationCoefficients(j, i, out fGain, out fOffset) == true)
                            {
                                // The array now holds what the zeroing routine wrote, read back
                                // from the board.
                                coefficients[j, i, 0] = fGain;
                                coefficients[j, i, 1] = fOffset;

                                // SourceVoltageVerificationTolerance is a fraction, turned here
                                // into a percent to match the differences below; e.g. 0.01 gives
                                // 1.
                                double Tolerance = Args.SourceVoltageVerificationTolerance * 100;
                                double vOffset = (double)defaultCoefficientds[j, i, 1];
                                double vGain = (double)defaultCoefficientds[j, i, 0];
                                // Percent change of the new offset from the default. Example:
                                // default 1000 and new 1015 give 1.5, which fails a 1 percent
                                // tolerance.
                                double difference = ((fOffset - vOffset) / vOffset) * 100.0;
                                double diff = Math.Round(fabs(difference), 2);
                                double gainDiff;
                                // The same for gain, reusing difference; e.g. default 1.0 and new
                                // 1.02 give 2.
                                difference = ((fGain - vGain) / vGain) * 100.0;
                                gainDiff = Math.Round(fabs(difference), 2);

                                e_OUTPUT_HIGHLIGHT_LEVEL pLevel = e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL;
                                // Rail check: each rail must be within 0.25 V of ±FS. Example on
                                // the 10 V range: a max rail of 9.8 V passes (0.2) and 9.7 V fails
                                // (0.3). A failure here always ends the run.
                                if (Math.Abs(FullScaleVoltages[i] - dMaxOffsetVoltage) > MAX_OFFSET_VOLTAGE ||
                                    Math.Abs(-FullScaleVoltages[i] - dMinOffsetVoltage) > MAX_OFFSET_VOLTAGE)
                                {
                                    pLevel = e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR;
                                }
                                UpdateProgress(string.Format("Offset Check for Channel {0} Range {1} +/-{2:G2}Vdc [MaxV={3:F3}Vdc MinV={4:F3}Vdc]",
                                    j + 1, FullScaleVoltages[i], MAX_OFFSET_VOLTAGE, dMaxOffsetVoltage, dMinOffsetVoltage),
                                    pLevel);
                                
                                if (pLevel == e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR)
                                {
                                    StandbyHardware();
                                    return false;
                                }
                                
                                pLevel = e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL;
                                // A difference over tolerance ends the run when component
                                // tolerances are checked; otherwise the line is a warning and the
                                // run goes on.
                                if (diff > Tolerance || gainDiff > Tolerance)
                                {
                                    /* Only considered error/warning if we are verifying component tolerances */
                                    pLevel = (Args.bVerifyComponentTolerance == true ?
                                    e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR : e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                                }
                                UpdateProgress(string.Format("Initial Verification of Channel {0} Range {1} +/-{2:G2}% Offset [%Diff = {3:G2}] Gain [%Diff = {4:G2}]",
                                        j + 1, FullScaleVoltages[i], Tolerance, diff, gainDiff ),
                                        pLevel);
                                if (pLevel == e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR)
                                {
                                    StandbyHardware();
                                    return false;
                                }
                            }
                            else
                            {
                                StandbyHardware();
                                return false;
                            }
                        }

                        // Set when the post-zeroing sweep is already close enough that the fit and
                        // the verification are skipped.
                        bool skipCalibration = false;
                        if (Args.bVerifyOnly == false)
                        {
                            /* Ensure we have an accurate sample of the information we are trying to change */
                            UpdateProgress("Calculating new calibration coefficients...", "Calculating", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                            // Largest in-tolerance delta of this range's sweep, signed; any
                            // out-of-tolerance point ends the run first.
                            double maxError = 0;
                            for (k = 0; k < NUMBER_OF_POINTS_TO_SAMPLE; k++)
                            {
                                if (Worker.CancellationPending)
                                {
                                    StandbyHardware();
                                    return false;
                                }

                                // Set points follow CalType, the same type UpdateCalCoeff receives
                                // below.
                                setpoint = Math.Round(GetCalculationSetPoint(i, k, CalType), 2);
                                CalibratorVoltage = setpoint;
                                // This sweep passes 0 as the second argument where the other calls
                                // pass 1000; a failed command is only logged.
                                if (Volts.SetDCVoltage(setpoint, 0) == false)
                                {
                                    UpdateProgress(string.Format("Failed to set voltage source to {0} volts", setpoint),
                                        "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                }

                                if (!ReadADCSamples(j, out SignalSamples))
                                {
                                    StandbyHardware();
                                    return false;
                                }

                                calSamples[k, j] = Statistics.GetAverage(SignalSamples);

                                if (k == 0)
                                {
                                    UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
                                    UpdateDiagnostic("Diagnostic data for calculations of new coefficents");
                                    UpdateDiagnostic("range,channel,Vcalibrator,Vaverage,Vsamples...");
                                }
                                string pSamples = string.Format("{0},{1},{2},{3}", FullScaleVoltages[i], j + 1, setpoint, calSamples[k, j]);
                                foreach (double x in SignalSamples)
                                {
                                    pSamples += string.Format(",{0}", x);
                                }
                                UpdateDiagnostic(pSamples);

                                /* determine if we are within target accuracy */
                                /* target accuracy - e.g. for 1v at 1%, sample_range = .01 */
                                sample_range = fabs((double)(Args.SourceVoltageVerificationTolerance * FullScaleVoltages[i]));
                                {
                                    /* round to four decimal places and remove some noise in the measurement */
                                    sample_range = Math.Round(sample_range, 4);
                                    sample_delta = calSamples[k, j] - setpoint;
                                    if (fabs(Math.Round(sample_delta, 4)) <= sample_range)
                                    {
                                        UpdateProgress(string.Format("Source voltage [{0} volts] verification of Channel {1} Range {2} +/-{3}% " +
                                            "[Threshold = {4:G4} volts] [Vavg = {5:G4} volts] [%FullScale = {6:P3}]", setpoint, j+1,
                                            FullScaleVoltages[i], Args.SourceVoltageVerificationTolerance * 100.0, sample_range,
                                            calSamples[k, j], sample_delta / FullScaleVoltages[i]),
                                            e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                        // Keeps the largest |delta| and records it in
                                        // pVerifyResults as a fraction of FS with its set point
                                        // and reading, for the skip decision and the Passed row.
                                        if (fabs(sample_delta) > fabs(maxError))
                                        {
                                            maxError = sample_delta;
                                            pVerifyResults.MaxErrPercentage = maxError / FullScaleVoltages[i];
                                            pVerifyResults.TargetVolts = CalibratorVoltage;
                                            pVerifyResults.ActualVolts = calSamples[k, j];
                                        }
                                    }
                                    else
                                    {
                                        UpdateProgress(string.Format("Source voltage [{0} volts] verification of Channel {1} Range {2} FAILED +/-{3}% " +
                                            " [Threshold = {4:G4} volts] [Vavg = {5:G4} volts] [%FullScale = {6:P3}]", setpoint,
                                            j+1, FullScaleVoltages[i], Args.SourceVoltageVerificationTolerance * 100.0, sample_range,
                                            calSamples[k, j], sample_delta / FullScaleVoltages[i]),
                                            e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                        StandbyHardware();
                                        return false;
                                    }
                                }

                                /* check the signal sigma to make sure there are no outliers */
                                outliers = Statistics.CountOutliersBeyondOneSigma(calSamples[k, j], SignalSamples);
                                if (outliers == 0)
                                {
                                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6}]",
                                        j + 1, FullScaleVoltages[i], setpoint, calSamples[k, j], Statistics.GetMaxValue(SignalSamples),
                                        Statistics.GetMinValue(SignalSamples), Statistics.GetStdDev(SignalSamples)), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                }
                                else
                                {
                                    UpdateProgress(string.Format("Sampling Channel {0} Range {1} Vcalibrator {2} volts [Vphoenix {3:G6} volts : Vmax {4:G6} volts : Vmin {5:G6} volts : Vsigma {6:G6} WARNING {7} Outliers detected]",
                                        j + 1, FullScaleVoltages[i], setpoint, calSamples[k, j], Statistics.GetMaxValue(SignalSamples),
                                        Statistics.GetMinValue(SignalSamples), Statistics.GetStdDev(SignalSamples), outliers), e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                                    if (Args.bStopOnWarning)
                                    {
                                        StandbyHardware();
                                        return false;
                                    }
                                }
                            }
                            // The skip limit is half the output tolerance. Example: 0.002 on the 5
                            // V range gives 0.005 V, so a worst delta of 0.004 V skips the update
                            // and the verification.
                            sample_range = (double)(0.5 * (double)fabs(Args.OutputVoltageVerificationTolerance * FullScaleVoltages[i]));
                            if (fabs(maxError) <= sample_range)
                            {
                                // A skipped range is logged as Passed with the sweep's worst error
                                // and the coefficients the zeroing routine wrote.
                                skipCalibration = true;
                                UpdateProgress(string.Format("Skipping Coefficent Update for Channel {0} Range {1} Initial values within [%FullScale = {2:P3}]", j + 1, FullScaleVoltages[i], pVerifyResults.MaxErrPercentage), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                UpdateProgress(string.Empty, string.Empty, string.Format("{0},{1},{2},{3:P3},{4:F2},{5:F6},{6:F2},{7:F2}",
                                    j + 1, FullScaleVoltages[i], "Passed", pVerifyResults.MaxErrPercentage,
                                    pVerifyResults.TargetVolts, pVerifyResults.ActualVolts, coefficients[j, i, 0], coefficients[j, i, 1]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                            }
                            else
                            {
                                // A single update; unlike RunPhoenix there is no further round
                                // after a failed verification.
                                if (!UpdateCalCoeff(j, i, ref coefficients, ref calSamples, CalType))
                                    return false;
                            }
                        }

                        if (Args.bCheckLinearization)
                        {
                            // Runs even for a skipped range, sweeping with the coefficients
                            // currently on the board.
                            CheckLinearization(Worker, Args, (!Args.bVerifyOnly), j, i, ref linSamples, CalType);
                        }
                        
                        // Verification runs only for ranges not skipped; verify-only runs skip
                        // none. Calibrate runs pass true, so an out-of-tolerance point is an
                        // error; verify-only runs pass false and such points log at normal level.
                        if (skipCalibration == false)
                        {
                            /* verify calibration */
                            if (VerifyCalibration(Worker, Args, (!Args.bVerifyOnly), j, i, ref calSamples, ref coefficientsVerified, ref vsDiagMatrix, ref pVerifyResults, CalType))
                            {
                                /* If verification was successful, log it */
                                UpdateProgress(string.Empty, string.Empty, string.Format("{0},{1},{2},{3:P3},{4:F2},{5:F6},{6:F2},{7:F2}",
                                    j + 1, FullScaleVoltages[i], "Passed", pVerifyResults.MaxErrPercentage,
                                    pVerifyResults.TargetVolts, pVerifyResults.ActualVolts, coefficients[j, i, 0], coefficients[j, i, 1]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                            }
                            else
                            {
                                /* If verification failed, log it, and if it is set, stop, else continue */
                                UpdateProgress(string.Empty, string.Empty, string.Format("{0},{1},{2},{3:P3},{4:F2},{5:F6},{6:F2},{7:F2}",
                                    j + 1, FullScaleVoltages[i], "Failed", pVerifyResults.MaxErrPercentage,
                                    pVerifyResults.TargetVolts, pVerifyResults.ActualVolts, coefficients[j, i, 0], coefficients[j, i, 1]), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                if (Args.bStopOnError)
                                {
                                    StandbyHardware();
                                    return false;
                                }
                                bVerifyError = true;
                                // The break leaves the range loop, so the channel's remaining
                                // ranges, and this range's 0 V reset and pause, are skipped and
                                // the next channel starts.
                                break;
                            }
                        }
                        // Source to 0 V and a 1 s pause after each range that did not break out.
                        Volts.SetDCVoltage(0, 1000);
                        Thread.Sleep(1000);
                    }
                }
            }
            UpdateDiagnostic("--------------------------------------------------------------------------------------------------------------");
            LogVoltageSourceDiagnostics(Args, vsDiagMatrix);
            /* Standby the stuff we only need while calibrating */
            StandbyHardware();
            TimeSpan pCalibrationLength = DateTime.Now - csStartTime;

            
            #region Apply new coefficients
            /* Apply new coefficients */
            if (!bVerifyError && !Args.bVerifyOnly)
            {
                // StandbyHardware has already called StopCalibration through
                // MyParent.CalibrationInterface; this repeats it through the cached interface.
                Cal.StopCalibration();
                UpdateProgress(string.Format("Calibration passed verification on {0} at {1} completed in {2}h:{3}m:{4}s",
                    System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToLongTimeString(),
                    pCalibrationLength.Hours, pCalibrationLength.Minutes, pCalibrationLength.Seconds), e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                DialogResult pRes1;
                if (Args.bAllowCommitOfCoefficients)
                {
                    pRes1 = SafeMessageBox("Verification of the calibration coefficients succeeded, would you like to apply the new coefficients?",
                        "Calibration Passed Verification", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else
                {
                    UpdateProgress("Committing calibration coefficients NOT allowed on", e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                    pRes1 = System.Windows.Forms.DialogResult.No;
                }
                /*Revert to Factory Defaults if user does not approve calibration */
                bool RevertToDefault = (pRes1 == System.Windows.Forms.DialogResult.No) ? true : false;
                if (!RevertToDefault)
                {
                    UpdateProgress(string.Format("Applying new calibration coefficients on {0} at {1}",
                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Applying", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                }
                else
                {
                    UpdateProgress(string.Format("Reverting calibration coefficients on {0} at {1}",
                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Reverting", e_OUTPUT_HIGHLIGHT_LEVEL.LevelWARNING);
                }
                // ApplyCoefficients with revert set makes no calls and returns true, so the revert
                // path always reaches the branch below that stores the state without a sign-off.
                if (ApplyCoefficients(RevertToDefault, Args))
                {
                    if (!RevertToDefault)
                    {
                        // Sign-off as in RunPhoenix; any dialog result other than Yes skips the
                        // sign-off and storing, and the method returns true.
                        CalibrationVerifiedForm pNewForm = new CalibrationVerifiedForm();
                        SafeShowDialog(pNewForm);
                        if (pNewForm.DialogResult == DialogResult.Yes)
                        {
                            CALIBRATION_INFO_DATA pNewData = pNewForm.CalibrationInfoData;
                            /* write the signoff in the phoenix */
                            if (MyParent.CalibrationInterface.WriteCalibrationSignoff(pNewData))
                            {
                                UpdateProgress(string.Format("Writing calibration signoff on {0} by {1}",
                                    pNewForm.CalibrationLongDateString, pNewForm.CalibratorInitials), "Signoff", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                /* calibration complete */
                                if (MyParent.CalibrationInterface.UpdateCalibrationChanges(Args.bReboot))
                                {
                                    UpdateProgress(string.Format("Updated calibration changes on {0} at {1}",
                                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                                }
                                else
                                {
                                    UpdateProgress(string.Format("Error updating calibration changes on {0} at {1} : Error code: {2} Error Data : {3}",
                                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                                        MyParent.CalibrationInterface.LastParseErrorMessage), "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                    return false;
                                }
                                return true;
                            }
                            else
                            {
                                UpdateProgress(string.Format("Error writing calibration signoff on {0} at {1} : Error code: {2} Error Data : {3}",
                                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                                    MyParent.CalibrationInterface.LastParseErrorMessage), "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        /* revert to previous values!!! do not update the phoenix Signoff static data! */
                        if (MyParent.CalibrationInterface.UpdateCalibrationChanges(false))
                        {
                            // Logged only when storing the reverted state succeeded; the method
                            // ends with true either way.
                            UpdateProgress(string.Format("Reverted calibration changes on {0} at {1}",
                                DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                        }
                    }
                }
                else
                {
                    string pLevelString;
                    if (!RevertToDefault)
                    {
                        pLevelString = string.Format("Error applying calibration! on {0} at {1} : Error code: {2} Error Data : {3}",
                            DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                            MyParent.CalibrationInterface.LastParseErrorMessage);
                    }
                    else
                    {
                        pLevelString = string.Format("Error reverting calibration! on {0} at {1} : Error code: {2} Error Data : {3}",
                            DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(), MyParent.CalibrationInterface.LastParseErrorCode,
                            MyParent.CalibrationInterface.LastParseErrorMessage);
                    }

                    /* received an error */
                    UpdateProgress(pLevelString, "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                    return false;
                }
            }
            #endregion
            #region Verification only use case
            else if (!bVerifyError)
            {
                // Verify-only run with every verified range in tolerance.
                UpdateProgress(string.Format("Calibration passed verification on {0} at {1} completed in {2}h:{3}m:{4}s",
                    System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToLongTimeString(),
                    pCalibrationLength.Hours, pCalibrationLength.Minutes, pCalibrationLength.Seconds), "Verification Passed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelNORMAL);
                SafeMessageBox("Verification of the calibration coefficients passed.", "Verification Passed", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            #endregion
            #region Verification failed use case
            else
            {
                // Reached only in verify-only runs that recorded a failure without stopping.
                SafeMessageBox("Verification of the calibration coefficients failed.", "Calibration Failed Verification", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                UpdateProgress(string.Format("Calibration failed verification! on {0} at {1}",
                        DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Verification Failed", e_OUTPUT_HIGHLIGHT_LEVEL.LevelERROR);
                return false;
            }
            #endregion

            // Reached after a revert, a sign-off form closed without Yes, or a passed verify-only
            // run.
            return true;
        }
    }
}
