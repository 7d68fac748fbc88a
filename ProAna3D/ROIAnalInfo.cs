using System;
using System.Linq;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace ProAna3D
{
    /// <summary>
    /// Class for ROI analysis information.
    /// </summary>
    public class ROIAnalInfo
    {
        /// <summary>
        /// ROI name.
        /// </summary>
        private string name;

        /// <summary>
        /// ROI name.
        /// </summary>
        public string Name
        { get { return name; } set { name = value; } }

        /// <summary>
        /// Maximum Z value.
        /// </summary>
        private double zMax;

        /// <summary>
        /// Maximum Z value.
        /// </summary>
        public double ZMax
        { get { return zMax; } set { zMax = value; } }

        /// <summary>
        /// Minimum Z value.
        /// </summary>
        private double zMin;

        /// <summary>
        /// Minimum Z value.
        /// </summary>
        public double ZMin
        { get { return zMin; } set { zMin = value; } }

        /// <summary>
        /// Peak to valley.
        /// </summary>
        private double zPV;

        /// <summary>
        /// Peak to valley.
        /// </summary>
        public double ZPV
        { get { return zPV; } set { zPV = value; } }

        /// <summary>
        /// Average Z value.
        /// </summary>
        private double zAve;

        /// <summary>
        /// Average Z value.
        /// </summary>
        public double ZAve
        { get { return zAve; } set { zAve = value; } }

        /// <summary>
        /// Length or area of the ROI.
        /// </summary>
        private double widthArea;

        /// <summary>
        /// Nominal length or area of the ROI.
        /// </summary>
        public double NomLengthArea
        { get { return widthArea; } set { widthArea = value; } }

        /// <summary>
        /// Data dimension.
        /// </summary>
        private SurfDataDimension dimension;

        /// <summary>
        /// Data dimension.
        /// </summary>
        public SurfDataDimension Dimension
        { get { return dimension; } set { dimension = value; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ROIAnalInfo(string _name, Data3DDouble data)
        {
            name = _name;
            Evaluate(data);
        }

        /// <summary>
        /// Constructor of ROI in 1D.
        /// </summary>
        /// <param name="_name">ROI name.</param>
        /// <param name="data">3D data.</param>
        /// <param name="roi">ROI for x axis only (1D).</param>
        public ROIAnalInfo(string _name, Data3DDouble data, ROIInt2D roi)
        {
            name = _name;
            // ROI bounds are inclusive, so X0 = 3 and X1 = 7 copy 5 points.
            Data3DDouble tmpData = new Data3DDouble(roi.X1 - roi.X0 + 1, 1,
                data.PitchX, data.PitchY);
            int startX = tmpData.LowerBoundX;
            int startY = tmpData.LowerBoundY;
            int endX = tmpData.UpperBoundX;
            int dataStartX = data.LowerBoundX;
            int dataStartY = data.LowerBoundY;
            int roiStartX = roi.X0;
            for (int x = startX; x <= endX; x++)
                tmpData[x, startY] = data[x + roiStartX + dataStartX, dataStartY];
            Evaluate(tmpData);
        }
        
        /// <summary>
        /// Constructor of ROI in 2D.
        /// </summary>
        /// <param name="_name">ROI name.</param>
        /// <param name="data">3D data.</param>
        /// <param name="roi">ROI for x and y axes (2D).</param>
        public ROIAnalInfo(string _name, Data3DDouble data, ROIInt3D roi)
        {
            name = _name;
            // Inclusive bounds on both axes; the copy is dataNumX by dataNumY.
            int dataNumX = roi.X1 - roi.X0 + 1;
            int dataNumY = roi.Y1 - roi.Y0 + 1;
            Data3DDouble tmpData = new Data3DDouble(dataNumX, dataNumY,
                data.PitchX, data.PitchY);
            int startX = tmpData.LowerBoundX;
            int startY = tmpData.LowerBoundY;
            int endX = tmpData.UpperBoundX;
            int endY = tmpData.UpperBoundY;
            int roiStartX = roi.X0;
            int roiStartY = roi.Y0;
            for (int y = startY; y <= endY; y++)
                for (int x = startX; x <= endX; x++)
                    tmpData[x, y] = data[x + roiStartX, y + roiStartY];
            Evaluate(tmpData);
        }

        /// <summary>
        /// Constructor for reading.
        /// </summary>
        public ROIAnalInfo(string _name)
        {
            // No evaluation happens here; the statistics stay zero until set or Evaluate is
            // called.
            name = _name;
        }

        /// <summary>
        /// Evaluate max. min., P-V, and average.
        /// </summary>
        /// <param name="data">3D data for analysis.</param>
        /// <returns>False for no valid data.</returns>
        public bool Evaluate(Data3DDouble data) 
        {
            int dataNumX = data.DataNumX;
            int dataNumY = data.DataNumY;
            int validDataNum;
            double tmpValue;
            int startX = data.LowerBoundX;
            int startY = data.LowerBoundY;
            int endX = data.UpperBoundX;
            int endY = data.UpperBoundY;
            // The start values are the opposite extremes, so the first valid point always replaces
            // both.
            double tmpZMax = double.MinValue;
            double tmpZMin = double.MaxValue;
            double tmpZAve = 0.0;
            validDataNum = 0;
            for (int y = startY; y <= endY; y++)
                for (int x = startX; x <= endX; x++)
                    if (data.ZValidOutput(x, y))
                    {
                        validDataNum++;
                        tmpValue = data[x, y];
                        tmpZMax = Math.Max(tmpZMax, tmpValue);
                        tmpZMin = Math.Min(tmpZMin, tmpValue);
                        tmpZAve += tmpValue;
                    }

            // With no valid point, all four statistics are reset to zero and false is returned,
            // but NomLengthArea and Dimension keep their earlier values.
            if (validDataNum == 0)
            {
                zMax = zMin = zPV = zAve = 0.0;
                return false;
            }

            zMax = tmpZMax;
            zMin = tmpZMin;
            zPV = zMax - zMin;
            // The mean counts valid points only; for valid heights 2, 5 and 8 it gives max 8, min
            // 2, P-V 6 and average 5.
            zAve = tmpZAve / validDataNum;
            // Only the valid-point path updates the length or area and the dimension.
            widthArea = EvaluateWidthArea(data);
            return true;
        }

        /// <summary>
        /// Evaluate widthArea.
        /// </summary>
        /// <param name="data">3D data.</param>
        /// <returns>Width or area.</returns>
        public double EvaluateWidthArea(Data3DDouble data)
        {
            double widthArea = 0.0;
            // A single point, or none, has no extent and is reported as Point.
            if (data.DataNumX <= 1 && data.DataNumY <= 1)
            {
                widthArea = 0.0;
                dimension = SurfDataDimension.Point;
            }
            else if (data.DataNumX <= 1)
            {
                // Length spans first to last sample, so 11 points at pitch 0.5 give 5.0.
                widthArea = (data.DataNumY - 1) * data.PitchY;
                dimension = SurfDataDimension.Line;
            }
            else if (data.DataNumY <= 1)
            {
                widthArea = (data.DataNumX - 1) * data.PitchX;
                dimension = SurfDataDimension.Line;
            }
            else
            {
                // 11 by 5 points at pitches 0.5 and 0.2 give 10*0.5 * 4*0.2 = 4.0.
                widthArea = (data.DataNumX - 1) * data.PitchX * (data.DataNumY - 1) * data.PitchY;
                dimension = SurfDataDimension.Area;
            }
            return widthArea;
        }
    }
}
