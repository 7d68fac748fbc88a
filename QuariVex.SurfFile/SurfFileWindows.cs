/*
 * Shows a save dialog and writes a Data3DDouble with the writer that matches the chosen file type.
 * The ref Format parameter brings in the last used format to preselect its filter. It returns the
 * chosen format, or None if the dialog is cancelled. Each branch shows an error box and returns
 * false when its writer fails. On success the data's FileName becomes the saved name without its
 * folder.
 */
using System.Windows.Forms;
using QuariVex.Data3D;

namespace QuariVex.SurfFile
{
    /// <summary>
    /// Window utility for Surf file loader and saver
    /// </summary>
    public abstract class SurfFileWindows
    {
        #region comment

        /// <summary>
        /// Processor name in memo
        /// </summary>
        private const string PROANA3D_ROI_ID = "ProAna3D.ROI";

        #endregion

        #region public methods
        /// <summary>
        /// 「名前を付けて保存」ウィンドウー処理をして，保存形式ごとに分岐する。
        /// </summary>
        public static bool FileSaveAs(Data3DDouble data, ref SurfFileSaveFormat Format,
                                      double scaleFactorXY, double scaleFactorZ)
        {
	        SaveFileDialog sfd=new SaveFileDialog();

	        sfd.Title = "Save as a Data File ";
            // Each entry is matched by its 1-based FilterIndex against the integer values of
            // SurfFileSaveFormat. This order and those enum values must change together, or files
            // are saved in the wrong format.
            string filter = "suf files(*.suf) |*.suf"
                            + "| UDF File - ASCII) (*.sdf) |*.sdf"
                            + "| UDF File - Binary(*.sdf) |*.sdf"
                            + "| Text File - Table(*.sut) |*.sut"
                            + "| Simple Text (*.txt) |*.txt"
                            + "| Simple CSV(*.csv) |*.csv"
                            + "| Column XYZ CSV(*.csv) |*.csv";
	        sfd.Filter = filter;
	        // Starting from the name without its extension lets the dialog add the extension of
	        // the selected filter.
	        sfd.FileName = System.IO.Path.GetFileNameWithoutExtension(data.FileName);
        
	        // None has no filter entry, so the .suf entry at index 1 is preselected.
	        sfd.FilterIndex = ( Format != SurfFileSaveFormat.None ) ? (int)Format : 1;

	        if ( sfd.ShowDialog() != DialogResult.OK )
	        {
                // The next call with this value starts again at the first filter.
                Format = SurfFileSaveFormat.None;
		        return false;
	        }

	        // Format is set before writing, so after a failed save the caller still receives the
	        // chosen format.
	        if ( sfd.FilterIndex == (int)SurfFileSaveFormat.SUF )
	        {
                Format = SurfFileSaveFormat.SUF;
		        SurfFileHandler suf=new SurfFileHandler();
		        // This writer signals failure by returning SurfFileFormat.ERROR instead of false.
		        if ( suf.Save(sfd.FileName, data) == SurfFileFormat.ERROR )
		        {
                    MessageBox.Show(string.Format("{0} could not be opened!", sfd.FileName)
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			        return false;
		        }
	        }
	        else if ( sfd.FilterIndex == (int)SurfFileSaveFormat.UDFASCII || sfd.FilterIndex == (int)SurfFileSaveFormat.UDFBinary )
	        {
		        SurfFileUDF sdf=new SurfFileUDF();
		        // ASCII UDF writes doubles and binary UDF writes integers. Both are saved with
		        // ZeroAverage set.
		        if ( sfd.FilterIndex == (int)SurfFileSaveFormat.UDFASCII )
                {
                    Format = SurfFileSaveFormat.UDFASCII;
			        sdf.FileType = UDFFileType.ASCII;
			        sdf.DataType = UDFDataType.DOUBLE;
		        }
		        else if ( sfd.FilterIndex == (int)SurfFileSaveFormat.UDFBinary )
                {
                    Format = SurfFileSaveFormat.UDFBinary;
			        sdf.FileType = UDFFileType.Binary;
			        sdf.DataType = UDFDataType.INTEGER;
		        }
		        sdf.ZeroAverage = true;
		        if ( !sdf.Save(sfd.FileName, data) )
		        {
                    MessageBox.Show(string.Format("{0} could not be opened!", sfd.FileName)
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			        return false;
		        }
	        }
	        else if ( sfd.FilterIndex == (int)SurfFileSaveFormat.SUT )
	        {
                Format = SurfFileSaveFormat.SUT;
		        SurfFileSUT02 sut=new SurfFileSUT02();
		        if ( !sut.Save(sfd.FileName, data) )
		        {
                    MessageBox.Show(string.Format("{0} could not be opened!", sfd.FileName)
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			        return false;
		        }
	        }
	        else if ( sfd.FilterIndex == (int)SurfFileSaveFormat.SimpleText )
	        {
                Format = SurfFileSaveFormat.SimpleText;
		        SurfFileText text=new SurfFileText();
                // In this method, only the text writer receives the XY and Z scale factors.
                if (!text.Save(sfd.FileName, data, scaleFactorXY, scaleFactorZ))
		        {
                    MessageBox.Show(string.Format("{0} could not be opened!", sfd.FileName)
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			        return false;
		        }
	        }
	        else if ( sfd.FilterIndex == (int)SurfFileSaveFormat.SimpleCSV )
	        {
                Format = SurfFileSaveFormat.SimpleCSV;
		        SurfFileCSV csv=new SurfFileCSV();
		        if ( !csv.Save(sfd.FileName, data) )
		        {
                    MessageBox.Show(string.Format("{0} could not be opened!", sfd.FileName)
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			        return false;
		        }
	        }
	        else if ( sfd.FilterIndex == (int)SurfFileSaveFormat.ColumnXYZCSV )
	        {
                Format = SurfFileSaveFormat.ColumnXYZCSV;
		        SurfFileColumnXYZCSV csv=new SurfFileColumnXYZCSV();
		        if ( !csv.Save(sfd.FileName, data) )
		        {
                    MessageBox.Show(string.Format("{0} could not be opened!", sfd.FileName)
                        , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			        return false;
		        }
	        }

            // Cancel and every failed write return earlier, so data.FileName changes only after
            // the dialog was accepted.
            data.FileName = System.IO.Path.GetFileName(sfd.FileName);

	        return true;
        }
        #endregion
    }
}
