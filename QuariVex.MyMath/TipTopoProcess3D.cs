/*
 * Applies grey-scale morphology with a tip shape to height data. TipCompensation runs one erosion
 * pass, and Envelope runs a dilation followed by an erosion (a closing). Both passes go through
 * Morphology, which reads only its source array and writes a separate copy, and then through
 * SetResult, which stores the result and the residual, data minus result. The tip shape must be
 * generated through TipGeometry before either call, because an empty tip makes them return false.
 * An optional progress dialog is shared across the passes, and closing it stops the processing.
 */
using System;
using System.Windows.Forms;

using QuariVex.Data3D;

namespace QuariVex.MyMath
{
    /// <summary>
    /// 探針先端形状による形状処理（モルフォロジー演算）
    ///		TipCompensation: 先端形状の補償（収縮 erosion）  r(x) = min_d [ z(x+d) + t(d) ]
    ///		Envelope: 半径Rの球を上から転がしたときの包絡面（closing：膨張 dilation の後に収縮）
    ///			dilation  D(x) = max_d [ z(x+d) - t(d) ]（その先端で測ったときの先端の軌跡）
    /// 使い方
    ///		TipTopoProcess3D(data);で初期化し、TipGeometry.GenerateSphereTip(R);で先端形状を作る．
    ///		TipCompensation()またはEnvelope()の後、TopoProcessed（処理結果）とTopoResidual（元データ - 処理結果）を得る．
    /// 無効な点は無効のまま、近傍の計算には使わない．
    /// </summary>
    public class TipTopoProcess3D
    {
        private Data3DDouble data;
        private TipGeometry3D tipGeometry;
        private Data3DDouble topoProcessed;
        private Data3DDouble topoResidual;

        /// <summary>
        /// 先端形状（データのピッチで作る）
        /// </summary>
        public TipGeometry3D TipGeometry { get { return tipGeometry; } }
        /// <summary>
        /// 処理結果（元データのファイル名・コメント付き）
        /// </summary>
        public Data3DDouble TopoProcessed { get { return topoProcessed; } }
        /// <summary>
        /// 残差：元データ - 処理結果
        /// </summary>
        public Data3DDouble TopoResidual { get { return topoResidual; } }

        public TipTopoProcess3D(Data3DDouble _data)
        {
            data = _data;
            // The tip is built on the data's own pitch, so tip offsets count in data points; the
            // flag tells it whether the data is a single row.
            tipGeometry = new TipGeometry3D(data.PitchX, data.PitchY, data.DataNumY == 1);
        }

        /// <summary>
        /// 先端形状の補償．先端形状がないとき、または進捗ダイアログを閉じた（キャンセル）ときfalse
        /// </summary>
        /// <param name="showProgress">進捗ダイアログを出すかどうか</param>
        public bool TipCompensation(bool showProgress)
        {
            if (tipGeometry.Count == 0)
            {
                return false;
            }
            ProgressDialog01 pgform = StartProgress(showProgress, data.DataNumY, "Tip Compensation");
            Data3DDouble processed = new Data3DDouble();
            // On cancellation the method returns before SetResult, so TopoProcessed and
            // TopoResidual keep their previous values (null before any successful run).
            if (!Morphology(data, processed, false, pgform, 0))
            {
                return false;
            }
            EndProgress(pgform);
            SetResult(processed);
            return true;
        }

        /// <summary>
        /// 包絡面（closing）．先端形状がないとき、または進捗ダイアログを閉じた（キャンセル）ときfalse
        /// </summary>
        /// <param name="showProgress">進捗ダイアログを出すかどうか</param>
        public bool Envelope(bool showProgress)
        {
            if (tipGeometry.Count == 0)
            {
                return false;
            }
            // Both passes share one progress bar, which runs to 2 * DataNumY; the second pass
            // starts its count at DataNumY.
            ProgressDialog01 pgform = StartProgress(showProgress, 2 * data.DataNumY, "Envelope");
            Data3DDouble dilated = new Data3DDouble();
            Data3DDouble processed = new Data3DDouble();
            // The erosion reads the dilated array, not the original, and the short-circuit skips
            // it when the dilation was cancelled.
            if (!Morphology(data, dilated, true, pgform, 0)
                || !Morphology(dilated, processed, false, pgform, data.DataNumY))
            {
                return false;
            }
            EndProgress(pgform);
            SetResult(processed);
            return true;
        }

        /// <summary>
        /// dilation: max_d [src(x+d) - t(d)]、erosion: min_d [src(x+d) + t(d)]
        /// </summary>
        private bool Morphology(Data3DDouble src, Data3DDouble dst, bool dilation, ProgressDialog01 pgform, int progressOffset)
        {
            // Copying first gives dst the grid of src and keeps the points skipped below at their
            // source value.
            src.CopyTo(dst);
            for (int j = src.LowerBoundY; j <= src.UpperBoundY; j++)
            {
                for (int i = src.LowerBoundX; i <= src.UpperBoundX; i++)
                {
                    if (!src.ZValidOutput(i, j))
                    {
                        continue;
                    }
                    // Starting from the point's own value means a dilation never lowers it and an
                    // erosion never raises it. For example, an erosion at a point of 0.4 with a
                    // valid neighbour at 0.0 and tip height 0.05 gives min(0.4, 0.05) = 0.05.
                    double val = src[i, j];
                    for (int k = 0; k < tipGeometry.Count; k++)
                    {
                        int x = i + tipGeometry.OffsetX(k);
                        int y = j + tipGeometry.OffsetY(k);
                        // Neighbours for which ZValidOutput is false take no part, so invalid
                        // points never affect their surroundings.
                        if (!src.ZValidOutput(x, y))
                        {
                            continue;
                        }
                        if (dilation)
                        {
                            val = Math.Max(val, src[x, y] - tipGeometry.Height(k));
                        }
                        else
                        {
                            val = Math.Min(val, src[x, y] + tipGeometry.Height(k));
                        }
                    }
                    // Results go only to dst, so later points in the same pass still see the
                    // unmodified source.
                    dst[i, j] = val;
                }
                if (pgform != null)
                {
                    // Closing the dialog cancels the processing.
                    if (!pgform.Visible)
                    {
                        return false;
                    }
                    pgform.RenewProgressBar(progressOffset + j);
                    // DoEvents lets the dialog repaint and handle a close click, which the Visible
                    // check after the next row then sees.
                    Application.DoEvents();
                }
            }
            return true;
        }

        private void SetResult(Data3DDouble processed)
        {
            topoProcessed = processed;
            topoResidual = new Data3DDouble();
            data.CopyTo(topoResidual);
            for (int j = data.LowerBoundY; j <= data.UpperBoundY; j++)
            {
                for (int i = data.LowerBoundX; i <= data.UpperBoundX; i++)
                {
                    // The residual is taken at every index, invalid points included.
                    topoResidual[i, j] = data[i, j] - processed[i, j];
                }
            }
        }

        /// <summary>
        /// Returns null when no dialog is wanted; Morphology and EndProgress both accept null.
        /// </summary>
        private static ProgressDialog01 StartProgress(bool showProgress, int maximum, string title)
        {
            if (!showProgress)
            {
                return null;
            }
            ProgressDialog01 pgform = new ProgressDialog01(maximum, title);
            pgform.Show();
            return pgform;
        }

        private static void EndProgress(ProgressDialog01 pgform)
        {
            if (pgform != null)
            {
                pgform.Close();
            }
        }
    }
}
