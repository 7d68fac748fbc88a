using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace QuariVex.MyToolbox
{
    /// <summary>
    /// File and file name helpers used by the windows of ProAna3D
    /// </summary>
    public static class MyFileTools
    {
        /// <summary>
        /// Image formats offered by SaveImageFile, in the order of the dialog's filter
        /// </summary>
        private static readonly ImageFormat[] imageFormats = {
            ImageFormat.Bmp, ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Tiff };
        private static readonly string[] imageExtensions = { "bmp", "png", "jpg", "gif", "tif" };

        /// <summary>
        /// Adds a string to a file name in front of its extension ("a.suf", "-ACC" gives "a-ACC.suf")
        /// </summary>
        public static string AddFilename(string filename, string addition)
        {
            string ext = Path.GetExtension(filename);
            return filename.Substring(0, filename.Length - ext.Length) + addition + ext;
        }

        /// <summary>
        /// Replaces the extension of a file name (the extension is given without the dot)
        /// </summary>
        public static string ChangeExtensions(string filename, string extension)
        {
            return Path.ChangeExtension(filename, extension);
        }

        /// <summary>
        /// Converts the name of an image format (ImageFormat.ToString, case ignored) to the format; BMP when unknown
        /// </summary>
        public static ImageFormat ConvertImageFormatStringToImageFormat(string formatName)
        {
            foreach (ImageFormat format in imageFormats)
            {
                if (string.Equals(format.ToString(), formatName, StringComparison.OrdinalIgnoreCase))
                {
                    return format;
                }
            }
            return ImageFormat.Bmp;
        }

        /// <summary>
        /// Deletes a directory with its contents; a directory that cannot be deleted stays
        /// </summary>
        public static void DeleteDirectory(string directory)
        {
            try
            {
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// Writes a text to a file, replacing the file
        /// </summary>
        public static void FileMakeText(string filename, string text)
        {
            File.WriteAllText(filename, text);
        }

        /// <summary>
        /// Returns the path of a file that does not exist yet in a directory (created when missing): prefix + number
        /// </summary>
        public static string GetUniqueFile(string directory, string prefix)
        {
            Directory.CreateDirectory(directory);
            for (int i = 1; ; i++)
            {
                string path = Path.Combine(directory, prefix + i);
                if (!File.Exists(path))
                {
                    return path;
                }
            }
        }

        /// <summary>
        /// Replaces the characters that a file name may not hold by a character;
        /// with allowDirectorySeparator the directory separators stay
        /// </summary>
        public static string ReplaceInvalidFileNameCharacters(string filename, char replacement, bool allowDirectorySeparator)
        {
            char[] invalid = allowDirectorySeparator ? Path.GetInvalidPathChars() : Path.GetInvalidFileNameChars();
            System.Text.StringBuilder sb = new System.Text.StringBuilder(filename);
            for (int i = 0; i < sb.Length; i++)
            {
                if (Array.IndexOf(invalid, sb[i]) >= 0 || (!allowDirectorySeparator && (sb[i] == '\\' || sb[i] == '/')))
                {
                    sb[i] = replacement;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Asks for a file name and saves an image in the chosen format.
        /// filename and format come in as the proposal and go out as the choice.
        /// Returns false only when saving failed; cancelling returns true.
        /// </summary>
        public static bool SaveImageFile(Bitmap bitmap, ref string filename, ref ImageFormat format)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
            int index = Array.IndexOf(imageFormats, ConvertImageFormatStringToImageFormat(format.ToString()));
            dialog.FilterIndex = index + 1;
            dialog.FileName = filename + "." + imageExtensions[index];
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return true;
            }
            format = imageFormats[dialog.FilterIndex - 1];
            filename = dialog.FileName;
            try
            {
                bitmap.Save(filename, format);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
