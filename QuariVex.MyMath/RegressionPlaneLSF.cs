/*
 * Subtracts a least-squares plane from height data. RemoveRegression copies the input into
 * dataRemoved and builds a ROI mask. It then fits a PlaneLSF to the valid points inside the ROI
 * and subtracts the plane from every valid point, including points outside the ROI. The plane is
 * fed raw grid indices rather than pitch-scaled coordinates.
 */
using System;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    public sealed class RegressionPlaneLSF
    {
        public static bool RemoveRegression(Data3DDouble dataOriginal, Data3DDouble dataRemoved, ROIsInt3D roi, ROIProcess roiProcess)
        {
            dataOriginal.CopyTo(dataRemoved);

            /// ツール生成 : 基本的に次の順で生成
            Data3DBool isValidByROI = new Data3DBool(dataOriginal.DataNumX, dataOriginal.DataNumY);
            roi.GenerateROIProcessMatrix(isValidByROI, roiProcess);

            /// 計測データによるフィット
            PlaneLSF planeLSF = new PlaneLSF();
            // After a failed fit, dataRemoved still holds the unchanged copy.
            if (Fit(dataOriginal, isValidByROI, planeLSF) == false)
            {
                return false;
            }

            /// 定盤データの生成と，計測データから引く処理
            Remove(dataOriginal, dataRemoved, planeLSF);
            return true;
        }

        private static bool Fit(Data3DDouble dataOriginal, Data3DBool isValidByROI, PlaneLSF pLSF)
        {
            // Flattenのための平面の算出
            pLSF.Initial();
            for (int y = dataOriginal.LowerBoundY; y <= dataOriginal.UpperBoundY; y++)
                for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    if (dataOriginal.ZValidOutput(x, y) && isValidByROI[x, y])
                    {
                        // x and y go in as unscaled indices, so the plane's slopes are per grid
                        // step.
                        pLSF.Input(x, y, dataOriginal[x, y]);
                    }
                }

            if (pLSF.Fit() == false)
            {
                return false;
            }

            return true;
        }

        private static void Remove(Data3DDouble dataOriginal, Data3DDouble dataRemoved, PlaneLSF pLSF)
        {
            for (int y = dataOriginal.LowerBoundY; y <= dataOriginal.UpperBoundY; y++)
                for (int x = dataOriginal.LowerBoundX; x <= dataOriginal.UpperBoundX; x++)
                {
                    // Invalid points are skipped and keep the copied original values.
                    if (dataOriginal.ZValidOutput(x, y))
                    {
                        dataRemoved[x, y] = dataOriginal[x, y] - pLSF.Z(x, y);
                    }
                }
        }
    }
}
