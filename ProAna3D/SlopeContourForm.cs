using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuariVex.Data3D;
using QuariVex.MyGraphics;
using QuariVex.MyMath;

namespace ProAna3D
{
    /// <summary>
    /// Analysis > Slope: a child window that shows the slope map of a surface (the size of the
    /// gradient at each point, without unit) as a contour with its colour bar. The XY unit, the
    /// contour size and the colour spectra are read from the registry key given to the
    /// constructor, under the value names of the contour window.
    /// </summary>
    public class SlopeContourForm : System.Windows.Forms.Form
    {
        public static readonly string STR_REG_KEY_UNIT_XY = "UnitXY";
        public static readonly string STR_REG_KEY_SIZE_CONTOUR_WIDTH = "SizeContourWidth";
        public static readonly string STR_REG_KEY_SIZE_CONTOUR_HEIGHT = "SizeContourHeight";
        public static readonly string STR_REG_KEY_COLOR_BAR_HEIGHT_SPECTRA = "ColorBarHeightSpectra";

        public static readonly UnitPrefix DEFAULT_UNIT_PREFIX_XY = UnitPrefix.u;
        public static readonly int DEFAULT_SIZE_CONTOUR_WIDTH = 300;
        public static readonly int DEFAULT_SIZE_CONTOUR_HEIGHT = 300;
        public static readonly SpectraIdentifier DEFAULT_SPECTRA_IDENTIFIER = SpectraIdentifier.Glow;
        public static readonly Font DEFAULT_FONT_SCALE = new Font("Arial", 16, FontStyle.Regular);

        private System.Windows.Forms.Panel panelContour;
        private System.ComponentModel.Container components = null;

        /// <summary>The slope data shown</summary>
        private Data3DDouble data = new Data3DDouble();
        private string strRegKey;
        private int significantFigure = 3;
        private TopoContour contourHandle;
        /// <summary>The slope map has no ROI; the contour drawing takes an empty set.</summary>
        private ROIsInt3D rois = new ROIsInt3D();

        /// <summary>
        /// The data is copied; the title is the data's file name with "-Slope" added.
        /// </summary>
        public SlopeContourForm(Data3DDouble slopeData, string regKey)
        {
            InitializeComponent();
            slopeData.CopyTo(this.data);
            this.Text = this.data.AddFilenameString("-Slope");
            this.strRegKey = regKey;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panelContour = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelContour
            // 
            this.panelContour.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContour.Location = new System.Drawing.Point(0, 0);
            this.panelContour.Name = "panelContour";
            this.panelContour.Size = new System.Drawing.Size(400, 360);
            this.panelContour.TabIndex = 0;
            this.panelContour.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelContourOnPaint);
            this.panelContour.Resize += new System.EventHandler(this.PanelContourOnResize);
            // 
            // SlopeContourForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 360);
            this.Controls.Add(this.panelContour);
            this.Name = "SlopeContourForm";
            this.ShowIcon = false;
            this.Text = "Slope";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }
        #endregion

        private void OnLoad(object sender, System.EventArgs e)
        {
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.strRegKey, true);
            if (regKey == null)
            {
                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.strRegKey);
            }
            Unit unitXY = new Unit(
                (UnitPrefix)Convert.ToInt32(regKey.GetValue(STR_REG_KEY_UNIT_XY, (int)DEFAULT_UNIT_PREFIX_XY)),
                "m", 1);
            Size sizeContour = new Size(
                Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIZE_CONTOUR_WIDTH, DEFAULT_SIZE_CONTOUR_WIDTH)),
                Convert.ToInt32(regKey.GetValue(STR_REG_KEY_SIZE_CONTOUR_HEIGHT, DEFAULT_SIZE_CONTOUR_HEIGHT)));
            SpectraIdentifier spectra = (SpectraIdentifier)Convert.ToInt32(
                regKey.GetValue(STR_REG_KEY_COLOR_BAR_HEIGHT_SPECTRA, (int)DEFAULT_SPECTRA_IDENTIFIER));
            regKey.Close();

            // The colour bar spans the slopes of the data.
            ColorSpectra colorSpectra = new ColorSpectra(spectra);
            colorSpectra.ZMax = CMyMath.Csfig(this.data.MaxZ, this.significantFigure);
            colorSpectra.ZMin = CMyMath.Csfig(this.data.MinZ, this.significantFigure);

            Graphics grfx = this.panelContour.CreateGraphics();
            this.contourHandle = new TopoContour(grfx, sizeContour, DEFAULT_FONT_SCALE, colorSpectra, this.BackColor, this.data);
            // The slope has no unit, and it is no height, so it is not shaded as one.
            this.contourHandle.Setting.TitleZ = "Slope";
            this.contourHandle.Setting.DoUseShader = false;
            this.contourHandle.SetXYUnit(unitXY, grfx, this.data);
            this.contourHandle.SetZUnit(new Unit(UnitPrefix.none, "", 1), grfx, this.data);
            grfx.Dispose();

            this.ClientSize = this.contourHandle.Setting.RectWholeDraw.Size;
        }

        private void PanelContourOnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.contourHandle == null)
            {
                return;
            }
            this.contourHandle.DrawContour(e.Graphics, this.data, this.rois, false);
        }

        private void PanelContourOnResize(object sender, System.EventArgs e)
        {
            // While minimised the panel has no usable size, so the previous draw size is kept.
            if (this.contourHandle == null || this.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            Graphics grfx = this.panelContour.CreateGraphics();
            this.contourHandle.ChangeDrawSize(grfx, this.data, this.rois, this.panelContour.Width, this.panelContour.Height);
            grfx.Dispose();
        }
    }
}
