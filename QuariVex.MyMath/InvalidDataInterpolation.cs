/*
 * Fills invalid points of a grid one line at a time by polynomial least-squares fits.
 * InterpolatePolynomial copies each row or column into the single-row buffer LineData and clears
 * valid runs too short to support a fit. It then fills each interior gap from the valid points
 * around it and extrapolates the gaps at both ends from the nearest long run. Each line is written
 * back into the working copy, which changes in place and is read out through CopyInterpolatedData
 * once InterpolatePolynomial has run.
 */
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// Class for interpolating missing (that is, z_valid=false) points in Data3DDouble instance in to rectangular area with polynomial fitting 
    /// (方形に欠損しているデータを補間する)
    /// </summary>
    public class InvalidDataInterpolation
    {
        Data3DDouble data = new Data3DDouble();
        /// <summary>
        /// Default is true. When the continuous valid data number is less than the referenceDataNumber at the edge,
        /// delete that part (set zvalid=false) (typically remove noise)
        /// 使用するポイント数が足りないところは削る (ノイズとして消す)
        /// </summary>
        bool deleteEdgeDataWhenNotContinuous = true;

        /// <summary>
        /// The data which this class instance has is copied.
        /// </summary>
        /// <param name="data">data being copied from</param>
        public InvalidDataInterpolation(Data3DDouble data)
        {
            this.data = data.Clone();
        }

        /// <summary>
        /// Fills gaps line by line, along X rows for X and along Y columns otherwise; it stops
        /// at the first line that fails, leaving earlier lines already filled.
        /// </summary>
        public bool InterpolatePolynomial(int order, int referenceDataNumber, InterpolateDirection dir)
        {
            // With no invalid point there is nothing to fill, so the whole line pass, including
            // the clearing of short runs, is skipped.
            if (data.TotalInvalidNumber == 0)
                return true;

            Data3DDouble LineData;
            int index_lb, index_ub;
            if (dir == InterpolateDirection.X)
            {
                // One buffer serves every line; MakeLineData rewrites its values and validity
                // flags before each use.
                LineData = new Data3DDouble(data.DataNumX, 1);
                index_lb = data.LowerBoundY;
                index_ub = data.UpperBoundY;
            }
            else
            {
                LineData = new Data3DDouble(data.DataNumY, 1);
                index_lb = data.LowerBoundX;
                index_ub = data.UpperBoundX;
            }

            // Lines are handled in order and a failure returns at once. Lines before the failing
            // one are already written back, and later lines are left as they were.
            for (int i = index_lb; i <= index_ub; i++)
            {
                MakeLineData(dir, LineData, i);
                if (CheckContinuousValidDataNumber(referenceDataNumber, LineData) == false)
                    return false;
                if (InterpolatePolynomialMain(order, referenceDataNumber, LineData) == false)
                    return false;
                StoreLineData(dir, LineData, i);
            }

            return true;
        }

        /// <summary>
        /// Copies line i into LineData under the grid's own X indices, so in the X direction it
        /// relies on LineData's X range matching data's.
        /// </summary>
        private void MakeLineData(InterpolateDirection dir, Data3DDouble LineData, int i)
        {
            if (dir == InterpolateDirection.X)
            {
                for (int j = data.LowerBoundX; j <= data.UpperBoundX; j++)
                {
                    LineData[j, LineData.LowerBoundY] = data[j, i];
                    LineData.ZValidInput(j, LineData.LowerBoundY, data.ZValidOutput(j, i));
                }
            }
            else
            {
                for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
                {
                    LineData[j, LineData.LowerBoundX] = data[i, j];
                    LineData.ZValidInput(j, LineData.LowerBoundY, data.ZValidOutput(i, j));
                }
            }
        }
        /// <summary>
        /// Validity is written back too, so points cleared as short runs become invalid in data as
        /// well.
        /// </summary>
        private void StoreLineData(InterpolateDirection dir, Data3DDouble LineData, int i)
        {
            if (dir == InterpolateDirection.X)
            {
                for (int j = data.LowerBoundX; j <= data.UpperBoundX; j++)
                {
                    data[j, i] = LineData[j, LineData.LowerBoundY];
                    data.ZValidInput(j, i, LineData.ZValidOutput(j, LineData.LowerBoundY));
                }
            }
            else
            {
                for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
                {
                    data[i, j] = LineData[j, LineData.LowerBoundX];
                    data.ZValidInput(i, j, LineData.ZValidOutput(j, LineData.LowerBoundX));
                }
            }
        }

        /// <summary>
        /// Clears every run of consecutive valid points shorter than referenceDataNumber, then
        /// checks the runs next to each end gap. Example with referenceDataNumber 3 and validity V
        /// V I V I V V V: index 2 clears the run of two and index 4 the run of one. The final run
        /// of three survives at the upper end, leaving I I I I I V V V.
        /// </summary>
        private bool CheckContinuousValidDataNumber(int referenceDataNumber, Data3DDouble LineData)
        {
            int count = 0;
            // Check the last residual points for the case which the number of the last point is less than count
            if (LineData.ZValidOutput(LineData.LowerBoundX, LineData.LowerBoundY) == true)
                count = 1;
            for (int i = LineData.LowerBoundX + 1; i <= LineData.UpperBoundX; i++)
            {
                if (LineData.ZValidOutput(i, LineData.LowerBoundY) == true)
                {
                    count++;
                    // A run that reaches the last index has no invalid point after it to trigger
                    // the check, so it is checked here.
                    if (i == LineData.UpperBoundX && count < referenceDataNumber)
                    {
                        for (int j = 0; j < count; j++)
                            LineData.ZValidInput(i - j, LineData.LowerBoundY, false);
                    }
                }
                else
                {
                    // A run's length is checked only where it ends (the previous point is valid).
                    // count then holds that length, and the loop clears the count points before i.
                    if (LineData.ZValidOutput(i - 1, LineData.LowerBoundY) == true && count < referenceDataNumber)
                    {
                        for (int j = 1; j <= count; j++)
                            LineData.ZValidInput(i - j, LineData.LowerBoundY, false);
                    }
                    count = 0;
                }
            }

            if (CheckContinuousValidDataNumberEndStart(referenceDataNumber, LineData) == false)
                return false;
            if (CheckContinuousValidDataNumberEndEnd(referenceDataNumber, LineData) == false)
                return false;

            return true;
        }
        /// <summary>
        /// When the first point is invalid, looks from the start for a run of 2 *
        /// referenceDataNumber valid points for the start extrapolation to fit on. While
        /// deleteEdgeDataWhenNotContinuous is true, shorter runs before it are cleared, so the
        /// first remaining run is that long one. Returns false when no such run exists.
        /// </summary>
        private bool CheckContinuousValidDataNumberEndStart(int referenceDataNumber, Data3DDouble LineData)
        {
            int count = 0;
            if (LineData.ZValidOutput(LineData.LowerBoundX, LineData.LowerBoundY) == true)
                return true;

            for (int i = LineData.LowerBoundX + 1; i <= LineData.UpperBoundX; i++)
            {
                if (LineData.ZValidOutput(i, LineData.LowerBoundY) == true)
                {
                    count++;
                    if (count == 2 * referenceDataNumber)
                        return true;
                }
                else
                {
                    if (LineData.ZValidOutput(i - 1, LineData.LowerBoundY) == true && deleteEdgeDataWhenNotContinuous == true)
                    {
                        for (int j = 1; j <= count; j++)
                            LineData.ZValidInput(i - j, LineData.LowerBoundY, false);
                    }

                    count = 0;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirror of the start check, scanning down from the upper end when the last point is
        /// invalid.
        /// </summary>
        private bool CheckContinuousValidDataNumberEndEnd(int referenceDataNumber, Data3DDouble LineData)
        {
            int count = 0;
            if (LineData.ZValidOutput(LineData.UpperBoundX, LineData.LowerBoundY) == true)
                return true;

            for (int i = LineData.UpperBoundX - 1; i >= LineData.LowerBoundX; i--)
            {
                if (LineData.ZValidOutput(i, LineData.LowerBoundY) == true)
                {
                    count++;
                    if (count == 2 * referenceDataNumber)
                        return true;
                }
                else
                {
                    if (LineData.ZValidOutput(i + 1, LineData.LowerBoundY) == true && deleteEdgeDataWhenNotContinuous == true)
                    {
                        for (int j = 1; j <= count; j++)
                            LineData.ZValidInput(i + j, LineData.LowerBoundY, false);
                    }

                    count = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// xb1 is the first invalid index after a valid one and xb2 the last invalid index before
        /// the next valid one. A gap at the lower end is skipped because xb1 is still int.MinValue,
        /// and a gap at the upper end is never closed; the two end methods fill these.
        /// </summary>
        private bool InterpolatePolynomialMain(int order, int referenceDataNumber, Data3DDouble LineData)
        {
            int xb1 = int.MinValue;
            int xb2 = int.MinValue;
            int i = LineData.LowerBoundY;
            
            for (int m = LineData.LowerBoundX + 1; m <= LineData.UpperBoundX; m++)
            {
                if (LineData.ZValidOutput(m - 1, i) == true && LineData.ZValidOutput(m, i) == false)
                {
                    xb1 = m;
                }
                else if (LineData.ZValidOutput(m - 1, i) == false && LineData.ZValidOutput(m, i) == true && xb1 != int.MinValue)
                {
                    xb2 = m - 1;
                    PolynomialLSF pLSF = new PolynomialLSF(order);
                    // The window reaches referenceDataNumber indices past each side of the gap and
                    // uses only its valid points. Example with referenceDataNumber 2 and a gap at
                    // 5..6: k runs 3..8 and the fit uses 3, 4, 7 and 8. Filled points become
                    // valid, so a later gap whose window reaches back here fits on them too.
                    for (int k = xb1 - referenceDataNumber; k <= xb2 + referenceDataNumber; k++)
                    {
                        if (LineData.ZValidOutput(k, i) == true)
                            pLSF.Input(k, LineData[k, i]);
                    }
                    if (pLSF.Fit() == false)
                        return false;

                    for (int k = xb1; k <= xb2; k++)
                    {
                        if (LineData.ZValidOutput(k, i) == false)
                        {
                            LineData.ZValidInput(k, i, true);
                            LineData[k, i] = pLSF.FittedY(k);
                        }
                    }
                }
            }

            if (InterpolatePolynomialMainEndStart(order, referenceDataNumber, LineData) == false)
                return false;
            if (InterpolatePolynomialMainEndEnd(order, referenceDataNumber, LineData) == false)
                return false;

            return true;
        }
        /// <summary>
        /// Finds the first valid index and sets xb1 to the last invalid index before it. It then
        /// fits on the 2 * referenceDataNumber points after xb1 and extrapolates down to
        /// LowerBoundX. Example with referenceDataNumber 2 and invalid 0..2: xb1 = 2, the fit uses
        /// 3..6 and fills 0..2.
        /// </summary>
        private bool InterpolatePolynomialMainEndStart(int order, int referenceDataNumber, Data3DDouble LineData)
        {
            int xb1 = int.MinValue;
            int y = LineData.LowerBoundY;

            if (LineData.ZValidOutput(LineData.LowerBoundX, y) == true)
                return true;

            PolynomialLSF pLSF;
            for (int i = LineData.LowerBoundX + 1; i <= LineData.UpperBoundX; i++)
            {
                if (LineData.ZValidOutput(i, y) == true)
                {
                    xb1 = i - 1;
                    break;
                }
                // Gives up when an invalid index lies within referenceDataNumber of the upper
                // bound.
                if (i + referenceDataNumber >= LineData.UpperBoundX)
                    return false;
            }

            pLSF = new PolynomialLSF(order);
            // Validity is not checked here; this relies on the start check having left a first
            // valid run at least 2 * referenceDataNumber long.
            for (int i = xb1 + 1; i <= xb1 + 2 * referenceDataNumber; i++)
                pLSF.Input(i, LineData[i, y]);
            if (pLSF.Fit() == false)
                return false;

            for (int i = LineData.LowerBoundX; i <= xb1; i++)
            {
                if (LineData.ZValidOutput(i, y) == false)
                {
                    LineData[i, y] = pLSF.FittedY(i);
                    LineData.ZValidInput(i, y, true);
                }
            }

            return true;
        }
        /// <summary>
        /// Mirror for a trailing gap: xb2 is the first invalid index after the last valid one, the
        /// fit uses the 2 * referenceDataNumber points below it, and xb2..UpperBoundX are filled.
        /// </summary>
        private bool InterpolatePolynomialMainEndEnd(int order, int referenceDataNumber, Data3DDouble LineData)
        {
            int xb2 = int.MinValue;
            int y = LineData.LowerBoundY;

            if (LineData.ZValidOutput(LineData.UpperBoundX, y) == true)
                return true;

            PolynomialLSF pLSF;
            for (int i = LineData.UpperBoundX - 1; i >= LineData.LowerBoundX; i--)
            {
                if (LineData.ZValidOutput(i, y) == true)
                {
                    xb2 = i + 1;
                    break;
                }
                if (i - referenceDataNumber <= LineData.LowerBoundX)
                    return false;
            }

            pLSF = new PolynomialLSF(order);
            for (int i = xb2 - 1; i >= xb2 - 2 * referenceDataNumber; i--)
                pLSF.Input(i, LineData[i, y]);
            if (pLSF.Fit() == false)
                return false;

            for (int i = LineData.UpperBoundX; i >= xb2; i--)
            {
                if (LineData.ZValidOutput(i, y) == false)
                {
                    LineData[i, y] = pLSF.FittedY(i);
                    LineData.ZValidInput(i, y, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Copies out the working grid, which is only partly filled if InterpolatePolynomial
        /// returned false.
        /// </summary>
        public void CopyInterpolatedData(Data3DDouble data)
        {
            this.data.CopyTo(data);
        }
    }
}
