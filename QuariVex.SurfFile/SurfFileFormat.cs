/*
 * Enumerations of recognized surface file formats, with ERROR as -1, and of two SUF layout
 * variants, where the first is the default.
 */
namespace QuariVex.SurfFile
{
    public enum SurfFileFormat
    {
        ERROR = -1,
        SUF = 1,
        UDF = 2, // UDFBinary, UDFASCII
        SUT = 3,
        XQT = 4,
        DI = 5,
        KeyenceVK9500CSV = 6,
        Zygo = 6,
        SimpleText2D = 7,
        KeyenceVK8550CSV = 8,
        MitakaCSV = 9,
        TaylorHobsonMOD = 10,
        TaylorHobsonPRF = 11
    }

    public enum SurfFileSUFFormat
    {
        IwateUniv = 0, // default
        KyungpookUniv = 1,
    }
}
