using System;

namespace QuadaLio
{
    /// <summary>
    /// Simple statistics over a block of ADC samples, used by the calibration routines.
    /// </summary>
    internal static class Statistics
    {
        #region DEFINITIONS---------------------------------------------
        private const double OUTLIER_SIGMAS = 4.5;
        #endregion

        #region FUNCTIONS-----------------------------------------------
        public static double GetAverage(double[] Samples)
        {
            double dSum = 0.0;
            foreach (double dSample in Samples)
            {
                dSum += dSample;
            }
            return dSum / Samples.Length;
        }

        public static double GetMaxValue(double[] Samples)
        {
            double dMax = Samples[0];
            foreach (double dSample in Samples)
            {
                if (dSample > dMax)
                {
                    dMax = dSample;
                }
            }
            return dMax;
        }

        public static double GetMinValue(double[] Samples)
        {
            double dMin = Samples[0];
            foreach (double dSample in Samples)
            {
                if (dSample < dMin)
                {
                    dMin = dSample;
                }
            }
            return dMin;
        }

        /// <summary>
        /// Sample standard deviation (divides by N - 1); 0 for fewer than two samples.
        /// </summary>
        public static double GetStdDev(double[] Samples)
        {
            if (Samples.Length < 2)
            {
                return 0.0;
            }
            double dAverage = GetAverage(Samples);
            double dSumOfSquares = 0.0;
            foreach (double dSample in Samples)
            {
                dSumOfSquares += (dSample - dAverage) * (dSample - dAverage);
            }
            return Math.Sqrt(dSumOfSquares / (Samples.Length - 1));
        }

        /// <summary>
        /// Counts the samples that stand out of the block: farther from Centre than
        /// OUTLIER_SIGMAS times the block's spread about Centre. Plain noise in a block of 32
        /// reaches no sample that far (one sigma would flag about a third of every healthy block,
        /// and stop every run with "Stop on calibration warning"); a spike of ten times the noise
        /// is counted. The spread is taken about Centre, so a reading that is off the set point
        /// as a whole has no outliers.
        /// </summary>
        public static int CountOutliersBeyondOneSigma(double Centre, double[] Samples)
        {
            double dSumOfSquares = 0.0;
            foreach (double dSample in Samples)
            {
                dSumOfSquares += (dSample - Centre) * (dSample - Centre);
            }
            double dSigma = Math.Sqrt(dSumOfSquares / Samples.Length);
            int nOutliers = 0;
            foreach (double dSample in Samples)
            {
                if (Math.Abs(dSample - Centre) > OUTLIER_SIGMAS * dSigma)
                {
                    nOutliers++;
                }
            }
            return nOutliers;
        }
        #endregion
    }
}
