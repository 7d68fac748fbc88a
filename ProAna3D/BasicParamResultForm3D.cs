/*
 * Builds the areal counterpart of the 2D parameter table, listing up to seven surface parameters
 * as rows through the SetData override of ResultTableForm. Each property starts at
 * Double.MaxValue, which SetData reads as unset, so only the values a caller actually assigns
 * appear in the table. Sa, Sz and Sq use the height unit passed to the constructor, SDq, SSk and
 * SKu a default unit, and Sdr is shown as a percentage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ProAna3D
{
	/// <summary>
	/// BasicParamResultForm3D の概要の説明です。
	/// </summary>
	public class BasicParamResultForm3D : ResultTableForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

        public double Sa
        {
            set { sa = value; }
            get { return sa; }
        }
        public double Sz
        {
            set { sz = value; }
            get { return sz; }
        }

        public double Sq
        {
            set { sq = value; }
            get { return sq; }
        }
        public double SDq
        {
            set { sDq = value; }
            get { return sDq; }
        }
        public double SSk
        {
            set { sSk = value; }
            get { return sSk; }
        }
        public double SKu
        {
            set { sKu = value; }
            get { return sKu; }
        }
        public double Sdr
        {
            set { sdr = value; }
            get { return sdr; }
        }

        /// <summary>
        /// Double.MaxValue is the unset marker; a genuine value equal to it cannot be displayed.
        /// </summary>
        private double sa = Double.MaxValue;
        private double sz = Double.MaxValue;
        private double sq = Double.MaxValue;
        private double sDq = Double.MaxValue;
        private double sSk = Double.MaxValue;
        private double sKu = Double.MaxValue;
        private double sdr = Double.MaxValue;

        private string strSa = "Sa";
        private string strSz = "Sz (St,Sy)";
        private string strSq = "Sq";
        private string strSDq = "SDq";
        private string strSSk = "SSk";
        private string strSKu = "SKu";
        private string strSdr = "Sdr";

        /// <summary>
        /// Height unit for Sa, Sz and Sq; the parameterless constructor leaves it as a default
        /// Unit.
        /// </summary>
        QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit();

		public BasicParamResultForm3D()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

        public BasicParamResultForm3D(QuariVex.MyMath.Unit _unitZ)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // Overrides the field initializer's default unit after the designer setup has run.
            unitZ = _unitZ;
        }

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// Here InitializeComponent creates a Container, so this call releases it when
					// the form is disposed.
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
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		protected override void SetData(System.Data.DataTable dt, ref int maxWidthParam,ref int maxWidthValue, ref int maxWidthUnit)
        {

            // A single Graphics for this form is handed to every row call and disposed after the
            // last row.
            System.Drawing.Graphics g = this.CreateGraphics();

            // Row order is fixed by these statements, and unset values are skipped; the width
            // counters pass by ref through each call, so later rows and the caller see whatever
            // earlier rows left in them.
            if (sa != Double.MaxValue) SetDataOneLine(strSa, sa, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (sz != Double.MaxValue) SetDataOneLine(strSz, sz, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (sq != Double.MaxValue) SetDataOneLine(strSq, sq, unitZ, dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            // SDq, SSk and SKu receive a new default Unit instead of unitZ, so the height unit is
            // not attached to them.
            if (sDq != Double.MaxValue) SetDataOneLine(strSDq, sDq, new QuariVex.MyMath.Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (sSk != Double.MaxValue) SetDataOneLine(strSSk, sSk, new QuariVex.MyMath.Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            if (sKu != Double.MaxValue) SetDataOneLine(strSKu, sKu, new QuariVex.MyMath.Unit(), dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);
            // Sdr is multiplied by 100 and labelled "%", so a stored 0.031 is displayed as 3.1 %.
            if (sdr != Double.MaxValue) SetDataOneLine(strSdr, sdr*100, "%", dt, ref maxWidthParam, ref maxWidthValue, ref maxWidthUnit, g);

            g.Dispose();

        }
    }
}
