/*
 * Splits one height map into two copies around a height threshold, with points below it kept in
 * the lower copy and points above it kept in the higher copy. Each point outside a copy's range is
 * either set to the threshold or marked invalid, as the chosen treatment says. All the work runs
 * in the constructor, so both properties are ready once the object exists. In the neighbour-based
 * treatment, a second pass makes each invalidated point that touches a kept point valid again and
 * gives it the threshold height.
 */
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    public class HeightThresholdProcess
    {
        double heightThreshold;
        /// <summary>
        /// Holds the input heights; the neighbour pass reads it as this.data to tell which points
        /// were valid before the split.
        /// </summary>
        Data3DDouble data = new Data3DDouble();
        Data3DDouble dataHigher = new Data3DDouble();  // Store the points which have higher height than threshold
        Data3DDouble dataLower = new Data3DDouble();  // Store the points which have lower height than threshold
        bool isEqualHigher = true;
        HeightThresholdInvalidDataTreatment invalidDataTreatment = HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK;

        public HeightThresholdProcess(Data3DDouble _data, double _heightThreshold, HeightThresholdInvalidDataTreatment _invalidDataTreatment)
        {
            // The input is copied first and both halves are then copied from that copy. Each half
            // therefore starts as the full map, invalid points included, and the split only has to
            // remove or clamp points.
            _data.CopyTo(data);
            data.CopyTo(dataHigher);
            data.CopyTo(dataLower);
            heightThreshold = _heightThreshold;
            invalidDataTreatment = _invalidDataTreatment;

            ThresholdProcess();
        }

        public Data3DDouble DataLower
        {
            get { return dataLower; }
        }
        public Data3DDouble DataHigher
        {
            get { return dataHigher; }
        }
        public HeightThresholdInvalidDataTreatment InvalidDataTreatment
        {
            get { return invalidDataTreatment; }
        }

        private void ThresholdProcess()
        {
            for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
            {
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
                {
                    // Points already invalid in the input are skipped, so they stay invalid in
                    // both halves.
                    if (data.ZValidOutput(i, j) == false)
                        continue;

                    double d = data[i, j];
                    // Example with threshold 5 and HeightThresholdValue: a point at 7 stays 7 in
                    // the higher half and becomes 5 in the lower half. A point at 3 stays 3 in the
                    // lower half and becomes 5 in the higher half. The other two treatments
                    // invalidate the point in the opposite half instead.
                    if (d > heightThreshold)
                    {
                        if (invalidDataTreatment == HeightThresholdInvalidDataTreatment.HeightThresholdValue)
                            dataLower[i, j] = heightThreshold;
                        else if (invalidDataTreatment == HeightThresholdInvalidDataTreatment.Invalidate ||
                                    invalidDataTreatment == HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK)
                            dataLower.ZValidInput(i, j, false);
                    }
                    else if (d < heightThreshold)
                    {
                        if (invalidDataTreatment == HeightThresholdInvalidDataTreatment.HeightThresholdValue)
                            dataHigher[i, j] = heightThreshold;
                        else if (invalidDataTreatment == HeightThresholdInvalidDataTreatment.Invalidate ||
                                    invalidDataTreatment == HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK)
                            dataHigher.ZValidInput(i, j, false);
                    }
                    else
                    {
                        // A point exactly at the threshold belongs to the higher part only, since
                        // isEqualHigher is always true here. Clamping keeps it in both parts.
                        if (invalidDataTreatment == HeightThresholdInvalidDataTreatment.HeightThresholdValue)
                            continue;
                        if (isEqualHigher)
                            dataLower.ZValidInput(i, j, false);
                        else
                            dataHigher.ZValidInput(i, j, false);
                    }
                }
            }

            // This runs only after the whole grid is split, because the rim test needs the final
            // validity of each half.
            if (invalidDataTreatment == HeightThresholdInvalidDataTreatment.HeightThresholdValueIfNeiboring4PointIsOK)
            {
                PutHeightThresholdValueIfNeiboringPointIsOK(dataLower, heightThreshold);
                PutHeightThresholdValueIfNeiboringPointIsOK(dataHigher, heightThreshold);
            }
        }

        /// <summary>
        /// Revalidates each point that the split made invalid and that has a valid 4-neighbour, and
        /// gives it the threshold height, which outlines each region with a one-point rim.
        /// </summary>
        private void PutHeightThresholdValueIfNeiboringPointIsOK(Data3DDouble data, double height)
        {
            int lb_y = data.LowerBoundY;
            int ub_y = data.UpperBoundY;
            int lb_x = data.LowerBoundX;
            int ub_x = data.UpperBoundX;

            var dataTemp = new Data3DDouble(); // Need this for the loop below, which makes the change of the value
            data.CopyTo(dataTemp);

            for (int j = lb_y; j <= ub_y; j++)
            {
                for (int i = lb_x; i <= ub_x; i++)
                {
                    // The neighbour test reads the snapshot dataTemp, so a point made valid in
                    // this pass cannot qualify its own neighbours. Take a kept point at x=0 and
                    // invalidated points at x=1..3: only x=1 is made valid, whereas testing data
                    // itself would spread the rim along the row. Points that were invalid in the
                    // input (this.data, not the parameter data) are never made valid.
                    if (this.data.ZValidOutput(i, j) && data.ZValidOutput(i, j) == false && CheckIsNeighboringPointOK(dataTemp, i, j))
                    {
                        data.ZValidInput(i, j, true);
                        data[i, j] = height;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true as soon as any of the four edge-sharing neighbours lies inside the grid and
        /// is valid; diagonal neighbours are not counted.
        /// </summary>
        private bool CheckIsNeighboringPointOK(Data3DDouble data, int x, int y)
        {
            int minx = data.LowerBoundX;
            int maxx = data.UpperBoundX;
            int miny = data.LowerBoundY;
            int maxy = data.UpperBoundY;

            for (int j = 0 - 1; j <= 0 + 1; j++)
            {
                for (int i = 0 - 1; i <= 0 + 1; i++)
                {
                    // Skips the centre and the four diagonals, where the product of the offsets is
                    // nonzero, leaving the offsets (±1,0) and (0,±1).
                    if (i * j != 0 || i == 0 && j == 0)
                        continue;

                    int x_now = x + i;
                    int y_now = y + j;
                    if ((minx <= x_now && x_now <= maxx) &&
                        (miny <= y_now && y_now <= maxy) &&
                        (data.ZValidOutput(x_now, y_now) == true))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
