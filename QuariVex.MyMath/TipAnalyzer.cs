/*
 * Turns a measured tip surface into a table of contact depth against projected area. It cuts the
 * surface at evenly spaced heights below its highest point and delegates the area at each cut to
 * HeightAreaAnalyzer.
 */
using System;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 上向きに測った探針（圧子）形状の解析
    /// 使い方
    ///		TipAnalyzer(data);で初期化
    ///		HeightAreaAnalysis(ref areaConDeps, heightInterval);で接触深さと投影面積の組を得る．
    /// </summary>
    public class TipAnalyzer
    {
        private Data3DDouble data;

        public TipAnalyzer(Data3DDouble _data)
        {
            data = _data;
        }

        /// <summary>
        /// 先端（最大高さ）から深さ h = heightInterval, 2*heightInterval, ... （データの高さの範囲まで）の
        /// 等高線で囲まれた投影面積 A(h)（高さ max - h 以上の面積）を求める．
        /// 配列は結果の数で作り直す．面積を求められないときは長さ0でfalse．
        /// </summary>
        public bool HeightAreaAnalysis(ref AreaContactDepth[] areaConDeps, double heightInterval)
        {
            HeightAreaAnalyzer analyzer = new HeightAreaAnalyzer(data);
            int n = 0;
            if (heightInterval > 0 && analyzer.DataMax > analyzer.DataMin)
            {
                // There is one entry per whole interval in the height range: max 10, min 0 and
                // interval 3 give 3 entries at depths 3, 6 and 9, measured at heights 7, 4 and 1.
                n = (int)Math.Floor((analyzer.DataMax - analyzer.DataMin) / heightInterval);
            }
            // A non-positive interval or flat data leaves n at 0, so the array is empty and the
            // method returns false.
            areaConDeps = new AreaContactDepth[n];
            for (int i = 0; i < n; i++)
            {
                double depth = (i + 1) * heightInterval;
                areaConDeps[i].contactDepth = depth;
                areaConDeps[i].area = analyzer.GetHigherArea(analyzer.DataMax - depth);
            }
            return n > 0;
        }
    }
}
