/*
 * Option sets for the 3D profile renderer: which grid lines to draw, colouring, line or fill
 * style, fill sampling quality, and where the Z scale is placed.
 */
using System.Drawing.Drawing2D;

namespace QuariVex.MyGraphics
{
    public enum Profile3DDrawDirection
    {
        X = 0,
        Y = 1,
        Both = 2,
    }
    public enum Profile3DDrawColorScheme
    {
        Unicolor = 0,
        Spectra = 1,
    }
    public enum Profile3DDrawPlotStyle
    {
        Line = 0,
        Fill = 1,
    }
    public enum Profile3DDrawPlotQuality
    {
        VeryLow = 0,
        Low = 1,
        Middle = 2,
        High = 3,
        VeryHigh = 4,
    }
    /// <summary>
    /// Left, Right, Top and Bottom pick the extreme corner on screen; the P values name fixed
    /// corners by X and Y index.
    /// </summary>
    public enum Profile3DDrawZAxisPosition
    {//공간상의 Z축 위치
        LocateFree = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4,
        P00 = 5,
        P10 = 6,
        P01 = 7,
        P11 = 8,
    }
}
