/*
 * Holds up to seven 2D profile parameters and turns each one that has been set into a row of the
 * result table through the SetData override of ResultTableForm. Every value starts at
 * Double.MaxValue, which SetData treats as unset and skips, so callers assign only the properties
 * they computed before the table is filled. Ra, Rz and Rq are shown in the unit given to the
 * constructor, RDq, RSk and RKu in a default unit, and Rdr as a percentage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ProAna3D
{
	/// <summary>
	/// BasicParamResultForm2D の概要の説明です。
	/// </summary>
	public class BasicParamResultForm2D : ResultTableForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

        public double Ra
        {
            set { ra = value; }
            get { return ra; }
        }
        public double Rz
        {
            set { rz = value; }
            get { return rz; }
        }

        public double Rq
        {
            set { rq = value; }
            get { return rq; }
        }
        public double RDq
        {
            set { rDq = value; }
            get { return rDq; }
        }
        public double RSk
        {
            set { rSk = value; }
            get { return rSk; }
        }
        public double RKu
        {
            set { rKu = value; }
            get { return rKu; }
        }
        public double Rdr
        {
            set { rdr = value; }
            get { return rdr; }
        }

        /// <summary>
        /// Double.MaxValue marks a value as not set, so assigning exactly Double.MaxValue through a
        /// property hides that row again.
        /// </summary>
        private double ra = Double.MaxValue;
        private double rz = Double.MaxValue;
        private double rq = Double.MaxValue;
        private double rDq = Double.MaxValue;
        private double rSk = Double.MaxValue;
        private double rKu = Double.MaxValue;
        private double rdr = Double.MaxValue;

        private string strRa = "Ra";
        private string strRz = "Rz (Rt,Ry)";
        private string strRq = "Rq";
        private string strRDq = "RDq";
        private string strRSk = "RSk";
        private string strRKu = "RKu";
        private string strRdr = "Rdr";

        /// <summary>
        /// Unit for Ra, Rz and Rq only; it remains a default Unit when the parameterless
        /// constructor is used.
        /// </summary>
        private QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit();

		public BasicParamResultForm2D()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

		}

        public BasicParamResultForm2D(QuariVex.MyMath.Unit _unitZ)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // Runs after InitializeComponent and replaces the default unit from the field
            // initializer.
            unitZ = _unitZ;
        }


		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent in this class never assigns components, so this null check
				// is what keeps Dispose from throwing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(290, 358);
            this.Name = "BasicParamResultForm";
            this.Text = "Basic Parameters";

        }
        #endregion

        protected override void SetData(System.Data.DataTable dt, ref int maxWidthParam, ref int maxWidthValue, ref int maxWidthUnit)
        {
            // One Graphics for this form is shared by every row call and disposed once the last
            // row has been handled.
            System.Drawing.Graphics g = this.CreateGraphics();

            // Rows are added in this fixed order and only for set values; the three width counters
            // go by ref through each call, so every row sees what earlier rows left in them and
            // the caller receives the final values.
            if (ra != Double.MaxValue) SetDataOneLine(strRa, ra, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (rz != Double.MaxValue) SetDataOneLine(strRz, rz, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (rq != Double.MaxValue) SetDataOneLine(strRq, rq, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            // RDq, RSk and RKu get a fresh default Unit rather than unitZ, so they do not carry
            // the height unit.
            if (rDq != Double.MaxValue) SetDataOneLine(strRDq, rDq, new QuariVex.MyMath.Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (rSk != Double.MaxValue) SetDataOneLine(strRSk, rSk, new QuariVex.MyMath.Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (rKu != Double.MaxValue) SetDataOneLine(strRKu, rKu, new QuariVex.MyMath.Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            // Rdr is scaled to percent and passed a literal "%" unit string, e.g. 0.025 is
            // displayed as 2.5 with "%".
            if (rdr!=Double.MaxValue) SetDataOneLine(strRdr, rdr * 100, "%", dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            g.Dispose();
        }
	}
}
