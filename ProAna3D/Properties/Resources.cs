using System.Drawing;
using System.Resources;

namespace ProAna3D.Properties
{
    /// <summary>
    /// The program's own pictures (Properties/Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("ProAna3D.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// Equation of the sinusoidal profile
        /// </summary>
        internal static Bitmap SinusoidalProfile_Main_1
        {
            get { return (Bitmap)ResourceManager.GetObject("SinusoidalProfile_Main_1"); }
        }

        /// <summary>
        /// Equation of the orthogonal sinusoidal surface
        /// </summary>
        internal static Bitmap OrthogonalSinusoidalSurface_Main_3
        {
            get { return (Bitmap)ResourceManager.GetObject("OrthogonalSinusoidalSurface_Main_3"); }
        }
    }
}
