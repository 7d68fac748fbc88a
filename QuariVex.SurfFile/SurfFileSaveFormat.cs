/*
 * Target formats for saving a surface, with None as zero.
 */
namespace QuariVex.SurfFile
{
    public enum SurfFileSaveFormat
    {
        None = 0,
        SUF = 1,
        UDFASCII = 2,
        UDFBinary = 3,
        SUT = 4,
        SimpleText = 5,
        SimpleCSV = 6,
        ColumnXYZCSV = 7
    }
}
