/*
 * Computes material-ratio (bearing) curve parameters from a set of heights. Each constructor
 * copies the heights into an array and then calls DataPreProcess and CalcParameters in that order.
 * DataPreProcess sorts the array in descending order, so index i stands for material ratio
 * i/(n−1). Every later method reads that array, and the equivalent-line results also read the
 * least-squares line kept in a field. With fewer than MIN_DATA_NUM values the constructors return
 * before allocating the array, so every result stays zero and CalcZAtCertainMaterialRatio would
 * throw on the null array.
 */
using System;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    // 接種面積率曲線クラス
    public class AbbotFirestoneCurve
    {
        #region Private 変数

        /// <summary>
        /// データ
        /// </summary>
        private double[] data;

        /// <summary>
        /// Vm+
        /// </summary>
        private double vmp;

        /// <summary>
        /// Vv+
        /// </summary>
        private double vvp;

        /// <summary>
        /// Vmc
        /// </summary>
        private double vmc;

        /// <summary>
        /// Vvc
        /// </summary>
        private double vvc;

        /// <summary>
        /// Vmv
        /// </summary>
        private double vmv;

        /// <summary>
        /// Vvv
        /// </summary>
        private double vvv;

        /// <summary>
        /// Mr1
        /// </summary>
        private double mr1;

        /// <summary>
        /// Mr2
        /// </summary>
        private double mr2;

        /// <summary>
        /// Rpk
        /// </summary>
        private double rpk;

        /// <summary>
        /// Rk
        /// </summary>
        private double rk;

        /// <summary>
        /// Rvk
        /// </summary>
        private double rvk;

        #endregion

        #region Public 定数
        /// <summary>
        /// データ数の下限（適用可能な最小データ数）
        /// </summary>
        public const int MIN_DATA_NUM = 5;

        #endregion

        #region Public 属性

        /// <summary>
        /// Vm+, Vv+, Vv-, Vvvの境界となる閾値
        /// </summary>
        public double ThresholdPeakCore
        {
            get{ return this.thresholdPeakCore; }
        }

        /// <summary>
        /// Vmc, Vvcの境界となる閾値
        /// </summary>
        public double ThresholdCoreValley 
        { 
            get { return this.thresholdCoreValley; }
        }

        /// <summary>
        /// 等価直線を決める際の分割数
        /// </summary>
        public int NumOfDivForEquivalentLine 
        { 
            get { return this.numOfDivForEquivalentLine; } 
        }

        /// <summary>
        /// Vm+
        /// </summary>
        public double Vmp
        {
            get { return this.vmp; }
        }

        /// <summary>
        /// Vv+
        /// </summary>
        public double Vvp
        {
            get { return this.vvp; }
        }

        /// <summary>
        /// Vmc
        /// </summary>
        public double Vmc
        {
            get { return this.vmc; }
        }

        /// <summary>
        /// Vvc
        /// </summary>
        public double Vvc
        {
            get { return this.vvc; }
        }

        /// <summary>
        /// Vmv
        /// </summary>
        public double Vmv
        {
            get { return this.vmv; }
        }

        /// <summary>
        /// Vvv
        /// </summary>
        public double Vvv
        {
            get { return this.vvv; }
        }

        /// <summary>
        /// Mr1
        /// </summary>
        public double Mr1
        {
            get { return this.mr1; }
        }

        /// <summary>
        /// Mr2
        /// </summary>
        public double Mr2
        {
            get { return this.mr2; }
        }

        /// <summary>
        /// Rpk
        /// </summary>
        public double Rpk
        {
            get { return this.rpk; }
        }

        /// <summary>
        /// Rk
        /// </summary>
        public double Rk
        {
            get { return this.rk; }
        }

        /// <summary>
        /// Rvk
        /// </summary>
        public double Rvk
        {
            get { return this.rvk; }
        }


        #endregion

        #region その他のprivate 変数

        /// <summary>
        /// Material ratios in 0..1 at which the volume parameters split peak from core and core
        /// from valley. The four-argument constructors overwrite both values, even when they then
        /// return early for too little data.
        /// </summary>
        private double thresholdPeakCore = 0.1;
        private double thresholdCoreValley = 0.8;

        /// <summary>
        /// The equivalent-line search tries this many window start positions, each window spanning
        /// equivalentLineLength in material ratio. With the defaults the step is (1 − 0.4)/1000 =
        /// 0.0006, so starts run from 0 to 0.5994.
        /// </summary>
        private int numOfDivForEquivalentLine = 1000;
        private double equivalentLineLength = 0.4;
        /// <summary>
        /// DetermineEquivalentLine replaces this line, and Mr1/Mr2, Rpk, Rk, Rvk and
        /// CalcEquivalentLineZAtCertainMaterialRatio all read it.
        /// </summary>
        private LineLSF equivalentLine = new LineLSF();

        #endregion

        #region Constructor

        /// <summary>
        /// Sizes the array from TotalValidNumber and fills it with the points for which
        /// ZValidOutput is true, so both must count the same points. The row-by-row copy order does
        /// not matter because the values are sorted afterwards.
        /// </summary>
        public AbbotFirestoneCurve(Data3DDouble _data)
        {
            int validDataNumber = _data.TotalValidNumber;

            if (validDataNumber < MIN_DATA_NUM)
                return;

            data = new double[validDataNumber];

            int lowerBoundX = _data.LowerBoundX;
            int upperBoundX = _data.UpperBoundX;
            int lowerBoundY = _data.LowerBoundY;
            int upperBoundY = _data.UpperBoundY;

            int iY, dataIndex;
            for (iY = lowerBoundY, dataIndex = 0; iY <= upperBoundY; iY++)
            {
                for (int iX = lowerBoundX; iX <= upperBoundX; iX++)
                {
                    if (_data.ZValidOutput(iX, iY))
                    {
                        data[dataIndex] = _data[iX, iY];
                        dataIndex++;
                    }
                }
            }

            DataPreProcess();

            CalcParameters();
        }

        /// <summary>
        /// Stores the caller's search and threshold settings before the data-count check, so the
        /// properties report them even when no parameters are computed.
        /// </summary>
        public AbbotFirestoneCurve(Data3DDouble _data, int _numOfDivForEquivalentLine, double _thresholdPeakCore, double _thresholdCoreValley)
        {
            int validDataNumber = _data.TotalValidNumber;

            numOfDivForEquivalentLine = _numOfDivForEquivalentLine;
            thresholdPeakCore = _thresholdPeakCore;
            thresholdCoreValley = _thresholdCoreValley;

            if (validDataNumber < MIN_DATA_NUM)
                return;

            data = new double[validDataNumber];

            int lowerBoundX = _data.LowerBoundX;
            int upperBoundX = _data.UpperBoundX;
            int lowerBoundY = _data.LowerBoundY;
            int upperBoundY = _data.UpperBoundY;

            int iY, dataIndex;
            for (iY = lowerBoundY, dataIndex = 0; iY <= upperBoundY; iY++)
            {
                for (int iX = lowerBoundX; iX <= upperBoundX; iX++)
                {
                    if (_data.ZValidOutput(iX, iY))
                    {
                        data[dataIndex] = _data[iX, iY];
                        dataIndex++;
                    }
                }
            }

            DataPreProcess();

            CalcParameters();
        }


        /// <summary>
        /// Works on a copy, so sorting never reorders the caller's array.
        /// </summary>
        public AbbotFirestoneCurve(double[] _data)
        {
            int dataNum = _data.Length;

            if (dataNum < MIN_DATA_NUM)
                return;

            data = new double[dataNum];

            Array.Copy(_data, 0, data, 0, dataNum);

            DataPreProcess();

            CalcParameters();
        }

        public AbbotFirestoneCurve(double[] _data, int _numOfDivForEquivalentLine, double _thresholdPeakCore, double _thresholdCoreValley)
        {
            int dataNum = _data.Length;

            numOfDivForEquivalentLine = _numOfDivForEquivalentLine;
            thresholdPeakCore = _thresholdPeakCore;
            thresholdCoreValley = _thresholdCoreValley;

            if (dataNum < MIN_DATA_NUM)
                return;

            data = new double[dataNum];

            Array.Copy(_data, 0, data, 0, dataNum);

            DataPreProcess();

            CalcParameters();
        }

        #endregion


        #region データの前処理

        /// <summary>
        /// Ascending sort followed by reversal leaves data[0] as the highest point and data[n−1] as
        /// the lowest; the interpolation, integration and Rpk/Rvk loops all depend on this order.
        /// </summary>
        private void DataPreProcess()
        {
            Array.Sort(data);

            Array.Reverse(data);
        }

        #endregion


        #region パラメータ計算用メソッド

        private void CalcParameters()
        {
            // The S parameters are computed first but use only the sorted data; the volume
            // parameters do not read the equivalent line.
            CalcSParameters();

            CalcVolumeParameter();
        }

        #endregion


        #region （VmpとVvp）/（VmcとVvc）/（VmvとVvv）計算用メソッド

        // （VmpとVvp）/（VmcとVvc）/（VmvとVvv）を計算するメソッド
        private void CalcVolumeParameter()
        {
            // These three calls must run in this order, because Vmc and Vvc subtract the Vm+ and
            // Vv+ values, and Vmv and Vvv subtract the sums of the earlier ones.
            CalcVolumeParameterVmpVvp();

            CalcVolumeParameterVmcVvc();

            CalcVolumeParameterVmvVvv();
        }

        // （VmpとVvp）を計算するメソッド
        private void CalcVolumeParameterVmpVvp()
        {
            double temp;

            // Vm+ is the mean excess of all points above the height z0 at thresholdPeakCore. Vv+
            // is the box of height data[0] − z0 over the full unit ratio width, minus that
            // material.
            vmp = CalcVolumeParameterThresholdMaterialRatioIntegral(thresholdPeakCore, out temp);

            vvp = data[0] - temp - vmp;
        }

        // （VmcとVvc）を計算するメソッド
        private void CalcVolumeParameterVmcVvc()
        {
            double temp;

            // tempSum is the material above the height at thresholdCoreValley; removing Vm+ leaves
            // Vmc, and the void is found the same way using that threshold's z0.
            double tempSum = CalcVolumeParameterThresholdMaterialRatioIntegral(thresholdCoreValley, out temp);

            vmc = tempSum - vmp;

            vvc = data[0] - temp - tempSum - vvp;
        }

        // （VmvとVvv）を計算するメソッド
        private void CalcVolumeParameterVmvVvv()
        {
            // A threshold of 1 makes z0 the lowest point, so tempSum is the mean height above the
            // minimum and the void box spans the whole range data[0] − data[n−1].
            double tempSum = CalcVolumeParameterThresholdMaterialRatioIntegral(1 );

            vmv = tempSum - (vmp + vmc);

            vvv = data[0] - data[data.Length - 1] - (tempSum + vvp + vvc);
        }


        // 特定材料率における積分値を計算するメソッド(1回目オーバーロード)
        private double CalcVolumeParameterThresholdMaterialRatioIntegral(double threshold)
        {
            double temp;

            return CalcVolumeParameterThresholdMaterialRatioIntegral(threshold, out temp);
        }

        // 特定材料率における積分値を計算するメソッド(2回目オーバーロード)
        private double CalcVolumeParameterThresholdMaterialRatioIntegral(double threshold, out double z0)
        {
            z0 = CalcZAtCertainMaterialRatio(threshold);

            int dataNum = data.Length;

            double integratedValue = 0;

            for (int dataNo = 0; dataNo < dataNum; dataNo++)
            {
                if (data[dataNo] < z0)
                    break;

                integratedValue += data[dataNo] - z0;
            }

            return integratedValue / dataNum;
        }
        #endregion

        #region S（Spk、Sk、Svs）計算用メソッド

        // S（Spk、Sk、Svs）を計算するメソッド
        private void CalcSParameters()
        {
            // If the line fit fails, Mr1, Mr2, Rpk, Rk and Rvk all stay at zero.
            if (!DetermineEquivalentLine())
                return;

            // Mr1 and Mr2 are the curve's material ratios at the heights where the equivalent line
            // crosses ratio 0 and ratio 1.
            mr1 = CalcMaterialRatioAtCertainZ(equivalentLine.Z(0));
            mr2 = CalcMaterialRatioAtCertainZ(equivalentLine.Z(1));

            rpk = CalcRpk();

            rk = CalcRk();

            rvk = CalcRvk();
        }

        // Determine equivalent line
        private bool DetermineEquivalentLine()
        {
            // Slides a window of width equivalentLineLength along the curve and keeps the one with
            // the smallest height drop, which is the flattest section. Because the data descend,
            // the negated difference is never negative, and strict < keeps the first (highest)
            // window on ties. It then fits a line to curve points sampled at the same step inside
            // that window, about 667 points with the defaults.
            double stepOfEquivalentLineSearch = (1 - equivalentLineLength) / numOfDivForEquivalentLine;
            double minGradient = Double.MaxValue;
            double equivalentLineTemp_mrl = 0;
            double equivalentLineTemp_mru = equivalentLineLength;

            for (int i = 0; i < numOfDivForEquivalentLine; i++)
            {
                double mrl = stepOfEquivalentLineSearch * i;
                double mru = mrl + equivalentLineLength;
                double zTemp_mrl = CalcZAtCertainMaterialRatio(mrl);
                double gradient = -(CalcZAtCertainMaterialRatio(mru) - zTemp_mrl); // 逆符号

                if (gradient < minGradient)
                {
                    minGradient = gradient;
                    equivalentLineTemp_mrl = mrl;
                    equivalentLineTemp_mru = mru;
                }
            }

            equivalentLine = new LineLSF();

            for (double mr = equivalentLineTemp_mrl; mr < equivalentLineTemp_mru; mr += stepOfEquivalentLineSearch)
            {
                equivalentLine.Input(mr, CalcZAtCertainMaterialRatio(mr));
            }

            if (!equivalentLine.Fit())
                return false;

            return true;
        }

        // Rpk
        private double CalcRpk()
        {
            // Sums the rectangle areas (z − z0)/(n−1) of the points above the line's height at
            // ratio 0. The first point below z0 ends the loop after adding one closing strip,
            // whose width runs from that point's ratio to Mr1 and whose height is averaged with
            // the curve height at Mr1. Rpk is the height of a triangle with the same area and base
            // Mr1, i.e. 2·area/Mr1.
            int dataNum = data.Length;

            double sum1 = 0.0;
            double z0 = equivalentLine.Z(0);

            for (int iData = 0; iData < dataNum; iData++)
            {
                double z = data[iData];

                if ((iData > 0) && (z < z0))
                {
                    double zTemp = (data[iData - 1] + CalcZAtCertainMaterialRatio(mr1)) / 2.0;
                    double mrTemp = mr1 - (double)(iData) / (double)(dataNum - 1);

                    sum1 += (zTemp - z0) * mrTemp;
                    break;
                }

                sum1 += (z - z0) / (dataNum - 1);
            }

            return 2.0 * sum1 / mr1;
        }

        // Rk
        private double CalcRk()
        {
            // Rk is the negated coefficient A of the fitted equivalent line.
            return -equivalentLine.A;
        }

        // Rvk
        private double CalcRvk()
        {
            // Same as Rpk from the bottom: the area below z100 back to mr2 becomes a triangle with
            // base 1 − mr2.
            int dataNum = data.Length;

            double sum2 = 0.0;
            double z100 = equivalentLine.Z(1);

            // Walks upward from the second-lowest point, adding strips below z100, until the first
            // value above z100 closes the area with a strip that reaches back to Mr2.
            for (int iData = dataNum - 2; iData >= 0; iData--)
            {
                double z = data[iData];

                if (z > z100)
                {
                    double zTemp = (data[iData + 1] + CalcZAtCertainMaterialRatio(mr2)) / 2.0;
                    double mrTemp = (double)(iData) / (double)(dataNum - 1) - mr2;

                    sum2 += (z100 - zTemp) * mrTemp;
                    break;
                }

                sum2 += (z100 - z) / (dataNum - 1);
            }

            return 2.0 * sum2 / (1.0 - mr2);
        }

        // 任意の免材料率(mr)に対応するデータ数を計算するメソッド
        private int DataNumAtCertainMaterialRatio(double materialRatio)
        {
            int dataNum = data.Length;
            int dataNumAtCertainMR = (int)(dataNum * materialRatio) - 1;

            // 対応データ数が負の値になったり，存在するデータ数を超えないように
            dataNumAtCertainMR = System.Math.Max(0, dataNumAtCertainMR);
            dataNumAtCertainMR = System.Math.Min(dataNum, dataNumAtCertainMR);

            return dataNumAtCertainMR;
        }

        // 任意の免材料率(mr)に対応するZ方向高さを線形補間により決定するメソッド
        public double CalcZAtCertainMaterialRatio(double threshold)
        {
            if (threshold <= 0)
                return data[0];

            if (threshold >= 1)
                return data[data.Length - 1];

            int dataNum = data.Length;
            int dataNumAtCertainMR = (int)(dataNum * threshold) - 1;
            double tempMr1 = (double)dataNumAtCertainMR / (double)(dataNum - 1);
            int dataNumAtCertainMR2 = dataNumAtCertainMR + 1;
            double tempMr2 = (double)dataNumAtCertainMR2 / (double)(dataNum - 1);

            // 対応データ数が負の値になったり，存在するデータ数を超えないように
            if (dataNumAtCertainMR < 0)
                return (data[0]);
            if ((dataNumAtCertainMR > data.Length - 1) || (dataNumAtCertainMR2 > data.Length - 1))
                return (data[dataNum - 1]);

            double k = (data[dataNumAtCertainMR2] - data[dataNumAtCertainMR]) / (tempMr2 - tempMr1);
            double d = data[dataNumAtCertainMR] - k * tempMr1;

            return k * threshold + d;
        }

        // 任意の高さ(z(μm))に対応する材料率(%)を線形補間により決定するメソッド
        private double CalcMaterialRatioAtCertainZ(double z)
        {
            int dataNum = data.Length;
            
            if (z > data[0])
                return 0;

            if (z < data[dataNum - 1])
                return 1;
     
            int tempDataNo1 = 0;

            for (int dataNo = 0; dataNo < dataNum; dataNo++)
            {
                if (data[dataNo] < z)
                {
                    tempDataNo1 = dataNo;
                    break;
                }
            }

            double tempMr1 = CalcMaterialRatioAtCertainDataNo(tempDataNo1);
            double tempZ1 = CalcZAtCertainMaterialRatio(tempMr1);

            int tempDataNo2 = tempDataNo1 - 1;

            double tempMr2 = CalcMaterialRatioAtCertainDataNo(tempDataNo2);
            double tempZ2 = CalcZAtCertainMaterialRatio(tempMr2);

            if (tempZ1 == tempZ2)
                return tempMr1;

            double k = (tempMr1 - tempMr2) / (tempZ1 - tempZ2);
            double d = tempMr1 - k * tempZ1;

            return (k * z + d);
        }

        /// <summary>
        /// Clamps the index, so the −1 neighbour used by CalcMaterialRatioAtCertainZ maps to ratio
        /// 0.
        /// </summary>
        private double CalcMaterialRatioAtCertainDataNo(int dataNo)
        {
            int dataNum = data.Length;

            if (dataNo < 0)
                return (0);

            if (dataNo > dataNum - 1)
                return (1);

            return (double)(dataNo) / (double)(dataNum - 1);
        }

        // 等価直線上の任意の材料率(%)の高さ(Z(μm))を算出する関数
        public double CalcEquivalentLineZAtCertainMaterialRatio(double materialRatio)
        {
            materialRatio = System.Math.Max(0, materialRatio);
            materialRatio = System.Math.Min(1, materialRatio);

            return equivalentLine.Z(materialRatio);
        }

        #endregion


    }
}
