using QuariVex.MyMath;

namespace QuariVex.SurfFilter
{
    /// <summary>
    /// Progress dialog of the Gaussian filter; closing it cancels the filter
    /// </summary>
    public class GaussianFilterProgressDialog : ProgressDialog01
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="allDataNum">number of points to filter</param>
        public GaussianFilterProgressDialog(int allDataNum) : base(allDataNum, "Gaussian Filter")
        {
        }
    }
}
