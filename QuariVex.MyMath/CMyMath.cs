using System;

namespace QuariVex.MyMath
{
    /// <summary>
    /// Small numeric helpers: rounding, significant figures, byte conversion and basic statistics
    /// </summary>
    public static class CMyMath
    {
        /// <summary>
        /// Rounds to the nearest integer (halves away from zero)
        /// </summary>
        public static int Fint(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounds to the nearest unsigned integer (halves away from zero)
        /// </summary>
        public static uint Fuint(double value)
        {
            return (uint)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounds a value to a number of significant figures (1234.5, 3 gives 1230)
        /// </summary>
        public static double Csfig(double value, int significantFigure)
        {
            if (value == 0.0 || !IsValidDouble(value) || significantFigure <= 0) return value;
            int digits = significantFigure - 1 - (int)Math.Floor(Math.Log10(Math.Abs(value)));
            if (digits >= 0 && digits <= 15)
            {
                return Math.Round(value, digits, MidpointRounding.AwayFromZero);
            }
            double scale = Math.Pow(10.0, digits);
            return Math.Round(value * scale, MidpointRounding.AwayFromZero) / scale;
        }

        /// <summary>
        /// Rounds a value to a number of significant figures
        /// </summary>
        public static decimal Csfig(decimal value, int significantFigure)
        {
            return (decimal)Csfig((double)value, significantFigure);
        }

        /// <summary>
        /// Rounds a whole number to a number of significant figures
        /// </summary>
        public static double Csfig(int value, int significantFigure)
        {
            return Csfig((double)value, significantFigure);
        }

        /// <summary>
        /// True when the value is neither NaN nor infinite
        /// </summary>
        public static bool IsValidDouble(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>
        /// Joins a high and a low byte to a short
        /// </summary>
        public static short ConvertTwoBytesToShort(byte high, byte low)
        {
            return (short)((high << 8) | low);
        }

        /// <summary>
        /// Splits a short into its high and low byte
        /// </summary>
        public static void ConvertShortToTwoBytes(short value, ref byte high, ref byte low)
        {
            high = (byte)((value >> 8) & 0xFF);
            low = (byte)(value & 0xFF);
        }

        public static double CalcAverage(double[] values)
        {
            double sum = 0;
            foreach (double v in values) sum += v;
            return sum / values.Length;
        }

        public static double CalcMedian(double[] values)
        {
            double[] sorted = (double[])values.Clone();
            Array.Sort(sorted);
            int n = sorted.Length;
            if (n == 0) return double.NaN;
            return (n % 2 == 1) ? sorted[n / 2] : (sorted[n / 2 - 1] + sorted[n / 2]) / 2;
        }

        /// <summary>
        /// Standard deviation of the population (divided by N)
        /// </summary>
        public static double CalcSD(double[] values)
        {
            return Math.Sqrt(CalcCentralMoment(values, 2));
        }

        public static double CalcSkewness(double[] values)
        {
            return CalcCentralMoment(values, 3) / Math.Pow(CalcSD(values), 3);
        }

        public static double CalcKurtosis(double[] values)
        {
            return CalcCentralMoment(values, 4) / Math.Pow(CalcSD(values), 4);
        }

        public static double CalcMin(double[] values)
        {
            double min = double.MaxValue;
            foreach (double v in values) min = Math.Min(min, v);
            return min;
        }

        public static double CalcMax(double[] values)
        {
            double max = double.MinValue;
            foreach (double v in values) max = Math.Max(max, v);
            return max;
        }

        private static double CalcCentralMoment(double[] values, int order)
        {
            double ave = CalcAverage(values);
            double sum = 0;
            foreach (double v in values) sum += Math.Pow(v - ave, order);
            return sum / values.Length;
        }
    }
}
