/*
 * Four enumerations of load and save outcomes that share the same names and values: success is 1
 * and each failure is a distinct negative number from -1 to -10. Because the numbers match, a code
 * of one type converts to the same-named code of another through an int cast.
 */
namespace QuariVex.SurfFile
{
    public enum SIIErrorCode
    {
        /// <summary>
        /// NoError is 1 rather than 0, so a default-initialized value of this type matches no named
        /// member.
        /// </summary>
        NoError = 1,
        FileNotOpen = -1,
        FormatInvalid = -2,
        HeaderInvalid = -3,
        DataAreaInvalid = -4,
        DataShortage = -5,
        ZeroLengthFile = -6,
        MemoryError = -7,
        FileReadWriteError = -8,
        SaveOverRange = -9,
        InvalidData = -10
    }

    public enum DIErrorCode
    {
        NoError = 1,
        FileNotOpen = -1,
        FormatInvalid = -2,
        HeaderInvalid = -3,
        DataAreaInvalid = -4,
        DataShortage = -5,
        ZeroLengthFile = -6,
        MemoryError = -7,
        FileReadWriteError = -8,
        SaveOverRange = -9,
        InvalidData = -10
    }

    public enum UDFErrorCode
    {
        NoError = 1,
        FileNotOpen = -1,
        FormatInvalid = -2,
        HeaderInvalid = -3,
        DataAreaInvalid = -4,
        DataShortage = -5,
        ZeroLengthFile = -6,
        MemoryError = -7,
        FileReadWriteError = -8,
        SaveOverRange = -9,
        InvalidData = -10
    }

    public enum SurfFileErrorCode
    {
        /// <summary>
        /// The values are identical to those of the three enumerations above.
        /// </summary>
        NoError = 1,
        FileNotOpen = -1,
        FormatInvalid = -2,
        HeaderInvalid = -3,
        DataAreaInvalid = -4,
        DataShortage = -5,
        ZeroLengthFile = -6,
        MemoryError = -7,
        FileReadWriteError = -8,
        SaveOverRange = -9,
        InvalidData = -10
    }
}
