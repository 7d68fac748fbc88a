using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuariVex.MyMath
{
    /// <summary>
    /// Provides the method to clip the 3D data.
    /// </summary>
    /// <remarks>
    /// This class is immutable.
    /// </remarks>
    public sealed class Clipping
    {
        // This class is immutable.

        /// <summary>
        /// Clips the 3D data.
        /// </summary>
        /// <param name="dataOriginal">The original 3D data.</param>
        /// <param name="dataClipped">The clipped 3D data.</param>
        /// <param name="roi">The ROI consisting of the rectangles.</param>
        /// <param name="roiProcess">The flag of the ROI process.</param>
        /// <returns>
        /// Returns true if this method terminates in a success.
        /// Returns false otherwise.
        /// </returns>
        public static bool
            Apply(
            QuariVex.Data3D.Data3DDouble dataOriginal,
            QuariVex.Data3D.Data3DDouble dataClipped,
            ROIsInt3D roi,
            ROIProcess roiProcess)
        {
            // The clipped data starts as a full copy, so points inside the ROI keep their original
            // Z values and only points outside are invalidated afterwards.
            dataOriginal.CopyTo(dataClipped);
            Data3D.Data3DBool isValidByROI =
                new QuariVex.Data3D.Data3DBool(dataOriginal.DataNumX, dataOriginal.DataNumY);
            // The mask is sized from the original data's point counts; ClippingMain indexes it
            // with the clipped data's bounds, so both must cover the same grid.
            roi.GenerateROIProcessMatrix(isValidByROI, roiProcess);
            ClippingMain(dataClipped, isValidByROI);
            // Always returns true; no failure path is reported through the return value.
            return true;
        }
        /// <summary>
        /// Same steps as the 3D-ROI overload, with the mask built from a 2D ROI set.
        /// </summary>
        public static bool
            Apply(
            QuariVex.Data3D.Data3DDouble dataOriginal,
            QuariVex.Data3D.Data3DDouble dataClipped,
            ROIsInt2D roi,
            ROIProcess roiProcess)
        {
            dataOriginal.CopyTo(dataClipped);
            Data3D.Data3DBool isValidByROI =
                new QuariVex.Data3D.Data3DBool(dataOriginal.DataNumX, dataOriginal.DataNumY);
            roi.GenerateROIProcessMatrix(isValidByROI, roiProcess);
            ClippingMain(dataClipped, isValidByROI);
            return true;
        }
        /// <summary>
        /// Marks every point whose mask entry is false as invalid. Z values are not changed, and
        /// points already invalid stay invalid because valid flags are only cleared here.
        /// </summary>
        private static void ClippingMain(
            QuariVex.Data3D.Data3DDouble dataClipped,
            QuariVex.Data3D.Data3DBool isValidByROI)
        {
            int upper_x = dataClipped.UpperBoundX;
            int upper_y = dataClipped.UpperBoundY;
            int lower_y = dataClipped.LowerBoundY;
            // Bounds are inclusive, so a grid with lower bound 0 and upper bound 9 visits 10
            // points per axis.
            for (int y = lower_y; y <= upper_y; ++y)
            {
                for (int x = dataClipped.LowerBoundX; x <= upper_x; ++x)
                {
                    if (!isValidByROI[x, y])
                    {
                        dataClipped.ZValidInput(x, y, false);
                    }
                }
            }
        }
    }
}
