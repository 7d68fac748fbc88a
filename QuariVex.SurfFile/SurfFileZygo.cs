/*
 * Reads the phase map of a big-endian binary Zygo file into a Data3DDouble. Load first checks the
 * magic number and header format through IsZygoFile, then reopens the file and fills instance
 * fields from fixed header offsets. LoadFileCreateData sizes the grid from the phase width and
 * height, with cameraRes as the spacing. LoadDataHeight then skips the header and the intensity
 * block and converts each 32-bit phase count to a height. These steps share the header fields, so
 * they must run in this order; a failing header step closes the reader, and errorCode records the
 * kind of failure.
 */
using System;
using System.Text;
using System.IO;

using QuariVex.MyMath;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    public class SurfFileZygo
    {
        /// <summary>
        /// Compared with the first four bytes of the file, read big-endian.
        /// </summary>
        public const int MAGIC_NUMBER = -2011495569;
        public const int HEADER_FORMAT_CONST = 1;
        /// <summary>
        /// The header size also gives the offset at which the intensity block starts.
        /// </summary>
        private const int HEADER_SIZE = 834; // header size (in bytes) for Format 1

        private const int SIZE_OF_1_DATA_INTENSITY = 2; // 1intensity = 16bit signed integer
        private const int SIZE_OF_1_DATA_PHASE = 4; // 1data = Zygo32

        private int headerSize;
        private int intensWidth, intensHeight, nBuckets, intensRange, numberOfBytesIntensity;
        private int phaseWidth, phaseHeight, numberOfBytesPhase;
        private string comment;
        private double intfScaleFactor;
        private double waveLengthIn;
        private double obliquityFactor;
        private double cameraRes; // physical size per pixel on camera [m]
        /// <summary>
        /// Holds 4096 or 32768, chosen by the code at offset 218, and is the divisor of the height
        /// scale.
        /// </summary>
        private int phaseRes;

        private SurfFileErrorCode ErrorCode { get { return errorCode; } }
        private SurfFileErrorCode errorCode = SurfFileErrorCode.NoError; 

        /// <summary>
        /// The high byte is read signed and the low byte unsigned, so bytes FF FE give -1*256 + 254
        /// = -2, and 00 01 give 1.
        /// </summary>
        private static Int32 ReadZygoInt16(BinaryReader br)
        {
            SByte a;
            int b;
            a = br.ReadSByte();
            b = br.ReadByte();
            return a * 256 + b;
        }

        /// <summary>
        /// The four bytes are reversed before BitConverter reads them, so on a little-endian
        /// machine 00 00 00 01 gives 1.
        /// </summary>
        private static Int32 ReadZygoInt32(BinaryReader br)
        {
            byte[] b1 = new byte[4];
            byte[] b2;

            for (int i = 0; i < 4; i++)
                b1[i] = br.ReadByte();

            b2 = new byte[4];

            for (int i = 0; i < 4; i++)
                b2[i] = b1[3-i];

            return BitConverter.ToInt32(b2, 0);
        }

        /// <summary>
        /// The same byte reversal as ReadZygoInt32, decoded as a 32-bit float and widened to
        /// double.
        /// </summary>
        private static Double ReadZygoReal32(BinaryReader br)
        {
            byte[] b1 = new byte[4];
            byte[] b2;

            for (int i = 0; i < 4; i++)
                b1[i] = br.ReadByte();

            b2 = new byte[4];

            for (int i = 0; i <4; i++)
                b2[i] = b1[3 - i];

            return BitConverter.ToSingle(b2, 0);
        }

        /// <summary>
        /// True only when the first four bytes equal MAGIC_NUMBER and the next two equal
        /// HEADER_FORMAT_CONST; an unopenable, empty or too-short file gives false.
        /// </summary>
        public static bool IsZygoFile(string filename)
        {
            BinaryReader br = null;

            FileStream fsin = null;
            try
            {
                fsin = new FileStream(filename, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                return false;
            }

            if (fsin.Length == 0)
            {
                fsin.Close(); return false;
            }

            br = new BinaryReader(fsin);

            try
            {
                int t = ReadZygoInt32(br);
                int v = ReadZygoInt16(br);
                if (t != MAGIC_NUMBER || v != HEADER_FORMAT_CONST)
                {
                    br.Close(); return false;
                }
            }
            catch
            {
                br.Close(); return false;
            }

            br.Close();
            return true;
        }

        public bool Load(string filename, Data3DDouble data)
        {
            // IsZygoFile opens and closes its own reader, so the file is opened a second time
            // here.
            if (IsZygoFile(filename) == false) return false;

            BinaryReader br = null;
            if (LoadFileOpen(filename, ref br) == false) return false;
            // The header must be read before the grid is created, because the width, height and
            // spacing come from it.
            if (LoadHeader(br) == false) return false;
            if (LoadFileCreateData(data) == false) return false;
            if (LoadData(br, data) == false) return false;

            // The comment is assigned only after every step has succeeded.
            data.Comment = comment;
            br.Close();

            return true;
        }

        private bool LoadFileOpen(string fileName, ref BinaryReader br)
        {
            FileStream fsin = null;
            try
            {
                fsin = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                errorCode = SurfFileErrorCode.FileNotOpen;
                return false;
            }

            if (fsin.Length == 0)
            {
                errorCode = SurfFileErrorCode.ZeroLengthFile;
                return false;
            }

            br = new BinaryReader(fsin);

            return true;
        }

        private bool LoadHeader(BinaryReader br)
        {
            // Each header helper seeks to its own absolute offset, so none of them depends on
            // where the previous read stopped.
            br.BaseStream.Seek(0, SeekOrigin.Begin);

            if (LoadHeaderSize(br) == false)
            {
                errorCode = SurfFileErrorCode.HeaderInvalid;
                return false;
            }

            if (LoadHeaderIntensity(br) == false)
            {
                errorCode = SurfFileErrorCode.HeaderInvalid;
                return false;
            }

            if (LoadHeaderPhase(br) == false)
            {
                errorCode = SurfFileErrorCode.HeaderInvalid;
                return false;
            }

            if (LoadHeaderComment(br) == false)
            {
                errorCode = SurfFileErrorCode.HeaderInvalid;
                return false;
            }

            if (LoadHeaderConvertNumbers(br) == false)
            {
                errorCode = SurfFileErrorCode.HeaderInvalid;
                return false;
            }

            return true;
        }

        private bool LoadHeaderSize(BinaryReader br)
        {
            try
            {
                // The size field follows the 4-byte magic number and the 2-byte format at offsets
                // 0 and 4.
                br.BaseStream.Seek(6, SeekOrigin.Begin);

                headerSize = ReadZygoInt32(br);
            }
            catch
            {
                br.Close();
                return false;
            }

            if (headerSize != HEADER_SIZE)
            {
                br.Close();
                return false;
            }

            return true;
        }

        private bool LoadHeaderIntensity(BinaryReader br)
        {
            try
            {
                // Offset 52 holds four 16-bit values followed by the 32-bit byte count of the
                // intensity block.
                br.BaseStream.Seek(52, SeekOrigin.Begin);

                intensWidth = ReadZygoInt16(br);
                intensHeight = ReadZygoInt16(br);
                nBuckets = ReadZygoInt16(br);
                intensRange = ReadZygoInt16(br);
                numberOfBytesIntensity = ReadZygoInt32(br);
            }
            catch
            {
                br.Close(); return false;
            }

            // check consistency
            if (intensWidth * intensHeight * nBuckets * SIZE_OF_1_DATA_INTENSITY != numberOfBytesIntensity)
            {
                // Reached when the stored count disagrees with the product; for example, 640×480
                // with 1 bucket needs 640*480*1*2 = 614400 bytes.
                br.Close(); return false;
            }

            return true;
        }

        private bool LoadHeaderPhase(BinaryReader br)
        {
            try
            {
                // Offset 68 holds the phase width and height, then the phase byte count.
                br.BaseStream.Seek(68, System.IO.SeekOrigin.Begin);

                phaseWidth = ReadZygoInt16(br);
                phaseHeight = ReadZygoInt16(br);
                numberOfBytesPhase = ReadZygoInt32(br);
            }
            catch
            {
                br.Close(); return false;
            }

            // check consistency
            if (phaseWidth * phaseHeight * SIZE_OF_1_DATA_PHASE != numberOfBytesPhase)
            {
                // For example, a 640×480 phase map needs 640*480*4 = 1228800 bytes.
                br.Close(); return false;
            }

            return true;
        }

        private bool LoadHeaderComment(BinaryReader br)
        {
            const int COMMENT2_START_POS = 80;
            const int COMMENT2_LENGTH = 82;
            const int COMMENT3_START_POS = 258;
            const int COMMENT3_LENGTH = 40;
            const int COMMENT4_START_POS = 320;
            const int COMMENT4_LENGTH = 40;

            // The single element defaults to the NUL character, so Trim strips only NUL padding
            // from both ends.
            char[] trimChar = new char[1];
            comment = "";
            try
            {
                // The first field has no title; a field that is empty after trimming adds nothing
                // to the comment.
                comment += LoadHeaderCommentGetOneComment(br, "", COMMENT2_START_POS, COMMENT2_LENGTH, trimChar);
                comment += LoadHeaderCommentGetOneComment(br, "PartNum", COMMENT3_START_POS, COMMENT3_LENGTH, trimChar);
                comment += LoadHeaderCommentGetOneComment(br, "PartSerNum", COMMENT4_START_POS, COMMENT4_LENGTH, trimChar);
            }
            catch
            {
                br.Close();
                return false;
            }

            return true;
        }

        private string LoadHeaderCommentGetOneComment(BinaryReader br, string commentTitle, int startPos, int length, char[] trimChars)
        {
            byte[] chars = new byte[length];
            br.BaseStream.Seek(startPos, SeekOrigin.Begin);
            chars = br.ReadBytes(length);

            // The bytes are decoded as UTF-16LE, whole characters only: an odd length drops its
            // last byte, for example 81 → 80 bytes → 40 chars.
            string comment = System.Text.Encoding.Unicode.GetString(chars, 0, length - length % 2);
            comment = comment.Trim(trimChars);

            if(comment.Length > 0)
            {
                // The title is joined without a separator: PartNum and A12 give "PartNum" + "A12"
                // + "\n".
                comment = commentTitle + comment + "\n";
            }

            return comment;
        }

        private bool LoadHeaderConvertNumbers(BinaryReader br)
        {
            try
            {
                // Six 32-bit floats follow offset 164; the third and fifth are read into v only to
                // step past them.
                br.BaseStream.Seek(164, SeekOrigin.Begin);

                intfScaleFactor = ReadZygoReal32(br);
                waveLengthIn = ReadZygoReal32(br);
                double v = ReadZygoReal32(br);
                obliquityFactor = ReadZygoReal32(br);
                v = ReadZygoReal32(br);
                cameraRes = ReadZygoReal32(br);
                // The helper seeks to offset 218 on its own, so the position left by the floats
                // does not matter.
                phaseRes = LoadHeaderConvertNumbersPhaseRes(br);
                if (phaseRes == -1)
                {
                    br.Close(); return false;
                }
            }
            catch
            {
                br.Close(); return false;
            }

            return true;
        }

        private int LoadHeaderConvertNumbersPhaseRes(BinaryReader br)
        {
            br.BaseStream.Seek(218, SeekOrigin.Begin);
            int v = ReadZygoInt16(br);
            int phaseRes = 0;
            // Code 0 maps to 4096 and code 1 to 32768; any other code returns -1, which rejects
            // the header.
            switch(v)
            {
                default:
                    phaseRes  = -1;
                    break;
                case 0:
                    phaseRes = 4096;
                    break;
                case 1:
                    phaseRes = 32768;
                    break;
            }

            return phaseRes;
        }

        private bool LoadFileCreateData(Data3DDouble data)
        {
            // cameraRes serves as both the X and the Y spacing; a failed Create is reported as
            // MemoryError.
            if (data.Create(phaseWidth, phaseHeight, cameraRes, cameraRes) == false)
            {
                errorCode = SurfFileErrorCode.MemoryError;
                return false;
            }

            return true;
        }

        private bool LoadData(BinaryReader br, Data3DDouble data)
        {
            if(LoadDataHeight(br, data) == false)
            {
                br.Close();
                return false;
            }

            return true;
        }

        private bool LoadDataHeight(BinaryReader br, Data3DDouble data)
        {
            // Phase data follow the header and the intensity block: 834 + 614400 = 615234.
            br.BaseStream.Seek(headerSize + numberOfBytesIntensity, SeekOrigin.Begin);
            // With a scale factor of 0.5, obliquity 1, a wavelength value of 632.8e-9 and phaseRes
            // 32768, each count is worth about 9.66e-12.
            double zScale = intfScaleFactor * obliquityFactor * waveLengthIn / phaseRes;

            int v = 0;
            // Rows are read outer and columns inner, over the grid's own bounds, matching the
            // row-major order of the file.
            for (int y = data.LowerBoundY; y <= data.UpperBoundY; y++)
            {
                for (int x = data.LowerBoundX; x <= data.UpperBoundX; x++)
                {
                    try
                    {
                        v = ReadZygoInt32(br);
                    }
                    catch
                    {
                        // A short file stops here with DataShortage; points already read keep
                        // their values.
                        errorCode = SurfFileErrorCode.DataShortage;
                        return false;
                    }

                    // Counts at or above 0x7ffffff8 mark the point invalid, and its height is left
                    // unwritten.
                    if (v >= 0x7ffffff8)
                    {
                        data.ZValidInput(x, y, false);
                    }
                    else
                    {
                        data.ZValidInput(x, y, true);
                        // With the scale above, a count of 1000 gives about 9.66e-9.
                        data[x, y] = v * zScale;
                    }
                }
            }

            return true;
        }
    }
}
