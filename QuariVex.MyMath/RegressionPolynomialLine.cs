/*
 * Subtracts a least-squares polynomial from height data. The polynomial has one variable, the sum
 * x + y of grid indices. The main RemoveRegression copies the input into dataRemoved and
 * dataFitPolynomial and builds a ROI mask. It then fits the caller's PolynomialLSF to valid in-ROI
 * points and writes the fitted value and the residual at every valid point. The other overloads
 * build the PolynomialLSF from a degree, or also a throwaway buffer for the fitted data, and
 * delegate to it.
 */
using System;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    public sealed class RegressionPolynomialLine
    {
        /// 多項式近似
        public static bool RemoveRegression(Data3DDouble dataOriginal,
                                            Data3DDouble dataRemoved,
                                            Data3DDouble dataFitPolynomial,
                                            PolynomialLSF pLSF,
                                            ROIsInt2D roi, ROIProcess roiProcess)
        {
            int degreeOfPolynomial = pLSF.Order;
            // Both outputs start as copies, so invalid points keep their original values.
            dataOriginal.CopyTo(dataRemoved);
            dataOriginal.CopyTo(dataFitPolynomial);

            /// ツール生成 : 基本的に次の順で生成
            Data3DBool isValidByROI = new Data3DBool(dataOriginal.DataNumX, dataOriginal.DataNumY);
            roi.GenerateROIProcessMatrix(isValidByROI, roiProcess);

            /// 計測データによるフィット
            if (Fit(dataOriginal, isValidByROI, pLSF) == false)
            {
                // On failure both outputs still hold the unchanged copies.
                return false;
            }

            /// 定盤データの生成と，計測データから引く処理
            Remove(dataOriginal, dataRemoved, dataFitPolynomial, pLSF);
            return true;
        }
        /// <summary>
        /// Builds a new PolynomialLSF of the given degree. Its coefficients are not handed back.
        /// </summary>
        public static bool RemoveRegression(Data3DDouble dataOriginal,
                                            Data3DDouble dataRemoved,
                                            Data3DDouble dataFitPolynomial,
                                            int degreeOfPolynomial, 
                                            ROIsInt2D roi, ROIProcess roiProcess)
        {
            return RemoveRegression(dataOriginal, dataRemoved, dataFitPolynomial, new PolynomialLSF(degreeOfPolynomial), roi, roiProcess);
        }

        public static bool RemoveRegression(Data3DDouble dataOriginal,
                                            Data3DDouble dataRemoved,
                                            int degreeOfPolynomial,
                                            ROIsInt2D roi, ROIProcess roiProcess)
        {
            // The fitted surface goes into a local buffer that is discarded, so only the residuals
            // reach the caller.
            Data3DDouble dataFitPolynomial = new Data3DDouble();
            return RemoveRegression(dataOriginal, dataRemoved, dataFitPolynomial, degreeOfPolynomial, roi, roiProcess);
        }

        private static bool Fit(Data3DDouble dataOriginal, Data3DBool isValidByROI, PolynomialLSF pLSF)
        {
            // Flattenのための多項式の算出
            pLSF.Initial();
            for (int y = dataOriginal.LowerBoundY; y <= dataOriginal.UpperBoundY; y++)
                for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    if (dataOriginal.ZValidOutput(x, y) && isValidByROI[x, y])
                    {
                        // The abscissa is x + y in index units, so all points with the same index
                        // sum share one abscissa. For a single row this is x plus a constant.
                        pLSF.Input(x + y, dataOriginal[x, y]);
                    }
                }

            if (pLSF.Fit() == false)
            {
                return false;
            }

            return true;
        }

        private static void Remove(Data3DDouble dataOriginal, Data3DDouble dataRemoved, Data3DDouble dataFitPolynomial,PolynomialLSF pLSF)
        {
            for (int y = dataOriginal.LowerBoundY; y <= dataOriginal.UpperBoundY; y++)
                for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    // The ROI does not apply here: every valid point gets a fitted value and a
                    // residual, including points outside the ROI.
                    if (dataOriginal.ZValidOutput(x, y))
                    {
                        dataFitPolynomial[x, y] = pLSF.FittedY(x + y);
                        dataRemoved[x, y] = dataOriginal[x, y] - dataFitPolynomial[x, y];
                    }
                }
        }
    }
}
