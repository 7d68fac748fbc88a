/*
 * Enumerations describing UDF surface files: checksum error handling, check type, compression,
 * element data type and ASCII or binary layout. Three of them are stored as 16-bit short values.
 */
namespace QuariVex.SurfFile
{
    public enum UDFCheckSumErrorAction
    {
        None = 0,
        InvalidateProfile = 1,
    }

    public enum UDFCheckType : short
    {
        None = 0,
        IntegerTrace = 1,
    }

    public enum UDFCompression : short
    {
        None = 0,
    }

    public enum UDFDataType : short
    {
        UCHAR = 0,
        UINTEGER = 1,
        ULONGINT = 2,
        FLOAT = 3,
        CHAR = 4,
        INTEGER = 5,
        LONGINT = 6,
        DOUBLE = 7
    }

    public enum UDFFileType
    {
        ASCII = 0,
        Binary = 1,
    }
}
