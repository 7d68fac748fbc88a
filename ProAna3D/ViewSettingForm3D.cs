/*
 * Edits the drawing settings of a 3D profile window in a tabbed dialog, stores them in the
 * registry under HKEY_CURRENT_USER and raises Apply so a listener can redraw. OnLoad fills the
 * controls from the window's draw settings. It then builds two hidden instances of the same form
 * as snapshots: one of the values on load, which Cancel restores, and one of the last applied
 * values, which OK and Apply compare against. Applying writes the registry, decides whether the
 * drawn profile must change, raises Apply, syncs back the window size and takes a new snapshot.
 * The Auto check boxes and their value fields keep each other consistent through the shown,
 * autoCheckChanging and unitZChanging flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.MyGraphics;
using QuariVex.MyMath;

namespace ProAna3D
{
	/// <summary>
	/// Every instance builds the full control tree. Only the visible dialog is shown to the user.
	/// The snapshot instances are never shown, so their controls serve only as storage that CopyTo
	/// writes and that IsEqual and _IsRedrawProfileNeeded read.
	/// </summary>
	public class ViewSettingForm3D : System.Windows.Forms.Form
	{
		#region デザイナ部分へのアクセサおよびデリゲート
		/// <summary>
		/// Only 0 to 2 select a tab. Other values leave the selection unchanged, so the Light tab
		/// cannot be chosen through this setter.
		/// </summary>
		public int PageNo
		{
			// Set-only: there is no getter, so callers cannot read back which page is selected.
			set
			{
				// The numbers follow this mapping, not the tab order. The tabs are added as View &
				// Window, Plot, Scale & Background, Light, so PageNo 1 selects the third tab and
				// PageNo 2 the second.
				switch (value)
				{
					case 0:
						tabControl1.SelectedTab = tabPageViewAndWindow;
						break;
					
					case 1:
						tabControl1.SelectedTab = tabPageScaleAndBackground;
						break;
					
					case 2:
						tabControl1.SelectedTab = tabPagePlot;
						break;
					
				}
			}
		}
		
		/// <summary>
		/// Read by Apply listeners. BtnApplyOnClick sets it before raising Apply, and
		/// ButtonOKOnClick sets it before calling BtnApplyOnClick.
		/// </summary>
		public bool IsRedrawProfileNeeded { get { return isRedrawProfileNeeded; } }
		
		#endregion
		
		#region アクセサ・デリゲート・フィールド変数等追加部分
		
		/// <summary>
		/// Raised with this form as sender on Apply, on OK or Cancel when something changed, and on
		/// each Apply press in the scale font dialog.
		/// </summary>
		public event EventHandler Apply;
		
		/// <summary>
		/// Starts as true. It becomes false only when the last apply changed nothing that affects
		/// the drawing.
		/// </summary>
		private bool isRedrawProfileNeeded = true;	//形状描画のON/OFF（全ての条件に合致しない場合、つまり描画条件が他と全て等しい場合にのみfalseになる、基本的にはtrue）
		
		#endregion
		
		#region コンストラクタ，デストラクタ，初期化関数
		/// <summary>
		/// The auto values are fixed for the dialog's lifetime, and the snapshot copies receive the
		/// same ones.
		/// </summary>
		public ViewSettingForm3D(string regKey, Topo3DForm form,double _zMagAutoValue,double _plotIntervalAutoValueLineX,double _plotIntervalAutoValueLineY,double _plotIntervalAutoValueFillX ,double _plotIntervalAutoValueFillY)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// The profile window supplies the initial values, the data's Z range for the auto
			// settings and the significant-figure count used when values are rounded for display.
			profile3DForm = form;
			// False until OnLoad finishes, so the guarded handlers ignore every value written
			// while loading.
			shown=false;
			strRegKey=regKey;
			// The auto values are stored as passed in. Whenever plot-interval Auto is on, the
			// plot-interval values are written into the fields, with the plot style choosing
			// between the line and fill pair.
			zMagAutoValue=_zMagAutoValue;
			plotIntervalAutoValueLineX=_plotIntervalAutoValueLineX;
			plotIntervalAutoValueLineY=_plotIntervalAutoValueLineY;
			plotIntervalAutoValueFillX=_plotIntervalAutoValueFillX;
			plotIntervalAutoValueFillY=_plotIntervalAutoValueFillY;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region デザイナ部分
		#region デザイナで生成したコンポーネント
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageScaleAndBackground;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.PictureBox pictureBoxColorScaleText;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBoxColorBackGround;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pictureBoxColorScaleLine;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button buttonScaleFont;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// The XY and Z unit lists hold m, mm, um, nm and pm. WriteRegistry and
		/// ComboBoxUnitZOnSelectedIndexChanged take the prefix from the first letter of the text,
		/// and they treat plain m as no prefix.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxUnitXY;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxUnitZ;
		private System.Windows.Forms.TabPage tabPagePlot;
		/// <summary>
		/// The item order Uni-Color, Circulation, Glow, Gray is relied on by index in SetPlotColor,
		/// ShowColorBar, PictureBoxColorPlotOnClick and WriteRegistryKindOfPlotColor.
		/// </summary>
		private System.Windows.Forms.ListBox listBoxSpectraSelection;
		private System.Windows.Forms.CheckBox checkBoxColorBarHeightAuto;
		private System.Windows.Forms.Label labelColorBarZUint;
		private System.Windows.Forms.TextBox textBoxColorBarHeightMin;
		private System.Windows.Forms.TextBox textBoxColorBarHeightMax;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown numericUpDownThx;
		private System.Windows.Forms.NumericUpDown numericUpDownThy;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.NumericUpDown numericUpDownWindowSizeHeight;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown numericUpDownWindowSizeWidth;
		private System.Windows.Forms.NumericUpDown numericUpDownLineWidthProfile;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown numericUpDownZAxisLength;
		private System.Windows.Forms.Label label1ZAxisLengthUnit;
		private System.Windows.Forms.ComboBox comboBoxZAxisPosition;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.PictureBox pictureBoxColorZZero;
		private System.Windows.Forms.CheckBox checkBoxZZeroDoDraw;
		private System.Windows.Forms.RadioButton radioButtonLineDirectionX;
		private System.Windows.Forms.RadioButton radioButtonLineDirectionY;
		private System.Windows.Forms.RadioButton radioButtonLineDirectionXY;
		private System.Windows.Forms.GroupBox groupBoxPlotInterval;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.NumericUpDown numericUpDownPlotIntervalX;
		private System.Windows.Forms.NumericUpDown numericUpDownPlotIntervalY;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox checkBoxMagnificationAuto;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.CheckBox checkBoxZAxisLengthAuto;	//Z軸の長さが自動ならtrue
		private System.Windows.Forms.CheckBox checkBoxPlotIntervalAuto;
		private System.Windows.Forms.TabPage tabPageViewAndWindow;
		private System.Windows.Forms.NumericUpDown numericUpDownLineWidthScale;
		private System.Windows.Forms.PictureBox pictureBoxColorPlot;
		private System.Windows.Forms.NumericUpDown numericUpDownZMagnification;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Label labelColorBarZ;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.CheckBox checkBoxShowProgress;
		private System.Windows.Forms.CheckBox checkBoxFixedSize;
		private System.Windows.Forms.TabPage tabPageLight;
		private System.Windows.Forms.CheckBox checkBoxApplyLighting;
		private System.Windows.Forms.GroupBox groupBoxLightWhole;
		private System.Windows.Forms.NumericUpDown numericUpDownLightAmbient;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.NumericUpDown numericUpDownLightSpecularCoef;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.NumericUpDown numericUpDownLightSpecularPower;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.PictureBox pictureBoxLightColor;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.NumericUpDown numericUpDownLightDiffuse;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.NumericUpDown numericUpDownLightPower;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		/// <summary>
		/// Index 0 is Line and 1 is Fill. The plot-interval Auto handlers pick the line or fill
		/// auto values by this index.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxPlotStyle;
		private System.Windows.Forms.GroupBox groupBoxLine;
		private System.Windows.Forms.CheckBox checkBoxTrimImageEdgesForCopy;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The path is relative to HKEY_CURRENT_USER.
		/// </summary>
		private string strRegKey;				//レジストリディレクトリのパス
		/// <summary>
		/// The Z unit in which the Z-axis length and the colour-bar limits are shown.
		/// ComboBoxUnitZOnSelectedIndexChanged changes its prefix and rewrites those fields, and
		/// WriteRegistry converts them back to base units with it.
		/// </summary>
		private Unit unitZ;						//Z軸の単位
		/// <summary>
		/// Read for initial values, auto values and the significant-figure count. This class only
		/// reads from it.
		/// </summary>
		private Topo3DForm profile3DForm;		//表示している形状ウィンドウのハンドル
		/// <summary>
		/// Stays false in the hidden snapshot copies, because OnLoad never runs for them.
		/// </summary>
		private bool shown;						//ダイアログが表示されたらtrue
		
		#endregion
		
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSettingForm3D));
			this.buttonOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageViewAndWindow = new System.Windows.Forms.TabPage();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.numericUpDownThy = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.numericUpDownThx = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBoxFixedSize = new System.Windows.Forms.CheckBox();
			this.numericUpDownWindowSizeHeight = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.numericUpDownWindowSizeWidth = new System.Windows.Forms.NumericUpDown();
			this.tabPagePlot = new System.Windows.Forms.TabPage();
			this.label24 = new System.Windows.Forms.Label();
			this.comboBoxPlotStyle = new System.Windows.Forms.ComboBox();
			this.checkBoxShowProgress = new System.Windows.Forms.CheckBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.textBoxColorBarHeightMax = new System.Windows.Forms.TextBox();
			this.listBoxSpectraSelection = new System.Windows.Forms.ListBox();
			this.labelColorBarZ = new System.Windows.Forms.Label();
			this.checkBoxColorBarHeightAuto = new System.Windows.Forms.CheckBox();
			this.labelColorBarZUint = new System.Windows.Forms.Label();
			this.pictureBoxColorPlot = new System.Windows.Forms.PictureBox();
			this.textBoxColorBarHeightMin = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.checkBoxMagnificationAuto = new System.Windows.Forms.CheckBox();
			this.numericUpDownZMagnification = new System.Windows.Forms.NumericUpDown();
			this.groupBoxPlotInterval = new System.Windows.Forms.GroupBox();
			this.checkBoxPlotIntervalAuto = new System.Windows.Forms.CheckBox();
			this.numericUpDownPlotIntervalY = new System.Windows.Forms.NumericUpDown();
			this.label18 = new System.Windows.Forms.Label();
			this.numericUpDownPlotIntervalX = new System.Windows.Forms.NumericUpDown();
			this.label17 = new System.Windows.Forms.Label();
			this.groupBoxLine = new System.Windows.Forms.GroupBox();
			this.radioButtonLineDirectionXY = new System.Windows.Forms.RadioButton();
			this.radioButtonLineDirectionY = new System.Windows.Forms.RadioButton();
			this.radioButtonLineDirectionX = new System.Windows.Forms.RadioButton();
			this.label11 = new System.Windows.Forms.Label();
			this.numericUpDownLineWidthProfile = new System.Windows.Forms.NumericUpDown();
			this.tabPageScaleAndBackground = new System.Windows.Forms.TabPage();
			this.checkBoxTrimImageEdgesForCopy = new System.Windows.Forms.CheckBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.checkBoxZAxisLengthAuto = new System.Windows.Forms.CheckBox();
			this.numericUpDownZAxisLength = new System.Windows.Forms.NumericUpDown();
			this.label1ZAxisLengthUnit = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label16 = new System.Windows.Forms.Label();
			this.pictureBoxColorZZero = new System.Windows.Forms.PictureBox();
			this.checkBoxZZeroDoDraw = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.comboBoxZAxisPosition = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pictureBoxColorScaleText = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBoxColorBackGround = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBoxColorScaleLine = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonScaleFont = new System.Windows.Forms.Button();
			this.numericUpDownLineWidthScale = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxUnitXY = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxUnitZ = new System.Windows.Forms.ComboBox();
			this.tabPageLight = new System.Windows.Forms.TabPage();
			this.checkBoxApplyLighting = new System.Windows.Forms.CheckBox();
			this.groupBoxLightWhole = new System.Windows.Forms.GroupBox();
			this.numericUpDownLightAmbient = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.numericUpDownLightSpecularCoef = new System.Windows.Forms.NumericUpDown();
			this.label19 = new System.Windows.Forms.Label();
			this.numericUpDownLightSpecularPower = new System.Windows.Forms.NumericUpDown();
			this.label20 = new System.Windows.Forms.Label();
			this.pictureBoxLightColor = new System.Windows.Forms.PictureBox();
			this.label21 = new System.Windows.Forms.Label();
			this.numericUpDownLightDiffuse = new System.Windows.Forms.NumericUpDown();
			this.label22 = new System.Windows.Forms.Label();
			this.numericUpDownLightPower = new System.Windows.Forms.NumericUpDown();
			this.label23 = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabPageViewAndWindow.SuspendLayout();
			this.groupBox9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowSizeHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowSizeWidth)).BeginInit();
			this.tabPagePlot.SuspendLayout();
			this.groupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorPlot)).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZMagnification)).BeginInit();
			this.groupBoxPlotInterval.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlotIntervalY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlotIntervalX)).BeginInit();
			this.groupBoxLine.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthProfile)).BeginInit();
			this.tabPageScaleAndBackground.SuspendLayout();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZAxisLength)).BeginInit();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorZZero)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorBackGround)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthScale)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.tabPageLight.SuspendLayout();
			this.groupBoxLightWhole.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightAmbient)).BeginInit();
			this.groupBox10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularCoef)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLightColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightDiffuse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightPower)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(21, 281);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(140, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOKOnClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(337, 281);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(140, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelOnClick);
			// 
			// btnApply
			// 
			this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApply.Location = new System.Drawing.Point(179, 281);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(140, 23);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.BtnApplyOnClick);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageViewAndWindow);
			this.tabControl1.Controls.Add(this.tabPagePlot);
			this.tabControl1.Controls.Add(this.tabPageScaleAndBackground);
			this.tabControl1.Controls.Add(this.tabPageLight);
			this.tabControl1.Location = new System.Drawing.Point(10, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(473, 259);
			this.tabControl1.TabIndex = 3;
			// 
			// tabPageViewAndWindow
			// 
			this.tabPageViewAndWindow.Controls.Add(this.groupBox9);
			this.tabPageViewAndWindow.Controls.Add(this.groupBox3);
			this.tabPageViewAndWindow.Location = new System.Drawing.Point(4, 22);
			this.tabPageViewAndWindow.Name = "tabPageViewAndWindow";
			this.tabPageViewAndWindow.Size = new System.Drawing.Size(465, 233);
			this.tabPageViewAndWindow.TabIndex = 2;
			this.tabPageViewAndWindow.Text = "View & Window";
			this.tabPageViewAndWindow.Visible = false;
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.label12);
			this.groupBox9.Controls.Add(this.numericUpDownThy);
			this.groupBox9.Controls.Add(this.label10);
			this.groupBox9.Controls.Add(this.numericUpDownThx);
			this.groupBox9.Controls.Add(this.label15);
			this.groupBox9.Controls.Add(this.pictureBox1);
			this.groupBox9.Controls.Add(this.label3);
			this.groupBox9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox9.Location = new System.Drawing.Point(15, 15);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(253, 126);
			this.groupBox9.TabIndex = 0;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "&View Point";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(17, 98);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(99, 12);
			this.label12.TabIndex = 4;
			this.label12.Text = "( -180 <    < 180 )";
			// 
			// numericUpDownThy
			// 
			this.numericUpDownThy.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownThy.Increment = new decimal(new int[] {5, 0, 0, 0});
			this.numericUpDownThy.Location = new System.Drawing.Point(56, 73);
			this.numericUpDownThy.Maximum = new decimal(new int[] {180, 0, 0, 0});
			this.numericUpDownThy.Minimum = new decimal(new int[] {180, 0, 0, -2147483648});
			this.numericUpDownThy.Name = "numericUpDownThy";
			this.numericUpDownThy.Size = new System.Drawing.Size(48, 19);
			this.numericUpDownThy.TabIndex = 3;
			this.numericUpDownThy.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(17, 75);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(24, 12);
			this.label10.TabIndex = 2;
			this.label10.Text = "Thy";
			// 
			// numericUpDownThx
			// 
			this.numericUpDownThx.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownThx.Increment = new decimal(new int[] {5, 0, 0, 0});
			this.numericUpDownThx.Location = new System.Drawing.Point(56, 23);
			this.numericUpDownThx.Maximum = new decimal(new int[] {89, 0, 0, 0});
			this.numericUpDownThx.Minimum = new decimal(new int[] {89, 0, 0, -2147483648});
			this.numericUpDownThx.Name = "numericUpDownThx";
			this.numericUpDownThx.Size = new System.Drawing.Size(48, 19);
			this.numericUpDownThx.TabIndex = 1;
			this.numericUpDownThx.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label15.Location = new System.Drawing.Point(17, 25);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(24, 12);
			this.label15.TabIndex = 0;
			this.label15.Text = "Thx";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(138, 18);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(96, 94);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(17, 49);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(87, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "( -90 <    < 90 )";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.checkBoxFixedSize);
			this.groupBox3.Controls.Add(this.numericUpDownWindowSizeHeight);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.numericUpDownWindowSizeWidth);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(287, 15);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(152, 125);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "&Window Size (in Pixels)";
			// 
			// checkBoxFixedSize
			// 
			this.checkBoxFixedSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxFixedSize.Location = new System.Drawing.Point(20, 86);
			this.checkBoxFixedSize.Name = "checkBoxFixedSize";
			this.checkBoxFixedSize.Size = new System.Drawing.Size(104, 28);
			this.checkBoxFixedSize.TabIndex = 4;
			this.checkBoxFixedSize.Text = "&Fixed Size";
			// 
			// numericUpDownWindowSizeHeight
			// 
			this.numericUpDownWindowSizeHeight.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownWindowSizeHeight.Increment = new decimal(new int[] {10, 0, 0, 0});
			this.numericUpDownWindowSizeHeight.Location = new System.Drawing.Point(77, 56);
			this.numericUpDownWindowSizeHeight.Maximum = new decimal(new int[] {5000, 0, 0, 0});
			this.numericUpDownWindowSizeHeight.Minimum = new decimal(new int[] {10, 0, 0, 0});
			this.numericUpDownWindowSizeHeight.Name = "numericUpDownWindowSizeHeight";
			this.numericUpDownWindowSizeHeight.Size = new System.Drawing.Size(50, 19);
			this.numericUpDownWindowSizeHeight.TabIndex = 3;
			this.numericUpDownWindowSizeHeight.Value = new decimal(new int[] {10, 0, 0, 0});
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(15, 58);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(38, 12);
			this.label9.TabIndex = 2;
			this.label9.Text = "Height";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(16, 25);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(33, 12);
			this.label8.TabIndex = 0;
			this.label8.Text = "Width";
			// 
			// numericUpDownWindowSizeWidth
			// 
			this.numericUpDownWindowSizeWidth.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownWindowSizeWidth.Increment = new decimal(new int[] {10, 0, 0, 0});
			this.numericUpDownWindowSizeWidth.Location = new System.Drawing.Point(76, 23);
			this.numericUpDownWindowSizeWidth.Maximum = new decimal(new int[] {5000, 0, 0, 0});
			this.numericUpDownWindowSizeWidth.Minimum = new decimal(new int[] {10, 0, 0, 0});
			this.numericUpDownWindowSizeWidth.Name = "numericUpDownWindowSizeWidth";
			this.numericUpDownWindowSizeWidth.Size = new System.Drawing.Size(50, 19);
			this.numericUpDownWindowSizeWidth.TabIndex = 1;
			this.numericUpDownWindowSizeWidth.Value = new decimal(new int[] {10, 0, 0, 0});
			// 
			// tabPagePlot
			// 
			this.tabPagePlot.Controls.Add(this.label24);
			this.tabPagePlot.Controls.Add(this.comboBoxPlotStyle);
			this.tabPagePlot.Controls.Add(this.checkBoxShowProgress);
			this.tabPagePlot.Controls.Add(this.groupBox8);
			this.tabPagePlot.Controls.Add(this.groupBox5);
			this.tabPagePlot.Controls.Add(this.groupBoxPlotInterval);
			this.tabPagePlot.Controls.Add(this.groupBoxLine);
			this.tabPagePlot.Location = new System.Drawing.Point(4, 22);
			this.tabPagePlot.Name = "tabPagePlot";
			this.tabPagePlot.Size = new System.Drawing.Size(465, 233);
			this.tabPagePlot.TabIndex = 1;
			this.tabPagePlot.Text = "Plot";
			this.tabPagePlot.Visible = false;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label24.Location = new System.Drawing.Point(235, 157);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(31, 12);
			this.label24.TabIndex = 4;
			this.label24.Text = "Style";
			// 
			// comboBoxPlotStyle
			// 
			this.comboBoxPlotStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPlotStyle.Items.AddRange(new object[] {
				"Line",
				"Fill"});
			this.comboBoxPlotStyle.Location = new System.Drawing.Point(275, 153);
			this.comboBoxPlotStyle.Name = "comboBoxPlotStyle";
			this.comboBoxPlotStyle.Size = new System.Drawing.Size(75, 20);
			this.comboBoxPlotStyle.TabIndex = 5;
			this.comboBoxPlotStyle.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPlotStyleOnSelectedIndexChanged);
			// 
			// checkBoxShowProgress
			// 
			this.checkBoxShowProgress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxShowProgress.Location = new System.Drawing.Point(340, 204);
			this.checkBoxShowProgress.Name = "checkBoxShowProgress";
			this.checkBoxShowProgress.Size = new System.Drawing.Size(119, 24);
			this.checkBoxShowProgress.TabIndex = 6;
			this.checkBoxShowProgress.Text = "&Show Progress";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.textBoxColorBarHeightMax);
			this.groupBox8.Controls.Add(this.listBoxSpectraSelection);
			this.groupBox8.Controls.Add(this.labelColorBarZ);
			this.groupBox8.Controls.Add(this.checkBoxColorBarHeightAuto);
			this.groupBox8.Controls.Add(this.labelColorBarZUint);
			this.groupBox8.Controls.Add(this.pictureBoxColorPlot);
			this.groupBox8.Controls.Add(this.textBoxColorBarHeightMin);
			this.groupBox8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox8.Location = new System.Drawing.Point(224, 9);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(222, 130);
			this.groupBox8.TabIndex = 3;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "&Color";
			// 
			// textBoxColorBarHeightMax
			// 
			this.textBoxColorBarHeightMax.Enabled = false;
			this.textBoxColorBarHeightMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxColorBarHeightMax.Location = new System.Drawing.Point(134, 18);
			this.textBoxColorBarHeightMax.Name = "textBoxColorBarHeightMax";
			this.textBoxColorBarHeightMax.Size = new System.Drawing.Size(64, 19);
			this.textBoxColorBarHeightMax.TabIndex = 1;
			this.textBoxColorBarHeightMax.Text = "0.0";
			this.textBoxColorBarHeightMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxColorbarHeightKeyPress);
			this.textBoxColorBarHeightMax.Leave += new System.EventHandler(this.TextBoxColorBarHeightMaxOnLeave);
			// 
			// listBoxSpectraSelection
			// 
			this.listBoxSpectraSelection.ItemHeight = 12;
			this.listBoxSpectraSelection.Items.AddRange(new object[] {
				"Uni-Color",
				"Circulation",
				"Glow",
				"Gray"});
			this.listBoxSpectraSelection.Location = new System.Drawing.Point(17, 18);
			this.listBoxSpectraSelection.Name = "listBoxSpectraSelection";
			this.listBoxSpectraSelection.Size = new System.Drawing.Size(64, 88);
			this.listBoxSpectraSelection.TabIndex = 0;
			this.listBoxSpectraSelection.SelectedIndexChanged += new System.EventHandler(this.ListBoxSpectraSelectionOnSelectedIndexChanged);
			// 
			// labelColorBarZ
			// 
			this.labelColorBarZ.Enabled = false;
			this.labelColorBarZ.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelColorBarZ.Location = new System.Drawing.Point(140, 108);
			this.labelColorBarZ.Name = "labelColorBarZ";
			this.labelColorBarZ.Size = new System.Drawing.Size(24, 16);
			this.labelColorBarZ.TabIndex = 4;
			this.labelColorBarZ.Text = "Z , ";
			// 
			// checkBoxColorBarHeightAuto
			// 
			this.checkBoxColorBarHeightAuto.Enabled = false;
			this.checkBoxColorBarHeightAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxColorBarHeightAuto.Location = new System.Drawing.Point(132, 44);
			this.checkBoxColorBarHeightAuto.Name = "checkBoxColorBarHeightAuto";
			this.checkBoxColorBarHeightAuto.Size = new System.Drawing.Size(56, 24);
			this.checkBoxColorBarHeightAuto.TabIndex = 3;
			this.checkBoxColorBarHeightAuto.Text = "A&uto";
			this.checkBoxColorBarHeightAuto.CheckedChanged += new System.EventHandler(this.CheckBoxColorBarHeightAutoOnCheckedChanged);
			// 
			// labelColorBarZUint
			// 
			this.labelColorBarZUint.Enabled = false;
			this.labelColorBarZUint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelColorBarZUint.Location = new System.Drawing.Point(167, 108);
			this.labelColorBarZUint.Name = "labelColorBarZUint";
			this.labelColorBarZUint.Size = new System.Drawing.Size(32, 16);
			this.labelColorBarZUint.TabIndex = 5;
			this.labelColorBarZUint.Text = "um";
			// 
			// pictureBoxColorPlot
			// 
			this.pictureBoxColorPlot.Location = new System.Drawing.Point(95, 19);
			this.pictureBoxColorPlot.Name = "pictureBoxColorPlot";
			this.pictureBoxColorPlot.Size = new System.Drawing.Size(24, 80);
			this.pictureBoxColorPlot.TabIndex = 2;
			this.pictureBoxColorPlot.TabStop = false;
			this.pictureBoxColorPlot.Click += new System.EventHandler(this.PictureBoxColorPlotOnClick);
			// 
			// textBoxColorBarHeightMin
			// 
			this.textBoxColorBarHeightMin.Enabled = false;
			this.textBoxColorBarHeightMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBoxColorBarHeightMin.Location = new System.Drawing.Point(134, 82);
			this.textBoxColorBarHeightMin.Name = "textBoxColorBarHeightMin";
			this.textBoxColorBarHeightMin.Size = new System.Drawing.Size(70, 19);
			this.textBoxColorBarHeightMin.TabIndex = 2;
			this.textBoxColorBarHeightMin.Text = "0.0";
			this.textBoxColorBarHeightMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxColorbarHeightKeyPress);
			this.textBoxColorBarHeightMin.Leave += new System.EventHandler(this.TextBoxColorBarHeightMinOnLeave);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.checkBoxMagnificationAuto);
			this.groupBox5.Controls.Add(this.numericUpDownZMagnification);
			this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox5.Location = new System.Drawing.Point(18, 10);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(185, 52);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "&Z Magnification";
			// 
			// checkBoxMagnificationAuto
			// 
			this.checkBoxMagnificationAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxMagnificationAuto.Location = new System.Drawing.Point(102, 19);
			this.checkBoxMagnificationAuto.Name = "checkBoxMagnificationAuto";
			this.checkBoxMagnificationAuto.Size = new System.Drawing.Size(50, 24);
			this.checkBoxMagnificationAuto.TabIndex = 1;
			this.checkBoxMagnificationAuto.Text = "&Auto";
			this.checkBoxMagnificationAuto.CheckedChanged += new System.EventHandler(this.CheckBoxMagnificationAutoOnCheckChanged);
			// 
			// numericUpDownZMagnification
			// 
			this.numericUpDownZMagnification.DecimalPlaces = 2;
			this.numericUpDownZMagnification.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownZMagnification.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDownZMagnification.Location = new System.Drawing.Point(17, 22);
			this.numericUpDownZMagnification.Maximum = new decimal(new int[] {1000000000, 0, 0, 0});
			this.numericUpDownZMagnification.Name = "numericUpDownZMagnification";
			this.numericUpDownZMagnification.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownZMagnification.TabIndex = 0;
			this.numericUpDownZMagnification.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownZMagnification.ValueChanged += new System.EventHandler(this.NumericUpDownZMagnificationOnValueChanged);
			this.numericUpDownZMagnification.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownZMagnificationOnKeyPress);
			// 
			// groupBoxPlotInterval
			// 
			this.groupBoxPlotInterval.Controls.Add(this.checkBoxPlotIntervalAuto);
			this.groupBoxPlotInterval.Controls.Add(this.numericUpDownPlotIntervalY);
			this.groupBoxPlotInterval.Controls.Add(this.label18);
			this.groupBoxPlotInterval.Controls.Add(this.numericUpDownPlotIntervalX);
			this.groupBoxPlotInterval.Controls.Add(this.label17);
			this.groupBoxPlotInterval.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxPlotInterval.Location = new System.Drawing.Point(18, 69);
			this.groupBoxPlotInterval.Name = "groupBoxPlotInterval";
			this.groupBoxPlotInterval.Size = new System.Drawing.Size(187, 83);
			this.groupBoxPlotInterval.TabIndex = 1;
			this.groupBoxPlotInterval.TabStop = false;
			this.groupBoxPlotInterval.Text = "&Plot Interval";
			// 
			// checkBoxPlotIntervalAuto
			// 
			this.checkBoxPlotIntervalAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxPlotIntervalAuto.Location = new System.Drawing.Point(106, 20);
			this.checkBoxPlotIntervalAuto.Name = "checkBoxPlotIntervalAuto";
			this.checkBoxPlotIntervalAuto.Size = new System.Drawing.Size(50, 24);
			this.checkBoxPlotIntervalAuto.TabIndex = 2;
			this.checkBoxPlotIntervalAuto.Text = "&Auto";
			this.checkBoxPlotIntervalAuto.CheckedChanged += new System.EventHandler(this.CheckBoxPlotIntervalAutoOnCheckedChanged);
			// 
			// numericUpDownPlotIntervalY
			// 
			this.numericUpDownPlotIntervalY.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownPlotIntervalY.Location = new System.Drawing.Point(38, 48);
			this.numericUpDownPlotIntervalY.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPlotIntervalY.Name = "numericUpDownPlotIntervalY";
			this.numericUpDownPlotIntervalY.Size = new System.Drawing.Size(40, 19);
			this.numericUpDownPlotIntervalY.TabIndex = 4;
			this.numericUpDownPlotIntervalY.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPlotIntervalY.ValueChanged += new System.EventHandler(this.numericUpDownPlotIntervalYOnValueChanged);
			this.numericUpDownPlotIntervalY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownPlotIntervalYOnKeyPress);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label18.Location = new System.Drawing.Point(14, 50);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(12, 12);
			this.label18.TabIndex = 3;
			this.label18.Text = "Y";
			// 
			// numericUpDownPlotIntervalX
			// 
			this.numericUpDownPlotIntervalX.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownPlotIntervalX.Location = new System.Drawing.Point(38, 22);
			this.numericUpDownPlotIntervalX.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPlotIntervalX.Name = "numericUpDownPlotIntervalX";
			this.numericUpDownPlotIntervalX.Size = new System.Drawing.Size(40, 19);
			this.numericUpDownPlotIntervalX.TabIndex = 1;
			this.numericUpDownPlotIntervalX.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPlotIntervalX.ValueChanged += new System.EventHandler(this.NumericUpDownPlotIntervalXOnValueChanged);
			this.numericUpDownPlotIntervalX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownPlotIntervalXOnKeyPress);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label17.Location = new System.Drawing.Point(14, 24);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(12, 12);
			this.label17.TabIndex = 0;
			this.label17.Text = "X";
			// 
			// groupBoxLine
			// 
			this.groupBoxLine.Controls.Add(this.radioButtonLineDirectionXY);
			this.groupBoxLine.Controls.Add(this.radioButtonLineDirectionY);
			this.groupBoxLine.Controls.Add(this.radioButtonLineDirectionX);
			this.groupBoxLine.Controls.Add(this.label11);
			this.groupBoxLine.Controls.Add(this.numericUpDownLineWidthProfile);
			this.groupBoxLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxLine.Location = new System.Drawing.Point(18, 158);
			this.groupBoxLine.Name = "groupBoxLine";
			this.groupBoxLine.Size = new System.Drawing.Size(187, 68);
			this.groupBoxLine.TabIndex = 2;
			this.groupBoxLine.TabStop = false;
			this.groupBoxLine.Text = "&Line";
			// 
			// radioButtonLineDirectionXY
			// 
			this.radioButtonLineDirectionXY.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonLineDirectionXY.Location = new System.Drawing.Point(119, 18);
			this.radioButtonLineDirectionXY.Name = "radioButtonLineDirectionXY";
			this.radioButtonLineDirectionXY.Size = new System.Drawing.Size(50, 24);
			this.radioButtonLineDirectionXY.TabIndex = 2;
			this.radioButtonLineDirectionXY.Text = "X , Y";
			// 
			// radioButtonLineDirectionY
			// 
			this.radioButtonLineDirectionY.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonLineDirectionY.Location = new System.Drawing.Point(67, 18);
			this.radioButtonLineDirectionY.Name = "radioButtonLineDirectionY";
			this.radioButtonLineDirectionY.Size = new System.Drawing.Size(31, 24);
			this.radioButtonLineDirectionY.TabIndex = 1;
			this.radioButtonLineDirectionY.Text = "Y";
			// 
			// radioButtonLineDirectionX
			// 
			this.radioButtonLineDirectionX.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonLineDirectionX.Location = new System.Drawing.Point(15, 18);
			this.radioButtonLineDirectionX.Name = "radioButtonLineDirectionX";
			this.radioButtonLineDirectionX.Size = new System.Drawing.Size(31, 24);
			this.radioButtonLineDirectionX.TabIndex = 0;
			this.radioButtonLineDirectionX.Text = "X";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(18, 46);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(33, 12);
			this.label11.TabIndex = 3;
			this.label11.Text = "&Width";
			// 
			// numericUpDownLineWidthProfile
			// 
			this.numericUpDownLineWidthProfile.Enabled = false;
			this.numericUpDownLineWidthProfile.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownLineWidthProfile.Location = new System.Drawing.Point(68, 43);
			this.numericUpDownLineWidthProfile.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownLineWidthProfile.Name = "numericUpDownLineWidthProfile";
			this.numericUpDownLineWidthProfile.Size = new System.Drawing.Size(48, 19);
			this.numericUpDownLineWidthProfile.TabIndex = 4;
			this.numericUpDownLineWidthProfile.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// tabPageScaleAndBackground
			// 
			this.tabPageScaleAndBackground.Controls.Add(this.checkBoxTrimImageEdgesForCopy);
			this.tabPageScaleAndBackground.Controls.Add(this.groupBox7);
			this.tabPageScaleAndBackground.Controls.Add(this.groupBox6);
			this.tabPageScaleAndBackground.Controls.Add(this.label13);
			this.tabPageScaleAndBackground.Controls.Add(this.comboBoxZAxisPosition);
			this.tabPageScaleAndBackground.Controls.Add(this.groupBox2);
			this.tabPageScaleAndBackground.Controls.Add(this.buttonScaleFont);
			this.tabPageScaleAndBackground.Controls.Add(this.numericUpDownLineWidthScale);
			this.tabPageScaleAndBackground.Controls.Add(this.label4);
			this.tabPageScaleAndBackground.Controls.Add(this.groupBox1);
			this.tabPageScaleAndBackground.Location = new System.Drawing.Point(4, 22);
			this.tabPageScaleAndBackground.Name = "tabPageScaleAndBackground";
			this.tabPageScaleAndBackground.Size = new System.Drawing.Size(465, 233);
			this.tabPageScaleAndBackground.TabIndex = 0;
			this.tabPageScaleAndBackground.Text = "Scale & Background";
			// 
			// checkBoxTrimImageEdgesForCopy
			// 
			this.checkBoxTrimImageEdgesForCopy.AutoSize = true;
			this.checkBoxTrimImageEdgesForCopy.Location = new System.Drawing.Point(34, 200);
			this.checkBoxTrimImageEdgesForCopy.Name = "checkBoxTrimImageEdgesForCopy";
			this.checkBoxTrimImageEdgesForCopy.Size = new System.Drawing.Size(167, 16);
			this.checkBoxTrimImageEdgesForCopy.TabIndex = 9;
			this.checkBoxTrimImageEdgesForCopy.Text = "Trim Image Edges For Copy";
			this.checkBoxTrimImageEdgesForCopy.UseVisualStyleBackColor = true;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.checkBoxZAxisLengthAuto);
			this.groupBox7.Controls.Add(this.numericUpDownZAxisLength);
			this.groupBox7.Controls.Add(this.label1ZAxisLengthUnit);
			this.groupBox7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox7.Location = new System.Drawing.Point(16, 14);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(198, 54);
			this.groupBox7.TabIndex = 0;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "&Z-axis Length";
			// 
			// checkBoxZAxisLengthAuto
			// 
			this.checkBoxZAxisLengthAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxZAxisLengthAuto.Location = new System.Drawing.Point(124, 19);
			this.checkBoxZAxisLengthAuto.Name = "checkBoxZAxisLengthAuto";
			this.checkBoxZAxisLengthAuto.Size = new System.Drawing.Size(54, 24);
			this.checkBoxZAxisLengthAuto.TabIndex = 2;
			this.checkBoxZAxisLengthAuto.Text = "&Auto";
			this.checkBoxZAxisLengthAuto.CheckedChanged += new System.EventHandler(this.CheckBoxZAxisLengthAutoOnCheckedChanged);
			// 
			// numericUpDownZAxisLength
			// 
			this.numericUpDownZAxisLength.DecimalPlaces = 2;
			this.numericUpDownZAxisLength.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownZAxisLength.Location = new System.Drawing.Point(17, 22);
			this.numericUpDownZAxisLength.Maximum = new decimal(new int[] {-1530494976, 232830, 0, 0});
			this.numericUpDownZAxisLength.Name = "numericUpDownZAxisLength";
			this.numericUpDownZAxisLength.Size = new System.Drawing.Size(56, 19);
			this.numericUpDownZAxisLength.TabIndex = 0;
			this.numericUpDownZAxisLength.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownZAxisLength.ValueChanged += new System.EventHandler(this.NumericUpDownZAxisLengthOnValueChanged);
			this.numericUpDownZAxisLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownZAxisLengthOnKeyPress);
			// 
			// label1ZAxisLengthUnit
			// 
			this.label1ZAxisLengthUnit.AutoSize = true;
			this.label1ZAxisLengthUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1ZAxisLengthUnit.Location = new System.Drawing.Point(83, 24);
			this.label1ZAxisLengthUnit.Name = "label1ZAxisLengthUnit";
			this.label1ZAxisLengthUnit.Size = new System.Drawing.Size(20, 12);
			this.label1ZAxisLengthUnit.TabIndex = 1;
			this.label1ZAxisLengthUnit.Text = "um";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label16);
			this.groupBox6.Controls.Add(this.pictureBoxColorZZero);
			this.groupBox6.Controls.Add(this.checkBoxZZeroDoDraw);
			this.groupBox6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox6.Location = new System.Drawing.Point(240, 117);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(198, 51);
			this.groupBox6.TabIndex = 8;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Z = 0";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label16.Location = new System.Drawing.Point(105, 23);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(32, 12);
			this.label16.TabIndex = 1;
			this.label16.Text = "Color";
			// 
			// pictureBoxColorZZero
			// 
			this.pictureBoxColorZZero.BackColor = System.Drawing.Color.Blue;
			this.pictureBoxColorZZero.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorZZero.Location = new System.Drawing.Point(147, 22);
			this.pictureBoxColorZZero.Name = "pictureBoxColorZZero";
			this.pictureBoxColorZZero.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorZZero.TabIndex = 2;
			this.pictureBoxColorZZero.TabStop = false;
			this.pictureBoxColorZZero.Click += new System.EventHandler(this.PictureBoxColorZZeroOnClick);
			// 
			// checkBoxZZeroDoDraw
			// 
			this.checkBoxZZeroDoDraw.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxZZeroDoDraw.Location = new System.Drawing.Point(16, 18);
			this.checkBoxZZeroDoDraw.Name = "checkBoxZZeroDoDraw";
			this.checkBoxZZeroDoDraw.Size = new System.Drawing.Size(80, 24);
			this.checkBoxZZeroDoDraw.TabIndex = 0;
			this.checkBoxZZeroDoDraw.Text = "&Draw Line";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label13.Location = new System.Drawing.Point(248, 83);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 12);
			this.label13.TabIndex = 6;
			this.label13.Text = "Z-axis &Position";
			// 
			// comboBoxZAxisPosition
			// 
			this.comboBoxZAxisPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxZAxisPosition.Items.AddRange(new object[] {
				"Left",
				"Right",
				"Top",
				"Bottom",
				"Origin"});
			this.comboBoxZAxisPosition.Location = new System.Drawing.Point(356, 80);
			this.comboBoxZAxisPosition.Name = "comboBoxZAxisPosition";
			this.comboBoxZAxisPosition.Size = new System.Drawing.Size(66, 20);
			this.comboBoxZAxisPosition.TabIndex = 7;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.pictureBoxColorScaleText);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.pictureBoxColorBackGround);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.pictureBoxColorScaleLine);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(16, 109);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(198, 72);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Color";
			// 
			// pictureBoxColorScaleText
			// 
			this.pictureBoxColorScaleText.BackColor = System.Drawing.Color.Black;
			this.pictureBoxColorScaleText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorScaleText.Location = new System.Drawing.Point(148, 21);
			this.pictureBoxColorScaleText.Name = "pictureBoxColorScaleText";
			this.pictureBoxColorScaleText.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorScaleText.TabIndex = 6;
			this.pictureBoxColorScaleText.TabStop = false;
			this.pictureBoxColorScaleText.Click += new System.EventHandler(this.PictureBoxColorScaleTextOnClick);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(108, 21);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(28, 12);
			this.label7.TabIndex = 1;
			this.label7.Text = "Text";
			// 
			// pictureBoxColorBackGround
			// 
			this.pictureBoxColorBackGround.BackColor = System.Drawing.Color.White;
			this.pictureBoxColorBackGround.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorBackGround.Location = new System.Drawing.Point(96, 48);
			this.pictureBoxColorBackGround.Name = "pictureBoxColorBackGround";
			this.pictureBoxColorBackGround.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorBackGround.TabIndex = 4;
			this.pictureBoxColorBackGround.TabStop = false;
			this.pictureBoxColorBackGround.Click += new System.EventHandler(this.PictureBoxColorBackGroundOnClick);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(16, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 12);
			this.label6.TabIndex = 2;
			this.label6.Text = "Background";
			// 
			// pictureBoxColorScaleLine
			// 
			this.pictureBoxColorScaleLine.BackColor = System.Drawing.Color.Black;
			this.pictureBoxColorScaleLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxColorScaleLine.Location = new System.Drawing.Point(56, 20);
			this.pictureBoxColorScaleLine.Name = "pictureBoxColorScaleLine";
			this.pictureBoxColorScaleLine.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxColorScaleLine.TabIndex = 2;
			this.pictureBoxColorScaleLine.TabStop = false;
			this.pictureBoxColorScaleLine.Click += new System.EventHandler(this.PictureBoxColorScaleLineOnClick);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(16, 21);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "Lines";
			// 
			// buttonScaleFont
			// 
			this.buttonScaleFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonScaleFont.Location = new System.Drawing.Point(144, 77);
			this.buttonScaleFont.Name = "buttonScaleFont";
			this.buttonScaleFont.Size = new System.Drawing.Size(75, 23);
			this.buttonScaleFont.TabIndex = 3;
			this.buttonScaleFont.Text = "&Font";
			this.buttonScaleFont.Click += new System.EventHandler(this.ButtonScaleFontOnClick);
			// 
			// numericUpDownLineWidthScale
			// 
			this.numericUpDownLineWidthScale.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numericUpDownLineWidthScale.Location = new System.Drawing.Point(90, 79);
			this.numericUpDownLineWidthScale.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownLineWidthScale.Name = "numericUpDownLineWidthScale";
			this.numericUpDownLineWidthScale.Size = new System.Drawing.Size(40, 19);
			this.numericUpDownLineWidthScale.TabIndex = 2;
			this.numericUpDownLineWidthScale.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(22, 81);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(57, 12);
			this.label4.TabIndex = 1;
			this.label4.Text = "&Line width";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxUnitXY);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.comboBoxUnitZ);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(240, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(203, 51);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "&Unit";
			// 
			// comboBoxUnitXY
			// 
			this.comboBoxUnitXY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnitXY.Items.AddRange(new object[] {
				"m",
				"mm",
				"um",
				"nm",
				"pm"});
			this.comboBoxUnitXY.Location = new System.Drawing.Point(56, 20);
			this.comboBoxUnitXY.Name = "comboBoxUnitXY";
			this.comboBoxUnitXY.Size = new System.Drawing.Size(50, 20);
			this.comboBoxUnitXY.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(16, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "X , Y";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(116, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(12, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Z";
			// 
			// comboBoxUnitZ
			// 
			this.comboBoxUnitZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnitZ.Items.AddRange(new object[] {
				"m",
				"mm",
				"um",
				"nm",
				"pm"});
			this.comboBoxUnitZ.Location = new System.Drawing.Point(136, 20);
			this.comboBoxUnitZ.Name = "comboBoxUnitZ";
			this.comboBoxUnitZ.Size = new System.Drawing.Size(50, 20);
			this.comboBoxUnitZ.TabIndex = 3;
			this.comboBoxUnitZ.SelectedIndexChanged += new System.EventHandler(this.ComboBoxUnitZOnSelectedIndexChanged);
			// 
			// tabPageLight
			// 
			this.tabPageLight.Controls.Add(this.checkBoxApplyLighting);
			this.tabPageLight.Controls.Add(this.groupBoxLightWhole);
			this.tabPageLight.Location = new System.Drawing.Point(4, 22);
			this.tabPageLight.Name = "tabPageLight";
			this.tabPageLight.Size = new System.Drawing.Size(465, 233);
			this.tabPageLight.TabIndex = 3;
			this.tabPageLight.Text = "Light";
			// 
			// checkBoxApplyLighting
			// 
			this.checkBoxApplyLighting.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxApplyLighting.Location = new System.Drawing.Point(21, 4);
			this.checkBoxApplyLighting.Name = "checkBoxApplyLighting";
			this.checkBoxApplyLighting.Size = new System.Drawing.Size(104, 24);
			this.checkBoxApplyLighting.TabIndex = 3;
			this.checkBoxApplyLighting.Text = "&Apply Lighting";
			this.checkBoxApplyLighting.CheckedChanged += new System.EventHandler(this.CheckBoxApplyLightingOnCheckedChanged);
			// 
			// groupBoxLightWhole
			// 
			this.groupBoxLightWhole.Controls.Add(this.numericUpDownLightAmbient);
			this.groupBoxLightWhole.Controls.Add(this.label14);
			this.groupBoxLightWhole.Controls.Add(this.groupBox10);
			this.groupBoxLightWhole.Controls.Add(this.numericUpDownLightDiffuse);
			this.groupBoxLightWhole.Controls.Add(this.label22);
			this.groupBoxLightWhole.Controls.Add(this.numericUpDownLightPower);
			this.groupBoxLightWhole.Controls.Add(this.label23);
			this.groupBoxLightWhole.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxLightWhole.Location = new System.Drawing.Point(9, 10);
			this.groupBoxLightWhole.Name = "groupBoxLightWhole";
			this.groupBoxLightWhole.Size = new System.Drawing.Size(241, 214);
			this.groupBoxLightWhole.TabIndex = 2;
			this.groupBoxLightWhole.TabStop = false;
			// 
			// numericUpDownLightAmbient
			// 
			this.numericUpDownLightAmbient.DecimalPlaces = 1;
			this.numericUpDownLightAmbient.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDownLightAmbient.Location = new System.Drawing.Point(81, 182);
			this.numericUpDownLightAmbient.Name = "numericUpDownLightAmbient";
			this.numericUpDownLightAmbient.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightAmbient.TabIndex = 6;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label14.Location = new System.Drawing.Point(19, 184);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(47, 12);
			this.label14.TabIndex = 5;
			this.label14.Text = "&Ambient";
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.numericUpDownLightSpecularCoef);
			this.groupBox10.Controls.Add(this.label19);
			this.groupBox10.Controls.Add(this.numericUpDownLightSpecularPower);
			this.groupBox10.Controls.Add(this.label20);
			this.groupBox10.Controls.Add(this.pictureBoxLightColor);
			this.groupBox10.Controls.Add(this.label21);
			this.groupBox10.Location = new System.Drawing.Point(12, 86);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(216, 80);
			this.groupBox10.TabIndex = 4;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "&Specular";
			// 
			// numericUpDownLightSpecularCoef
			// 
			this.numericUpDownLightSpecularCoef.DecimalPlaces = 1;
			this.numericUpDownLightSpecularCoef.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDownLightSpecularCoef.Location = new System.Drawing.Point(157, 23);
			this.numericUpDownLightSpecularCoef.Name = "numericUpDownLightSpecularCoef";
			this.numericUpDownLightSpecularCoef.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightSpecularCoef.TabIndex = 3;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label19.Location = new System.Drawing.Point(119, 25);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(31, 12);
			this.label19.TabIndex = 2;
			this.label19.Text = "&Coef.";
			// 
			// numericUpDownLightSpecularPower
			// 
			this.numericUpDownLightSpecularPower.DecimalPlaces = 1;
			this.numericUpDownLightSpecularPower.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDownLightSpecularPower.Location = new System.Drawing.Point(54, 23);
			this.numericUpDownLightSpecularPower.Name = "numericUpDownLightSpecularPower";
			this.numericUpDownLightSpecularPower.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightSpecularPower.TabIndex = 1;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label20.Location = new System.Drawing.Point(12, 25);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(36, 12);
			this.label20.TabIndex = 0;
			this.label20.Text = "P&ower";
			// 
			// pictureBoxLightColor
			// 
			this.pictureBoxLightColor.BackColor = System.Drawing.Color.White;
			this.pictureBoxLightColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxLightColor.Location = new System.Drawing.Point(62, 56);
			this.pictureBoxLightColor.Name = "pictureBoxLightColor";
			this.pictureBoxLightColor.Size = new System.Drawing.Size(24, 16);
			this.pictureBoxLightColor.TabIndex = 8;
			this.pictureBoxLightColor.TabStop = false;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label21.Location = new System.Drawing.Point(12, 57);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(32, 12);
			this.label21.TabIndex = 4;
			this.label21.Text = "Color";
			// 
			// numericUpDownLightDiffuse
			// 
			this.numericUpDownLightDiffuse.DecimalPlaces = 1;
			this.numericUpDownLightDiffuse.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDownLightDiffuse.Location = new System.Drawing.Point(81, 52);
			this.numericUpDownLightDiffuse.Name = "numericUpDownLightDiffuse";
			this.numericUpDownLightDiffuse.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightDiffuse.TabIndex = 3;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label22.Location = new System.Drawing.Point(19, 54);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(42, 12);
			this.label22.TabIndex = 2;
			this.label22.Text = "&Diffuse";
			// 
			// numericUpDownLightPower
			// 
			this.numericUpDownLightPower.DecimalPlaces = 1;
			this.numericUpDownLightPower.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.numericUpDownLightPower.Location = new System.Drawing.Point(81, 23);
			this.numericUpDownLightPower.Name = "numericUpDownLightPower";
			this.numericUpDownLightPower.Size = new System.Drawing.Size(45, 19);
			this.numericUpDownLightPower.TabIndex = 1;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label23.Location = new System.Drawing.Point(19, 26);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(36, 12);
			this.label23.TabIndex = 0;
			this.label23.Text = "&Power";
			// 
			// ViewSettingForm3D
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(497, 319);
			this.ControlBox = false;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewSettingForm3D";
			this.ShowInTaskbar = false;
			this.Text = "View Settings";
			this.Load += new System.EventHandler(this.OnLoad);
			this.tabControl1.ResumeLayout(false);
			this.tabPageViewAndWindow.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownThx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowSizeHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWindowSizeWidth)).EndInit();
			this.tabPagePlot.ResumeLayout(false);
			this.tabPagePlot.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorPlot)).EndInit();
			this.groupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZMagnification)).EndInit();
			this.groupBoxPlotInterval.ResumeLayout(false);
			this.groupBoxPlotInterval.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlotIntervalY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlotIntervalX)).EndInit();
			this.groupBoxLine.ResumeLayout(false);
			this.groupBoxLine.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthProfile)).EndInit();
			this.tabPageScaleAndBackground.ResumeLayout(false);
			this.tabPageScaleAndBackground.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZAxisLength)).EndInit();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorZZero)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorBackGround)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorScaleLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineWidthScale)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPageLight.ResumeLayout(false);
			this.groupBoxLightWhole.ResumeLayout(false);
			this.groupBoxLightWhole.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightAmbient)).EndInit();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularCoef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightSpecularPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLightColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightDiffuse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLightPower)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		
		#region ローカルフィールド変数
		/// <summary>
		/// Replaced as a whole by the font dialog and never modified in place. IsEqual compares its
		/// family name, size in points and style.
		/// </summary>
		private Font fontScale;	//ダイアログ上の目盛りのフォント
		/// <summary>
		/// Raised only while an Auto handler writes its computed value, so the value-changed
		/// handlers do not clear the Auto box that caused the write.
		/// </summary>
		private bool autoCheckChanging;			//Magnification,ZAxisLengthが変化している間（automatic をtrueにした時に数値が変化する間）のみtrue
		/// <summary>
		/// Raised only while a Z unit change rewrites the Z-axis length in the new unit.
		/// </summary>
		private bool unitZChanging;				//NumericUpDownZAxisLengthの値が単位変換によって変化している間のみtrue
		
		//オートのとき同じ
		private double zMagAutoValue;
		//fill迄同じ
		private double plotIntervalAutoValueLineX;
		/// <summary>
		/// Auto plot intervals for the Line style (X above, Y here) and, below, for the Fill style.
		/// They are cast to decimal when written, so they must lie within the interval boxes' range
		/// of 1 to 100.
		/// </summary>
		private double plotIntervalAutoValueLineY;
		private double plotIntervalAutoValueFillX;
		private double plotIntervalAutoValueFillY;

		/// <summary>
		/// A hidden instance holding the values shown on load. Cancel restores them.
		/// </summary>
		private ViewSettingForm3D copyOfThisInitial;		//初期画面情報（キャンセル時に戻す）
		/// <summary>
		/// A hidden instance holding the values of the last apply. OK and Apply compare against it.
		/// </summary>
		private ViewSettingForm3D copyOfThisLastApplied;	//最終適用情報（再描画の判定を行うとともに、適用時に値を比較して、変更されていなければ何もしない）
		#endregion
		
		#region ローカル関数
		/// <summary>
		/// 自分のコピーを作る
		/// </summary>
		/// <param name="copy">コピーが設置されるViewSettingForm3Dのオブジェクト参照</param>
		private void CopyTo(ViewSettingForm3D copy)
		{
			//
			//このフォームの各値でcopyの値を置き換える
			//
			copy.unitZ = unitZ;
			// The XY unit combo has no change handler, so copying its text converts nothing.
			copy.comboBoxUnitXY.Text = comboBoxUnitXY.Text;
			// unitZ is copied before this text. Setting the Z unit text can run the copy's
			// SelectedIndexChanged handler, and that handler converts using the copy's unitZ.
			copy.comboBoxUnitZ.Text = comboBoxUnitZ.Text;
			
			// Assigning a NumericUpDown Value outside its Minimum and Maximum throws. The
			// snapshots keep the designer limits, such as 10 to 5000 for the window size, because
			// OnLoad, which changes those limits, never runs for them.
			copy.numericUpDownThx.Value = numericUpDownThx.Value;
			copy.numericUpDownThy.Value = numericUpDownThy.Value;
			copy.numericUpDownWindowSizeWidth.Value = numericUpDownWindowSizeWidth.Value;
			copy.numericUpDownWindowSizeHeight.Value = numericUpDownWindowSizeHeight.Value;
			
			copy.numericUpDownZAxisLength.Value = numericUpDownZAxisLength.Value;
			// The Auto flag is copied after the length. When this form is the target (Cancel), the
			// length change runs the value-changed handler and unchecks Auto. This line then
			// restores the flag, and if it is checked the auto length is calculated again.
			copy.checkBoxZAxisLengthAuto.Checked = checkBoxZAxisLengthAuto.Checked;
			copy.numericUpDownLineWidthScale.Value = numericUpDownLineWidthScale.Value;

			// A new Font is built from family, size and style, the same three fields IsEqual
			// compares, so the copy holds no shared Font instance.
			copy.fontScale = new Font(fontScale.FontFamily,fontScale.SizeInPoints,fontScale.Style);
			
			// Colours are kept as the BackColor of the swatch picture boxes, so copying the
			// BackColor copies the setting.
			copy.pictureBoxColorScaleLine.BackColor = pictureBoxColorScaleLine.BackColor;
			copy.pictureBoxColorScaleText.BackColor = pictureBoxColorScaleText.BackColor;
			copy.pictureBoxColorBackGround.BackColor = pictureBoxColorBackGround.BackColor;
			// An index of -1, meaning nothing is selected, is copied as is.
			copy.comboBoxZAxisPosition.SelectedIndex = comboBoxZAxisPosition.SelectedIndex;
			copy.checkBoxZZeroDoDraw.Checked = checkBoxZZeroDoDraw.Checked;
			copy.pictureBoxColorZZero.BackColor = pictureBoxColorZZero.BackColor;
			
			copy.numericUpDownZMagnification.Value = numericUpDownZMagnification.Value;
			// Copied after the magnification value for the same reason as the Z-axis length: the
			// value change can clear Auto, and this line puts it back.
			copy.checkBoxMagnificationAuto.Checked = checkBoxMagnificationAuto.Checked;
			// Setting the index runs the target's plot-style handler, which has no shown guard. If
			// the target's Auto box is already checked, that handler writes the auto intervals,
			// and the interval lines below then overwrite them.
			copy.comboBoxPlotStyle.SelectedIndex = comboBoxPlotStyle.SelectedIndex;
			// 線の向き
			copy.radioButtonLineDirectionX.Checked  = radioButtonLineDirectionX.Checked; 
			// The three radio buttons share groupBoxLine, so checking one unchecks the others.
			// Each is still copied so that all three end up equal.
			copy.radioButtonLineDirectionY.Checked  = radioButtonLineDirectionY.Checked;
			copy.radioButtonLineDirectionXY.Checked = radioButtonLineDirectionXY.Checked;

			copy.numericUpDownPlotIntervalX.Value = numericUpDownPlotIntervalX.Value;
			copy.numericUpDownPlotIntervalY.Value = numericUpDownPlotIntervalY.Value;
			// Copied after both intervals so that an Auto flag cleared by their value-changed
			// handler is restored here.
			copy.checkBoxPlotIntervalAuto.Checked = checkBoxPlotIntervalAuto.Checked;
			
			// Runs the target's selection handler, which has no shown guard. That handler enables
			// or disables the colour-bar controls and redraws the colour bar.
			copy.listBoxSpectraSelection.SelectedIndex = listBoxSpectraSelection.SelectedIndex;
			copy.pictureBoxColorPlot.BackColor = pictureBoxColorPlot.BackColor;
			copy.numericUpDownLineWidthProfile.Value = numericUpDownLineWidthProfile.Value;
			copy.checkBoxShowProgress.Checked = checkBoxShowProgress.Checked;
			copy.checkBoxFixedSize.Checked = checkBoxFixedSize.Checked;
			// Checked before the limit texts. Checking Auto runs its unguarded handler, which
			// writes limits from the data's Z range, and the next two lines replace them with this
			// form's texts.
			copy.checkBoxColorBarHeightAuto.Checked = checkBoxColorBarHeightAuto.Checked;
			copy.textBoxColorBarHeightMax.Text = textBoxColorBarHeightMax.Text;
			copy.textBoxColorBarHeightMin.Text = textBoxColorBarHeightMin.Text;
			
			// In a snapshot the shown guard stops the lighting handler, so only the value is
			// copied. In the visible form, during Cancel, the lighting group is enabled or
			// disabled to match.
			copy.checkBoxApplyLighting.Checked = checkBoxApplyLighting.Checked;
			copy.numericUpDownLightPower.Value = numericUpDownLightPower.Value;
			copy.numericUpDownLightDiffuse.Value = numericUpDownLightDiffuse.Value;
			copy.numericUpDownLightSpecularPower.Value = numericUpDownLightSpecularPower.Value;
			copy.numericUpDownLightSpecularCoef.Value = numericUpDownLightSpecularCoef.Value;
			copy.pictureBoxLightColor.BackColor = pictureBoxLightColor.BackColor;
			copy.numericUpDownLightAmbient.Value = numericUpDownLightAmbient.Value;
			copy.checkBoxTrimImageEdgesForCopy.Checked = checkBoxTrimImageEdgesForCopy.Checked;
		}
		
		/// <summary>
		/// 左右の内容が等しいかどうか判定する
		/// </summary>
		/// <param name="vsf1">比較する左オペランド</param>
		/// <param name="vsf2">比較する右オペランド</param>
		/// <returns>等しい場合はtrue、そうでない場合はfalse</returns>
		private bool IsEqual(ViewSettingForm3D vsf1,ViewSettingForm3D vsf2)
		{
			//
			//渡される左右のオブジェクトの比較
			//
			if(vsf1.comboBoxUnitXY.Text != vsf2.comboBoxUnitXY.Text)
				return false;
			// Compares every setting the dialog shows. Any difference here means Apply has work to
			// do.
			if(vsf1.comboBoxUnitZ.Text != vsf2.comboBoxUnitZ.Text)
				return false;
			
			// Decimal comparison is by numeric value, so 1.00 and 1 are equal but any different
			// step counts.
			if(vsf1.numericUpDownThx.Value != vsf2.numericUpDownThx.Value)
				return false;
			if(vsf1.numericUpDownThy.Value != vsf2.numericUpDownThy.Value)
				return false;
			if(vsf1.numericUpDownWindowSizeWidth.Value != vsf2.numericUpDownWindowSizeWidth.Value)
				return false;
			if(vsf1.numericUpDownWindowSizeHeight.Value != vsf2.numericUpDownWindowSizeHeight.Value)
				return false;
			
			if(vsf1.numericUpDownZAxisLength.Value != vsf2.numericUpDownZAxisLength.Value)
				return false;
			if(vsf1.checkBoxZAxisLengthAuto.Checked != vsf2.checkBoxZAxisLengthAuto.Checked)
				return false;
			if(vsf1.comboBoxPlotStyle.SelectedIndex != vsf2.comboBoxPlotStyle.SelectedIndex)
				return false;
			if(vsf1.numericUpDownLineWidthScale.Value != vsf2.numericUpDownLineWidthScale.Value)
				return false;

			// The font is compared by these three fields only, and no other Font property counts.
			if(vsf1.fontScale.FontFamily.Name != vsf2.fontScale.FontFamily.Name)
				return false;
			// SizeInPoints is a float and is compared exactly.
			if(vsf1.fontScale.SizeInPoints != vsf2.fontScale.SizeInPoints)
				return false;
			if(vsf1.fontScale.Style != vsf2.fontScale.Style)
				return false;

			// System.Drawing.Color equality also compares whether a colour is a named colour, so a
			// named colour and an ARGB colour with the same value count as different here.
			if(vsf1.pictureBoxColorScaleLine.BackColor != vsf2.pictureBoxColorScaleLine.BackColor)
				return false;
			if(vsf1.pictureBoxColorScaleText.BackColor != vsf2.pictureBoxColorScaleText.BackColor)
				return false;
			if(vsf1.pictureBoxColorBackGround.BackColor != vsf2.pictureBoxColorBackGround.BackColor)
				return false;
			if(vsf1.comboBoxZAxisPosition.SelectedIndex != vsf2.comboBoxZAxisPosition.SelectedIndex)
				return false;
			if(vsf1.checkBoxZZeroDoDraw.Checked != vsf2.checkBoxZZeroDoDraw.Checked)
				return false;
		    if(vsf1.pictureBoxColorZZero.BackColor != vsf2.pictureBoxColorZZero.BackColor)
				return false;
		    
		    if(vsf1.numericUpDownZMagnification.Value != vsf2.numericUpDownZMagnification.Value)
				return false;
		    if(vsf1.checkBoxMagnificationAuto.Checked != vsf2.checkBoxMagnificationAuto.Checked)
				return false;
					// 線の向き
		    if(vsf1.radioButtonLineDirectionX.Checked != vsf2.radioButtonLineDirectionX.Checked)
				return false;
		    if(vsf1.radioButtonLineDirectionY.Checked != vsf2.radioButtonLineDirectionY.Checked)
				return false;
            if (vsf1.radioButtonLineDirectionXY.Checked != vsf2.radioButtonLineDirectionXY.Checked)
                return false;

		    if(vsf1.numericUpDownPlotIntervalX.Value != vsf2.numericUpDownPlotIntervalX.Value)
				return false;
		    if(vsf1.numericUpDownPlotIntervalY.Value != vsf2.numericUpDownPlotIntervalY.Value)
				return false;
		    if(vsf1.checkBoxPlotIntervalAuto.Checked != vsf2.checkBoxPlotIntervalAuto.Checked)
				return false;
		    
		    // -1, meaning nothing is selected, differs from every real index.
		    if(vsf1.listBoxSpectraSelection.SelectedIndex != vsf2.listBoxSpectraSelection.SelectedIndex)
				return false;
		    if(vsf1.pictureBoxColorPlot.BackColor != vsf2.pictureBoxColorPlot.BackColor)
				return false;
		    if(vsf1.numericUpDownLineWidthProfile.Value != vsf2.numericUpDownLineWidthProfile.Value)
				return false;
		    if(vsf1.checkBoxShowProgress.Checked != vsf2.checkBoxShowProgress.Checked)
				return false;
		    if(vsf1.checkBoxFixedSize.Checked != vsf2.checkBoxFixedSize.Checked)
				return false;
		    if(vsf1.checkBoxColorBarHeightAuto.Checked != vsf2.checkBoxColorBarHeightAuto.Checked)
				return false;
		    // Limit texts are compared as strings, so 1 and 1.0 count as different even though
		    // they parse to the same number.
		    if(vsf1.textBoxColorBarHeightMax.Text != vsf2.textBoxColorBarHeightMax.Text)
				return false;
		    if(vsf1.textBoxColorBarHeightMin.Text != vsf2.textBoxColorBarHeightMin.Text)
				return false;
		    				
		    if(vsf1.checkBoxApplyLighting.Checked != vsf2.checkBoxApplyLighting.Checked)
				return false;
		    if(vsf1.numericUpDownLightPower.Value != vsf2.numericUpDownLightPower.Value)
				return false;
		    if(vsf1.numericUpDownLightDiffuse.Value != vsf2.numericUpDownLightDiffuse.Value)
				return false;
		    if(vsf1.numericUpDownLightSpecularPower.Value != vsf2.numericUpDownLightSpecularPower.Value)
				return false;
		    if(vsf1.numericUpDownLightSpecularCoef.Value != vsf2.numericUpDownLightSpecularCoef.Value)
				return false;
		    if(vsf1.pictureBoxLightColor.BackColor != vsf2.pictureBoxLightColor.BackColor)
				return false;
		    if(vsf1.numericUpDownLightAmbient.Value != vsf2.numericUpDownLightAmbient.Value)
				return false;
		    if (vsf1.checkBoxTrimImageEdgesForCopy.Checked != vsf2.checkBoxTrimImageEdgesForCopy.Checked)
		        return false;
		    // Reached only when every check above matched.
		    return true;
		}
		
		/// <summary>
		/// 左右の内容が等しいかどうか判定し、差がある場合は再描画が必要かどうかを判定する
		/// </summary>
		/// <param name="vsf1">比較する左オペランド</param>
		/// <param name="vsf2">比較する右オペランド</param>
		/// <returns>再描画が必要な場合はtrue</returns>
		private bool _IsRedrawProfileNeeded(ViewSettingForm3D vsf1,ViewSettingForm3D vsf2)
		{
			//
			//渡される左右のオブジェクトの比較
			//再描画の必要性を判定するもの
			if(vsf1.numericUpDownThx.Value != vsf2.numericUpDownThx.Value)
				return true;
			// Only settings that change the drawn profile count here. Units, scale line width and
			// font, scale line and text colours, the Z=0 plane, progress display and edge trimming
			// return false from this check.
			if(vsf1.numericUpDownThy.Value != vsf2.numericUpDownThy.Value)
				return true;
			// Example: changing only the scale font makes IsEqual false, so OK applies. Every
			// check here still matches, so the method returns false and listeners see
			// IsRedrawProfileNeeded as false.
			if(vsf1.numericUpDownWindowSizeWidth.Value != vsf2.numericUpDownWindowSizeWidth.Value)
				return true;
			if(vsf1.numericUpDownWindowSizeHeight.Value != vsf2.numericUpDownWindowSizeHeight.Value)
				return true;
			
			// Both the Auto flags and their values count, so turning Auto on counts even when the
			// computed value equals the old one.
			if(vsf1.numericUpDownZAxisLength.Value != vsf2.numericUpDownZAxisLength.Value)
				return true;
			if(vsf1.checkBoxZAxisLengthAuto.Checked != vsf2.checkBoxZAxisLengthAuto.Checked)
				return true;
			if(vsf1.comboBoxPlotStyle.SelectedIndex != vsf2.comboBoxPlotStyle.SelectedIndex)
				return true;

			// Background colour counts here, while the scale line and text colours do not.
			if(vsf1.pictureBoxColorBackGround.BackColor != vsf2.pictureBoxColorBackGround.BackColor)
				return true;
			if(vsf1.comboBoxZAxisPosition.SelectedIndex != vsf2.comboBoxZAxisPosition.SelectedIndex)
				return true;
		    
		    if(vsf1.numericUpDownZMagnification.Value != vsf2.numericUpDownZMagnification.Value)
				return true;
		    if(vsf1.checkBoxMagnificationAuto.Checked != vsf2.checkBoxMagnificationAuto.Checked)
				return true;
		                                       		
				// 線の向き
		    if(vsf1.radioButtonLineDirectionX.Checked != vsf2.radioButtonLineDirectionX.Checked)
				return true;
		    if(vsf1.radioButtonLineDirectionY.Checked != vsf2.radioButtonLineDirectionY.Checked)
				return true;
            if (vsf1.radioButtonLineDirectionXY.Checked != vsf2.radioButtonLineDirectionXY.Checked)
                return true;
		    if(vsf1.numericUpDownPlotIntervalX.Value != vsf2.numericUpDownPlotIntervalX.Value)
				return true;
		    if(vsf1.numericUpDownPlotIntervalY.Value != vsf2.numericUpDownPlotIntervalY.Value)
				return true;
		    if(vsf1.checkBoxPlotIntervalAuto.Checked != vsf2.checkBoxPlotIntervalAuto.Checked)
				return true;
		    
		    if(vsf1.listBoxSpectraSelection.SelectedIndex != vsf2.listBoxSpectraSelection.SelectedIndex)
				return true;
		    if(vsf1.pictureBoxColorPlot.BackColor != vsf2.pictureBoxColorPlot.BackColor)
				return true;
		    if(vsf1.numericUpDownLineWidthProfile.Value != vsf2.numericUpDownLineWidthProfile.Value)
				return true;
		    // Fixed size counts, as do the window width and height above.
		    if(vsf1.checkBoxFixedSize.Checked != vsf2.checkBoxFixedSize.Checked)
				return true;
		    if(vsf1.checkBoxColorBarHeightAuto.Checked != vsf2.checkBoxColorBarHeightAuto.Checked)
				return true;
		    // The limit texts compare as strings, as they do in IsEqual.
		    if(vsf1.textBoxColorBarHeightMax.Text != vsf2.textBoxColorBarHeightMax.Text)
				return true;
		    if(vsf1.textBoxColorBarHeightMin.Text != vsf2.textBoxColorBarHeightMin.Text)
				return true;
		    				
		    if(vsf1.checkBoxApplyLighting.Checked != vsf2.checkBoxApplyLighting.Checked)
				return true;
		    if(vsf1.numericUpDownLightPower.Value != vsf2.numericUpDownLightPower.Value)
				return true;
		    if(vsf1.numericUpDownLightDiffuse.Value != vsf2.numericUpDownLightDiffuse.Value)
				return true;
		    if(vsf1.numericUpDownLightSpecularPower.Value != vsf2.numericUpDownLightSpecularPower.Value)
				return true;
		    if(vsf1.numericUpDownLightSpecularCoef.Value != vsf2.numericUpDownLightSpecularCoef.Value)
				return true;
		    if(vsf1.pictureBoxLightColor.BackColor != vsf2.pictureBoxLightColor.BackColor)
				return true;
		    if(vsf1.numericUpDownLightAmbient.Value != vsf2.numericUpDownLightAmbient.Value)
				return true;
		    return false;	//該当項目のうち再描画の必要があるものが一つも無い場合のみfalse
		}
		
		/// <summary>
		/// ダイアログの各フィールド変数の値を変更する
		/// </summary>
		/// <remarks>
		/// Physicalプロパティの情報とレジストリの情報が揃っているものについてダイアログを初期化する
		/// 上記に該当しないものについてはOnLoadメソッドでデフォルト値を設定しているので引き継ぐ必要はない
		/// </remarks>
		private void SetInitialDialogValues()
		{
			// Only values that exist both in the drawing settings and in the registry are loaded
			// here. All other fields keep their designer defaults.
			Profile3DDrawSetting draw = profile3DForm.Profile3DHandle.Setting;
			
			// The XY unit text selects the matching combo item, and nothing else depends on it
			// while loading.
			comboBoxUnitXY.Text = draw.UnitXY.FullUnitString;	//X,Y軸の単位
			// unitZ must be set before the Z unit combo. Setting the combo text runs
			// ComboBoxUnitZOnSelectedIndexChanged, which converts the length and colour-bar values
			// with the current unitZ.
			unitZ = draw.UnitZ;									//Z軸の単位
			// The Z unit handler has no shown guard, so this line runs it. Because unitZ already
			// holds the new unit, the length and the limit texts are read and written back in the
			// same unit, changed only by Csfig rounding.
			comboBoxUnitZ.Text = unitZ.FullUnitString;
			
			// Thx must lie within -89 to 89 and Thy within -180 to 180, because the NumericUpDown
			// setter throws outside its range.
			numericUpDownThx.Value = (decimal)(profile3DForm.Thx);			//表示方向
			numericUpDownThy.Value = (decimal)(profile3DForm.Thy);

			// Runs the plot-style handler, which enables or disables groupBoxLine. Plot-interval
			// Auto is still unchecked at this point, so no intervals are written.
			SetComboBoxPlotStyle(draw.PlotStyle); //Line,Fillのコンボボックス
			
			//描画領域サイズ（表示画面内に全体描画をする場合は表示画面のサイズを適用、そうでなければ設定ファイルの情報を適用する）
			if(profile3DForm.IsFixedDrawSize)
			{
				// OnLoad widens the size limits only after this method returns, so these sizes
				// must lie within the designer range of 10 to 5000.
				numericUpDownWindowSizeWidth.Value = (decimal)(profile3DForm.RectWholeDrawInitial.Width);	//描画領域幅
				numericUpDownWindowSizeHeight.Value = (decimal)(profile3DForm.RectWholeDrawInitial.Height);	//表示領域高さ
			}
			else
			{
				numericUpDownWindowSizeWidth.Value = (decimal)(draw.RectWholeDraw.Width);	//描画領域幅
				numericUpDownWindowSizeHeight.Value = (decimal)(draw.RectWholeDraw.Height);	//表示領域高さ
			}
			
			// The length is held in base units and shown in the current Z unit.
			numericUpDownZAxisLength.Value = (decimal)(unitZ.ConvertFromNone(draw.LengthZAxis));//Z軸の長さ
			// shown is still false, so checking Auto here does not recompute the length, and the
			// stored length is kept.
			checkBoxZAxisLengthAuto.Checked = profile3DForm.IsZAxisLengthAuto;
			// The scale line width must lie within the box's range of 1 to 100.
			numericUpDownLineWidthScale.Value = (decimal)(draw.LineWidthScale);	//目盛りの線幅
			
			// Font is a reference type, so the field and the draw setting refer to the same Font
			// object. The font dialog replaces the field rather than changing that object.
			fontScale = draw.FontScale;		//目盛りのフォント
			pictureBoxColorScaleLine.BackColor = draw.ColorScaleLine;	//目盛りの線の色
			pictureBoxColorScaleText.BackColor = draw.ColorScaleText;	//目盛りの文字の色
			pictureBoxColorBackGround.BackColor = draw.ColorBackGround;	//背景色
			SetComboBoxZAxisPositionValue(draw.PositionZAxis);			//Z軸の位置 コンボボックス
			checkBoxZZeroDoDraw.Checked = draw.DoZeroPlaneDraw;			//Z平面の描画をするかどうか
			pictureBoxColorZZero.BackColor = draw.ColorZeroPlane;		//Z平面の色
			
			// The magnification box allows 0 to 1000000000 and shows two decimal places.
			numericUpDownZMagnification.Value = (decimal)(draw.MagZAxis);	//Z軸の倍率
			// As with the Z-axis length, the shown guard keeps this line from recomputing the
			// value.
			checkBoxMagnificationAuto.Checked = profile3DForm.IsZMagAuto;	//Z軸の倍率自動フラグ

			// An unknown direction selects X.
			SetLineDirection(draw.PlotLineDrawDirections); // 線の向き

			// Must lie within 1 to 100. Writing the intervals does not clear Auto, because the
			// value-changed handler is still guarded.
			numericUpDownPlotIntervalX.Value = (decimal)(draw.PlotIntervalX);	//X軸方向の線表示の間隔
			numericUpDownPlotIntervalY.Value = (decimal)(draw.PlotIntervalY);	//Y軸方向の線表示の間隔
			checkBoxPlotIntervalAuto.Checked = profile3DForm.IsPlotIntervalAuto;//表示間隔自動
			
			
			// Set before SetPlotColor so that the colour bar drawn by the selection handler uses
			// this colour.
			pictureBoxColorPlot.BackColor = draw.ColorUniColorPlot;		//線表示単色プロットの場合の色
			
			// Must follow the unitZ assignment, because the colour-bar limits are converted with
			// it. Setting the list index also runs the selection handler, which redraws the bar.
			SetPlotColor(draw.KindOfPlotColor);									//線表示の色
			
			// Draws the bar again after SetPlotColor has set the list and the colour-bar limits.
			ShowColorBar();	//カラーバーを表示する

			// The profile line width box allows 1 to 100.
			numericUpDownLineWidthProfile.Value = (decimal)(draw.LineWidthPlot);	//線表示の時の線の幅

			checkBoxShowProgress.Checked = draw.DoShowProgress;	//進捗表示をするか
			// The same flag was used above to choose which size to load.
			checkBoxFixedSize.Checked = profile3DForm.IsFixedDrawSize;
			
			checkBoxApplyLighting.Checked = profile3DForm.Profile3DHandle.Setting.DoUseShader;
			// The lighting boxes keep the NumericUpDown default range of 0 to 100 with one decimal
			// place, so the shader values must lie in it.
			numericUpDownLightPower.Value = (decimal)profile3DForm.Profile3DHandle.Setting.ShaderLightPower;
			pictureBoxLightColor.BackColor = profile3DForm.Profile3DHandle.Setting.ShaderColorSpecular;
			numericUpDownLightDiffuse.Value = (decimal)profile3DForm.Profile3DHandle.Setting.ShaderCoefDiffuse;
			numericUpDownLightSpecularPower.Value = (decimal)profile3DForm.Profile3DHandle.Setting.ShaderSpecularPower;
			numericUpDownLightSpecularCoef.Value = (decimal)profile3DForm.Profile3DHandle.Setting.ShaderCoefSpecular;
			numericUpDownLightAmbient.Value = (decimal)profile3DForm.Profile3DHandle.Setting.ShaderCoefAmbient;
			
			// Called directly, because the CheckedChanged handler ignores changes made before the
			// dialog is shown.
			ChangeLightValidOnApplyLightingCheckedChanged();
		    
		    checkBoxTrimImageEdgesForCopy.Checked = profile3DForm.DoTrimImageEdgeForCopy;
		}
		
		   /// <summary>
		   /// The X, Y and Both cases are the inverse of WriteRegistryLineDrawDirection.
		   /// </summary>
		   private void SetLineDirection(Profile3DDrawDirection dir)
		    {
		    switch (dir)
		    {
		        case Profile3DDrawDirection.X:
		            radioButtonLineDirectionX.Checked = true;
		            break;
		        case Profile3DDrawDirection.Y:
		            radioButtonLineDirectionY.Checked = true;
		            break;
		        case Profile3DDrawDirection.Both:
		            radioButtonLineDirectionXY.Checked = true;
		            break;
		        default:
		            radioButtonLineDirectionX.Checked  = true ;
		            break;
		    }
		}
		/// <summary>
		/// Z軸の位置のコンボボックスに選択値を設置する
		/// </summary>
		/// <param name="pos">適用するZ軸の位置</param>
		private void SetComboBoxZAxisPositionValue(Profile3DDrawZAxisPosition pos)
		{
			switch(pos){
				// Indices match the designer item order Left, Right, Top, Bottom, Origin. Unknown
				// positions select Left.
				case Profile3DDrawZAxisPosition.Left:
					comboBoxZAxisPosition.SelectedIndex = 0;
					break;
				case Profile3DDrawZAxisPosition.Right:
					comboBoxZAxisPosition.SelectedIndex = 1;
					break;
				case Profile3DDrawZAxisPosition.Top:
					comboBoxZAxisPosition.SelectedIndex = 2;
					break;
				case Profile3DDrawZAxisPosition.Bottom:
					comboBoxZAxisPosition.SelectedIndex = 3;
					break;
				case Profile3DDrawZAxisPosition.P00:
					comboBoxZAxisPosition.SelectedIndex = 4;
					break;
				default:
					comboBoxZAxisPosition.SelectedIndex = 0;
					break;
			}
		}
		
		/// <summary>
		/// Line,Fill表示のコンボボックスに値を設置する
		/// </summary>
		/// <param name="plotStyle">適用するスタイル</param>
		private void SetComboBoxPlotStyle(Profile3DDrawPlotStyle plotStyle)
		{
			// Indices match the items Line and Fill. Any other style leaves the selection as it
			// was.
			switch(plotStyle){
				case Profile3DDrawPlotStyle.Line:
					comboBoxPlotStyle.SelectedIndex = 0;
					break;
				case Profile3DDrawPlotStyle.Fill:
					comboBoxPlotStyle.SelectedIndex = 1;
					break;
			}
		}
		#endregion
		
		#region フォーム/コントロールのイベントハンドラ
	  #region 徐々に移管
		   /// <summary>
		   /// Runs once, when the form is first shown. The order matters: fill the controls, copy
		   /// them to the snapshots, widen the size limits, then set shown.
		   /// </summary>
		   private void OnLoad(object sender, EventArgs e)
		{
		       
			SetInitialDialogValues();
			
			// The snapshots are built with the same constructor arguments but are never shown.
			// Their shown flag stays false, so their guarded handlers ignore the values CopyTo
			// writes into them.
			copyOfThisInitial = new ViewSettingForm3D(strRegKey,profile3DForm,zMagAutoValue,plotIntervalAutoValueLineX,plotIntervalAutoValueLineY,plotIntervalAutoValueFillX,plotIntervalAutoValueFillY);
			// The new instance runs InitializeComponent, so it starts with designer values. CopyTo
			// then overwrites every compared field.
			CopyTo(copyOfThisInitial);	//対象：初期起動時f.TmpSettings　コピー：copyOfThisInitial
			// Starts equal to the initial snapshot, so pressing OK with no edits applies nothing.
			copyOfThisLastApplied = new ViewSettingForm3D(strRegKey,profile3DForm,zMagAutoValue,plotIntervalAutoValueLineX,plotIntervalAutoValueLineY,plotIntervalAutoValueFillX,plotIntervalAutoValueFillY);
			CopyTo(copyOfThisLastApplied);
		    
			//ウィンドウの描画領域の設定フィールドに適用できる値の上下限を設置する
			numericUpDownWindowSizeWidth.Maximum = (decimal)(SystemInformation.MaxWindowTrackSize.Width);
			numericUpDownWindowSizeHeight.Maximum = (decimal)(SystemInformation.MaxWindowTrackSize.Height);
			numericUpDownWindowSizeWidth.Minimum = (decimal)(profile3DForm.MinimumSize.Width);
			numericUpDownWindowSizeHeight.Minimum = (decimal)(profile3DForm.MinimumSize.Height);
			
			// Set last, so the shown-guarded handlers ignore every value written by
			// SetInitialDialogValues and the snapshot copies.
			shown=true;
		}
		
		/// <summary>
		/// "Z軸の長さ"の"Autoチェックボックス"のチェック状態が変化したら呼ばれる
		/// </summary>
		private void CheckBoxZAxisLengthAutoOnCheckedChanged(object sender, EventArgs e)
		{
			// Unchecking Auto leaves the length as it is. Only checking it writes a value.
			if(!shown)
				return;
			
			// Raised before the write so that NumericUpDownZAxisLengthOnValueChanged returns early
			// and Auto stays checked.
			autoCheckChanging = true;
			
			//自動認識に設定するならZ軸の長さを表面の凹凸の範囲に合わせる
			if(checkBoxZAxisLengthAuto.Checked)
			{
				// The auto length is the data's Z range, passed through CMyMath.Csfig with the
				// Z-title significant-figure count and then shown in the current Z unit.
				double val = CMyMath.Csfig(profile3DForm.data.MaxZ - profile3DForm.data.MinZ,profile3DForm.Profile3DHandle.Setting.SignificantFigureZTitle);
				numericUpDownZAxisLength.Value = (decimal)(unitZ.ConvertFromNone(val));
			}
			autoCheckChanging = false;
		}
		
		/// <summary>
		/// A typed value reaches ValueChanged only when it is committed, so any key press turns
		/// Auto off at once.
		/// </summary>
		private void NumericUpDownZAxisLengthOnKeyPress(object sender, KeyPressEventArgs e)
		{
			// Spin buttons and arrow keys raise no KeyPress. Their changes reach the value-changed
			// handler instead.
			if(!shown)
				return;
			
			if(checkBoxZAxisLengthAuto.Checked)
				checkBoxZAxisLengthAuto.Checked = false;
		}
		  	
		/// <summary>
		/// User edits turn Auto off. The autoCheckChanging and unitZChanging flags mark the
		/// programmatic changes that must leave Auto as it is.
		/// </summary>
		private void NumericUpDownZAxisLengthOnValueChanged(object sender, EventArgs e)
		{
			if(!shown)
				return;
			
			if(autoCheckChanging)	//Z軸の長さオートがチェックしたことによって値が変更してる場合はthisの自動チェックを外さない
				return;
			if(unitZChanging)		//自身によって単位系が変更された場合（この場合大きさの単位が変更されているのでオートチェックを外す必要がない）はthisの自動チェックを外さない
				return;
			
			if(checkBoxZAxisLengthAuto.Checked)
				checkBoxZAxisLengthAuto.Checked = false;
		}
		
		private void ButtonScaleFontOnClick(object sender, EventArgs e)
		{
			// The font is saved to the registry both on OK and on each press of the font dialog's
			// Apply button.
			setFontByDialog(ref fontScale,Topo3DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME,Topo3DForm.STR_REG_KEY_FONT_SCALE_STYLE,Topo3DForm.STR_REG_KEY_FONT_SCALE_SIZE, new EventHandler(ButtonScaleFontOnClickApplyOnClick));
		}
		
		/// <summary>
		/// Receives the font dialog's Apply. The sender is the FontDialog itself, so its current
		/// Font is read from it.
		/// </summary>
		private void ButtonScaleFontOnClickApplyOnClick(object sender, EventArgs e)
		{
			fontApply(((FontDialog)sender).Font,ref fontScale,Topo3DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME,Topo3DForm.STR_REG_KEY_FONT_SCALE_STYLE,Topo3DForm.STR_REG_KEY_FONT_SCALE_SIZE);
		}
		
		private void fontApply(Font fontDlg,ref Font fontTarget,string regKeyFamilyName,string regKeyStyle,string regKeySize)
		{
			// The key is opened without being created, so it must already exist under HKCU.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(strRegKey,true);
			// Style is stored as its enum text, for example Bold, Italic for a bold italic font.
			rk.SetValue(regKeyFamilyName,fontDlg.FontFamily.Name);
			rk.SetValue(regKeyStyle, fontDlg.Style.ToString());
			// The size is stored as Single through the object overload of SetValue, which writes
			// REG_SZ text.
			rk.SetValue(regKeySize,fontDlg.SizeInPoints);
			rk.Close();
			// Replaces fontScale through the ref parameter. copyOfThisLastApplied is not updated
			// here, so a later OK or Apply still sees the font as changed and applies it again.
			fontTarget = fontDlg;
			
			// Each font-dialog Apply raises this dialog's Apply event immediately.
			ApplyToTopo3DForm();	// viewsettingform と プロファイル描画の方に行ったn更新ができるようにする
			
		}
				
		private void setFontByDialog(ref Font font,string regKeyFamilyName,string regKeyStyle,string regKeySize, EventHandler eh)
		{
			// A new dialog is created on each call and disposed at the end.
			FontDialog fd = new FontDialog();
			fd.ShowColor = false;
			fd.ShowEffects = false;
			// Starts from the current scale font.
			fd.Font = font;
			// Wires the font dialog's Apply button to the given handler, so a font can be
			// previewed before OK.
			fd.Apply += new EventHandler(eh.Invoke);
			fd.ShowApply = true;
			
			// Cancel leaves the registry and fontScale as they are, including any font already
			// stored by an Apply press in the font dialog.
			if(fd.ShowDialog() == DialogResult.OK)
			{
				// Written the same way as in fontApply, with the same three values.
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(strRegKey,true);
				rk.SetValue(regKeyFamilyName,fd.Font.Name);
				rk.SetValue(regKeyStyle,fd.Font.Style.ToString());
				rk.SetValue(regKeySize,fd.Font.SizeInPoints);
				rk.Close();
				font = fd.Font;
			}
			fd.Dispose();
		}
		
		/// <summary>
		/// Also called directly by BtnApplyOnClick after each apply, so a checked Auto takes the
		/// current AutoZMag again. While the dialog is not shown, it does nothing.
		/// </summary>
		private void CheckBoxMagnificationAutoOnCheckChanged(object sender, EventArgs e)
		{
			if(!shown)
				return;
			
			// Keeps NumericUpDownZMagnificationOnValueChanged from unchecking Auto during the
			// write.
			autoCheckChanging = true;
			
			//自動認識に設定するならZ軸の倍率を凹凸の範囲によって適切に定める
			if(checkBoxMagnificationAuto.Checked)
			{
				// The auto magnification is read from profile3DForm.AutoZMag, not from
				// zMagAutoValue.
				numericUpDownZMagnification.Value = (decimal)profile3DForm.AutoZMag;
			}
			autoCheckChanging = false;
		}
		
		private void NumericUpDownZMagnificationOnKeyPress(object sender, KeyPressEventArgs e)
		{
			if(!shown)
				return;
			
			// Any typed character turns magnification Auto off.
			if(checkBoxMagnificationAuto.Checked)
				checkBoxMagnificationAuto.Checked = false;
		}
		
		private void NumericUpDownZMagnificationOnValueChanged(object sender, EventArgs e)
		{
			if(!shown)
				return;
			
			if(autoCheckChanging)	//自動認識を実行されて値を変えているのであればAutoチェックを外さない
				return;
			
			if(checkBoxMagnificationAuto.Checked)
				checkBoxMagnificationAuto.Checked = false;
		}
		
		private void CheckBoxPlotIntervalAutoOnCheckedChanged(object sender, EventArgs e)
		{
			if(!shown)
				return;
			
			// Keeps the interval value-changed handlers from unchecking Auto while both intervals
			// are written.
			autoCheckChanging = true;
			
			//自動認識に設定するならプロットする線の間隔を全体の大きさに合わせて適切な値に定める
			if(checkBoxPlotIntervalAuto.Checked)
			{
				// The auto interval depends on the plot style. With no style selected (-1), the
				// values are left unchanged.
				if(comboBoxPlotStyle.SelectedIndex==0)	// Line
				{
					numericUpDownPlotIntervalX.Value = (decimal)plotIntervalAutoValueLineX;
					numericUpDownPlotIntervalY.Value = (decimal)plotIntervalAutoValueLineY;
				}
				else if(comboBoxPlotStyle.SelectedIndex==1)	// Fill
				{
					numericUpDownPlotIntervalX.Value = (decimal)plotIntervalAutoValueFillX;
					numericUpDownPlotIntervalY.Value = (decimal)plotIntervalAutoValueFillY;
				}
			}
			autoCheckChanging = false;
			
		}
		
		private void NumericUpDownPlotIntervalXOnKeyPress(object sender, KeyPressEventArgs e)
		{
			if(!shown)
				return;
			
			if(checkBoxPlotIntervalAuto.Checked)
				checkBoxPlotIntervalAuto.Checked = false;
		}

		private void NumericUpDownPlotIntervalXOnValueChanged(object sender, EventArgs e)
		{
			if(!shown)
				return;
			
			if(autoCheckChanging)
				return;
			
			// One Auto box covers both X and Y, so a change to either interval clears it.
			if(checkBoxPlotIntervalAuto.Checked)
			{
				checkBoxPlotIntervalAuto.Checked = false;
			}
		}
		
		/// <summary>
		/// Y shares X's logic. Both intervals are governed by one Auto box.
		/// </summary>
		private void numericUpDownPlotIntervalYOnKeyPress(object sender, KeyPressEventArgs e)
		{
			// Forwards with the same sender. The X handler does not use the sender, so the Y box
			// is handled the same way.
			NumericUpDownPlotIntervalXOnKeyPress(sender,e);
		}
		
		private void numericUpDownPlotIntervalYOnValueChanged(object sender, EventArgs e)
		{
			NumericUpDownPlotIntervalXOnValueChanged(sender,e);
		}
		
		/// <summary>
		/// No shown guard: this also runs while loading, inside the snapshots during CopyTo, and
		/// during Cancel's restore.
		/// </summary>
		private void ComboBoxUnitZOnSelectedIndexChanged(object sender, EventArgs e)
		{
			//単位系変更前のZ軸の長さ
			double zAxisLengthOld = unitZ.ConvertToNone((double)(numericUpDownZAxisLength.Value));
			//単位系変更前のカラーバーの下限、上限
			double colorBarMinOld = unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMin.Text));
			// All three values are read in base units while unitZ still holds the old prefix, and
			// an unparsable limit text throws here before anything changes. The new prefix is then
			// taken from the first letter of the text, for example n for nm. Plain m is set to no
			// prefix separately, since its letter is the same as for mm.
			double colorBarMaxOld = unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMax.Text));
			
			// Keeps the rewrite of the Z-axis length from unchecking its Auto box, since only the
			// unit changed, not the length.
			unitZChanging = true;
			
			//新しい単位に変更
			if(comboBoxUnitZ.Text == "m")
				unitZ.Prefix = UnitPrefix.none;
			else
        		unitZ.SetPrefixByString(comboBoxUnitZ.Text[0].ToString());
				
			int significantFigureZTitle=profile3DForm.Profile3DHandle.Setting.SignificantFigureZTitle;

			//Z軸の長さ（表記に使われている有効桁数に合わせる）
			numericUpDownZAxisLength.Value = CMyMath.Csfig((decimal)(unitZ.ConvertFromNone(zAxisLengthOld)),significantFigureZTitle);
			//カラーバーの下限上限（表記に使われている有効桁数に合わせる）
			double valmin=CMyMath.Csfig(unitZ.ConvertFromNone(colorBarMinOld),significantFigureZTitle);
			// Csfig rounds to the same significant-figure count used for the Z title, so the
			// limits are written in the new unit at that precision.
			double valmax=CMyMath.Csfig(unitZ.ConvertFromNone(colorBarMaxOld),significantFigureZTitle);
			
			// string.Format with {0} writes the double in the current culture's default format.
			textBoxColorBarHeightMin.Text = string.Format("{0}",valmin);
			textBoxColorBarHeightMax.Text = string.Format("{0}",valmax);
			
			//表示される単位の変更
			label1ZAxisLengthUnit.Text = labelColorBarZUint.Text = unitZ.FullUnitString;
			
			unitZChanging = false;
		}
		
		/// <summary>
		/// Returns the passed colour unchanged if the dialog is cancelled.
		/// </summary>
		private Color setColorByDialog(Color color)
		{
			ColorDialog cd = new ColorDialog();
			cd.Color = color;
			if (cd.ShowDialog() == DialogResult.OK)
			{
				color = cd.Color;
			}
			cd.Dispose();
			
			return color;
		}
		
		/// <summary>
		/// Swatch clicks only change the dialog. Nothing reaches the profile until Apply or OK.
		/// </summary>
		private void PictureBoxColorScaleLineOnClick(object sender, EventArgs e)
		{
			pictureBoxColorScaleLine.BackColor = this.setColorByDialog(pictureBoxColorScaleLine.BackColor);
		}
		
		private void PictureBoxColorScaleTextOnClick(object sender, EventArgs e)
		{
			pictureBoxColorScaleText.BackColor = this.setColorByDialog(pictureBoxColorScaleText.BackColor);
		}
		
		private void PictureBoxColorBackGroundOnClick(object sender, EventArgs e)
		{
			pictureBoxColorBackGround.BackColor = this.setColorByDialog(pictureBoxColorBackGround.BackColor);
		}
		
		private void PictureBoxColorZZeroOnClick(object sender, EventArgs e)
		{
			pictureBoxColorZZero.BackColor = this.setColorByDialog(pictureBoxColorZZero.BackColor);
		}
		
		private void PictureBoxColorPlotOnClick(object sender, EventArgs e)
		{
			// The colour can be picked only for Uni-Color (index 0). Spectrum colours come from
			// the selected spectrum instead.
			if(listBoxSpectraSelection.SelectedIndex!=0)	//単色プロットの時のみ設定可能とする
				return;
			
			pictureBoxColorPlot.BackColor = this.setColorByDialog(pictureBoxColorPlot.BackColor);
			ShowColorBar();	//カラーバーを表示する
		}
		
		/// <summary>
		/// ダイアログ上の Plot kind に指定色に対応するリストボックスの項目を選択する
		/// </summary>
		/// <param name="plotColor">プロット色指定</param>
		private void SetPlotColor(Profile3DDrawPlotColor plotColor)
		{
			switch(plotColor)
			{
				case Profile3DDrawPlotColor.UniColor:
					listBoxSpectraSelection.SelectedIndex = 0;	// Uni-Color
					EnableColorSpectraSetting(false);
					break;
	
				case Profile3DDrawPlotColor.Circulation:
					listBoxSpectraSelection.SelectedIndex = 1;	// Circulation
					EnableColorSpectraSetting(true);
					break;
				
				case Profile3DDrawPlotColor.Glow:
					listBoxSpectraSelection.SelectedIndex = 2;	// Glow
					EnableColorSpectraSetting(true);
					break;
				
				case Profile3DDrawPlotColor.Gray:
					listBoxSpectraSelection.SelectedIndex = 3;	// Gray
					EnableColorSpectraSetting(true);
					break;
				
				// Unknown plot colours select Circulation.
				default:
					listBoxSpectraSelection.SelectedIndex = 1;	// Circulation
					EnableColorSpectraSetting(true);
					break;
			}
			
			// Setting the Auto box runs its CheckedChanged handler, which has no shown guard. The
			// texts filled below overwrite whatever that handler wrote.
			checkBoxColorBarHeightAuto.Checked = profile3DForm.IsColorBarHeightAuto;
			int significantFigureZTitle=profile3DForm.Profile3DHandle.Setting.SignificantFigureZTitle;
			// In auto mode the limits come from the data's Z range, and otherwise from the stored
			// spectrum range. Both are shown in unitZ and rounded with Csfig.
			if(checkBoxColorBarHeightAuto.Checked)	//オートの場合
			{
				textBoxColorBarHeightMax.Text = string.Format("{0}",CMyMath.Csfig(unitZ.ConvertFromNone(profile3DForm.data.MaxZ),significantFigureZTitle));
				textBoxColorBarHeightMin.Text = string.Format("{0}",CMyMath.Csfig(unitZ.ConvertFromNone(profile3DForm.data.MinZ),significantFigureZTitle));
			}
			else	//オートでない場合
			{
				//カラーバーの高さの初期化
				double valmax = unitZ.ConvertFromNone(profile3DForm.Profile3DHandle.Setting.ColorSpectraPlot.ZMax);
				textBoxColorBarHeightMax.Text = string.Format("{0}",CMyMath.Csfig(valmax,significantFigureZTitle));
				double valmin = unitZ.ConvertFromNone(profile3DForm.Profile3DHandle.Setting.ColorSpectraPlot.ZMin);
				textBoxColorBarHeightMin.Text = string.Format("{0}",CMyMath.Csfig(valmin,significantFigureZTitle));
			}
		}
		
		/// <summary>
		/// No shown guard, so this also runs while loading and inside the snapshots.
		/// </summary>
		private void ListBoxSpectraSelectionOnSelectedIndexChanged(object sender, EventArgs e)
		{
			if(listBoxSpectraSelection.SelectedIndex == 0)	// Uni-Color
			{
				EnableColorSpectraSetting(false);
				// The swatch takes the colour dialog only for Uni-Color.
				// PictureBoxColorPlotOnClick also checks the index.
				pictureBoxColorPlot.Enabled = true;
			}
			else
			{
				EnableColorSpectraSetting(true);
				pictureBoxColorPlot.Enabled = false;
			}
			
			ShowColorBar();	//カラーバーを表示する
		}
		
		/// <summary>
		/// No shown guard: it also runs from SetPlotColor while loading and in the snapshots during
		/// CopyTo.
		/// </summary>
		private void CheckBoxColorBarHeightAutoOnCheckedChanged(object sender, EventArgs e)
		{
			// When unchecked, the limit texts keep their last values for manual editing.
			if(checkBoxColorBarHeightAuto.Checked)	//自動の場合
			{
				// Uses the data's Z range, not the stored spectrum range that SetPlotColor uses
				// when Auto is off.
				int significantFigureZTitle=profile3DForm.Profile3DHandle.Setting.SignificantFigureZTitle;
				double valmin = CMyMath.Csfig(unitZ.ConvertFromNone(profile3DForm.data.MinZ),significantFigureZTitle);
				textBoxColorBarHeightMin.Text = string.Format("{0}",valmin);
				double valmax = CMyMath.Csfig(unitZ.ConvertFromNone(profile3DForm.data.MaxZ),significantFigureZTitle);
				textBoxColorBarHeightMax.Text = string.Format("{0}",valmax);
			}
		}
		
		/// <summary>
		/// カラーバー(h=z linear)をpictureBoxColorPlotに表示する
		/// </summary>
		private void ShowColorBar()
		{
			// The bar is drawn into a new bitmap on each call, which replaces the previous Image.
			if(listBoxSpectraSelection.SelectedIndex == 0)	// Uni-Color
			{
				// For Uni-Color the bar is a plain fill in the chosen colour with a 1-pixel black
				// frame.
				Bitmap newImage = new Bitmap(pictureBoxColorPlot.Width,pictureBoxColorPlot.Height);
				Graphics newGraph = Graphics.FromImage(newImage);
				newGraph.Clear(pictureBoxColorPlot.BackColor);
				
				Pen p = new Pen(Color.Black,1);
				// Width - 1 and Height - 1 keep the pen's right and bottom edges inside the
				// bitmap.
				newGraph.DrawRectangle(p,0,0,newImage.Width-1,newImage.Height-1);
				
				pictureBoxColorPlot.Image = newImage;
			}
			else
			{
				Bitmap newImage = new Bitmap(pictureBoxColorPlot.Width,pictureBoxColorPlot.Height);
				Graphics newGraph = Graphics.FromImage(newImage);
				SpectraIdentifier id;
				int si = listBoxSpectraSelection.SelectedIndex;
				if(si==1)	// Circulation
				{
					id = SpectraIdentifier.Circulation;
				}
				else if(si==2)	// Glow
				{
					id = SpectraIdentifier.Glow;
				}
				else if(si==3)	// Gray
				{
					id = SpectraIdentifier.Gray;
				}
				else
				{
					// Any other index, including -1, draws Glow, matching the default in
					// WriteRegistryKindOfPlotColor.
					id = SpectraIdentifier.Glow;
				}
				// The spectrum is built over the bitmap height, and each row asks it for the
				// colour at its row number.
				ColorSpectra cs = new ColorSpectra(id,newImage.Height,0.0);
				// Row i is drawn at y = Height - i, so Z rises from the bottom. In an 80-pixel
				// box, i = 1 lands at y = 79 and i = 80 lands at y = 0.
				for(int i=1; i<=newImage.Height; i++)
				{
					Pen p = new Pen(cs.GetColorByZ(i),1);
					// Each row line spans the full width, and the frame drawn next covers the
					// outer pixels.
					newGraph.DrawLine(p,0,newImage.Height-i,newImage.Width,newImage.Height-i);
				}
				Pen p2 = new Pen(Color.Black,1);
				newGraph.DrawRectangle(p2,0,0,newImage.Width-1,newImage.Height-1);
				
				pictureBoxColorPlot.Image = newImage;
			}
		}
		
		/// <summary>
		/// Enables or disables the Z label, the unit label, the Auto box and both limit texts
		/// together.
		/// </summary>
		private void EnableColorSpectraSetting(bool val)
		{
			// Colour-bar limits apply only to spectrum plots, so they are disabled for Uni-Color.
			labelColorBarZ.Enabled = labelColorBarZUint.Enabled = checkBoxColorBarHeightAuto.Enabled = textBoxColorBarHeightMin.Enabled = textBoxColorBarHeightMax.Enabled = val;
		}
		
		/// <summary>
		/// カラーバーの下限上限のテキストボックスにキー入力があった場合の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBoxColorbarHeightKeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits, backspace, '-' and '.' are accepted. Their order and count are not
			// checked here; the Leave handlers test whether the text parses.
			if(( e.KeyChar < '0' || e.KeyChar > '9' ))
			{
				// Example: -1.5 is accepted key by key, and 1e3 is refused at the e. 1.2.3 passes
				// here but fails the Leave check.
				if(e.KeyChar != 0x08 && e.KeyChar != '-' && e.KeyChar != '.')
				{
					e.Handled = true;
					// Refused keys return before the Auto box is touched. Any accepted key turns
					// colour-bar Auto off.
					return;
				}
			}
			
			//自動ボックスをはずす
			if(checkBoxColorBarHeightAuto.Checked)
				checkBoxColorBarHeightAuto.Checked = false;
		}
		
		/// <summary>
		/// Runs when focus leaves the box. It does not cancel the focus change, but moves focus
		/// back after the message.
		/// </summary>
		private void TextBoxColorBarHeightMaxOnLeave(object sender, EventArgs e)
		{
			try{
				// The parsed value is discarded, and only the exception matters. Parsing follows
				// the current culture.
				Convert.ToDouble(textBoxColorBarHeightMax.Text);
			}catch{
				MessageBox.Show("Value Invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Focus returns to the box with its text selected, so the invalid value can be
				// corrected at once.
				textBoxColorBarHeightMax.Focus();
				textBoxColorBarHeightMax.SelectAll();
			}
			
		}
		
		private void TextBoxColorBarHeightMinOnLeave(object sender, EventArgs e)
		{
			try{
				Convert.ToDouble(textBoxColorBarHeightMin.Text);
			}catch{
				MessageBox.Show("Value Invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				textBoxColorBarHeightMin.Focus();
				textBoxColorBarHeightMin.SelectAll();
			}
		}
		 #endregion
		
		#region レジストリ関係

		/// <summary>
		/// Windowsのレジストリに詳細ダイアログの内容を記録する
		/// </summary>
		private void WriteRegistry()
		{
			// The key is created if missing, so the first save works without any prior setup.
			RegistryKey reg = Registry.CurrentUser.OpenSubKey(strRegKey,true);
			if(reg == null)	//キーが無い場合
			{
				//新しい名前で作成する
				reg = Registry.CurrentUser.CreateSubKey(strRegKey);
			}
			
			//
			//XY方向の単位系
			//
			Unit unit = new Unit(UnitPrefix.none,"m",1.0);
			// Builds a fresh unit only to turn the XY text into a prefix. Plain m keeps the none
			// prefix.
			if(comboBoxUnitXY.Text != "m")
        		unit.SetPrefixByString(comboBoxUnitXY.Text[0].ToString());
 	 		// Both unit prefixes are stored as their enum integer values.
 	 		reg.SetValue(Topo3DForm.STR_REG_KEY_UNIT_XY,(int)unit.Prefix);
			reg.SetValue(Topo3DForm.STR_REG_KEY_UNIT_Z,(int)unitZ.Prefix);
			
			//視点で用いるθｘとθｙの値
			reg.SetValue(Topo3DForm.STR_REG_KEY_PROJECTION_THX,numericUpDownThx.Value);
			// SetValue with an object infers the registry type. Int32 values are stored as DWORD,
			// and other types such as decimal, double, float and bool are stored as their text.
			reg.SetValue(Topo3DForm.STR_REG_KEY_PROJECTION_THY,numericUpDownThy.Value);
			
			//描画領域の大きさ
			reg.SetValue(Topo3DForm.STR_REG_KEY_SIZE_WHOLE_DRAW_RECTANGLE_WIDTH,(Int32)numericUpDownWindowSizeWidth.Value);
			// The (Int32) cast drops any fraction and makes the size a DWORD.
			reg.SetValue(Topo3DForm.STR_REG_KEY_SIZE_WHOLE_DRAW_RECTANGLE_HEIGHT,(Int32)numericUpDownWindowSizeHeight.Value);
			
			//Z軸の長さの値
			reg.SetValue(Topo3DForm.STR_REG_KEY_Z_AXIS_LENGTH,unitZ.ConvertToNone((double)(numericUpDownZAxisLength.Value)));
			
			//自動チェック
			reg.SetValue(Topo3DForm.STR_REG_KEY_IS_Z_AXIS_LENGTH_AUTO, checkBoxZAxisLengthAuto.Checked);
			
			//目盛りの線の幅
			reg.SetValue(Topo3DForm.STR_REG_KEY_LINE_WIDTH_SCALE, (Int32)numericUpDownLineWidthScale.Value);
			
			//目盛りのフォント
			reg.SetValue(Topo3DForm.STR_REG_KEY_FONT_SCALE_FAMILY_NAME,fontScale.FontFamily.Name);
			// Size is written as text and Style as its enum name, as in fontApply.
			reg.SetValue(Topo3DForm.STR_REG_KEY_FONT_SCALE_SIZE,fontScale.SizeInPoints);
			reg.SetValue(Topo3DForm.STR_REG_KEY_FONT_SCALE_STYLE,fontScale.Style);
			
			//色（Int32で入れる）
			reg.SetValue(Topo3DForm.STR_REG_KEY_COLOR_SCALE_LINE,pictureBoxColorScaleLine.BackColor.ToArgb());
			// ToArgb packs alpha, red, green and blue into one Int32, which is stored as a DWORD.
			reg.SetValue(Topo3DForm.STR_REG_KEY_COLOR_SCALE_TEXT,pictureBoxColorScaleText.BackColor.ToArgb());
			reg.SetValue(Topo3DForm.STR_REG_KEY_COLOR_BACK_GROUND,pictureBoxColorBackGround.BackColor.ToArgb());
			WriteRegistryZAxisPosition(reg);//Z軸の位置
			
			//Z=0平面を描くか
			reg.SetValue(Topo3DForm.STR_REG_KEY_DO_ZERO_PLANE_DRAW,checkBoxZZeroDoDraw.Checked);	//Z平面の描画をするかどうか
			reg.SetValue(Topo3DForm.STR_REG_KEY_COLOR_ZERO_PLANE,pictureBoxColorZZero.BackColor.ToArgb());	//Z平面の色
			
			//Z軸の倍率，オートフラグ
			reg.SetValue(Topo3DForm.STR_REG_KEY_Z_AXIS_MAG, numericUpDownZMagnification.Value);
			// bool values are stored as the text True or False.
			reg.SetValue(Topo3DForm.STR_REG_KEY_IS_Z_AXIS_MAG_AUTO,checkBoxMagnificationAuto.Checked);	//Z軸の倍率自動フラグ
			
			//線の向き
			WriteRegistryLineDrawDirection(reg);

			//プロットの間隔
			reg.SetValue(Topo3DForm.STR_REG_KEY_PLOT_INTERVAL_X,numericUpDownPlotIntervalX.Value);	//X軸方向の線表示の間隔
			reg.SetValue(Topo3DForm.STR_REG_KEY_PLOT_INTERVAL_Y,numericUpDownPlotIntervalY.Value);	//Y軸方向の線表示の間隔
			reg.SetValue(Topo3DForm.STR_REG_KEY_IS_PLOT_INTERVAL_AUTO,checkBoxPlotIntervalAuto.Checked);	//表示間隔自動
			
			//線、フィル表示のスタイル
			WriteRegistryKindOfPlotStyle(reg);
			//プロットの色の種類
			WriteRegistryKindOfPlotColor(reg);
			//カラーバーの範囲を自動でするか
			reg.SetValue(Topo3DForm.STR_REG_KEY_IS_COLOR_BAR_HEIGHT_AUTO, checkBoxColorBarHeightAuto.Checked);
			//カラーバー指定の高さの範囲
			WriteRegistryColorBarHeight(reg);
			//プロットの色
			WriteRegistryPlotUniColor(reg);//単色プロットの色
			
			//線の幅（プロットの時）
			reg.SetValue(Topo3DForm.STR_REG_KEY_LINE_WIDTH_PLOT,numericUpDownLineWidthProfile.Value);					//線表示の時の線の幅
			
			//進捗表示
			reg.SetValue(Topo3DForm.STR_REG_KEY_DO_SHOW_PROGRESS,checkBoxShowProgress.Checked);	//進捗表示をするか
			reg.SetValue(Topo3DForm.STR_REG_KEY_IS_FIXED_DRAW_SIZE,checkBoxFixedSize.Checked);		//描画サイズを固定するかどうか
			
			//陰影をつける
			reg.SetValue(Topo3DForm.STR_REG_KEY_DO_USE_SHADER, checkBoxApplyLighting.Checked);
			//光源の強さ
			reg.SetValue(Topo3DForm.STR_REG_KEY_SHADER_LIGHT_POWER, numericUpDownLightPower.Value);
			//拡散係数
			reg.SetValue(Topo3DForm.STR_REG_KEY_SHADER_COEF_DIFFUSE, numericUpDownLightDiffuse.Value);
			//鏡面反射べき数
			reg.SetValue(Topo3DForm.STR_REG_KEY_SHADER_SPECULAR_POWER, numericUpDownLightSpecularPower.Value);
			//鏡面反射係数
			reg.SetValue(Topo3DForm.STR_REG_KEY_SHADER_COEF_SPECULAR, numericUpDownLightSpecularCoef.Value);
			//鏡面反射色
			reg.SetValue(Topo3DForm.STR_REG_KEY_SHADER_COLOR_SPECULAR, pictureBoxLightColor.BackColor.ToArgb());
			//環境光係数
			reg.SetValue(Topo3DForm.STR_REG_KEY_SHADER_COEF_AMBIENT, numericUpDownLightAmbient.Value);
			// 画像のフチの余白
			reg.SetValue(Topo3DForm.STR_REG_KEY_TRIM_IMAGE_EDGE_FOR_COPY, checkBoxTrimImageEdgesForCopy.Checked);
			
			reg.Close();
		}
		
		private void WriteRegistryZAxisPosition(RegistryKey rk)
		{
			int regIntZAxisPos = 0;
			// This is the inverse of SetComboBoxZAxisPositionValue. Both depend on the designer
			// item order Left, Right, Top, Bottom, Origin.
			switch(comboBoxZAxisPosition.SelectedIndex)
			{
				case 0:
					regIntZAxisPos = (int)Profile3DDrawZAxisPosition.Left;
					break;
				case 1:
					regIntZAxisPos = (int)Profile3DDrawZAxisPosition.Right;
					break;
				case 2:
					regIntZAxisPos = (int)Profile3DDrawZAxisPosition.Top;
					break;
				case 3:
					regIntZAxisPos = (int)Profile3DDrawZAxisPosition.Bottom;
					break;
				case 4:
					regIntZAxisPos = (int)Profile3DDrawZAxisPosition.P00;
					break;
				default:
					regIntZAxisPos = (int)Profile3DDrawZAxisPosition.Left;
					break;
			}
			rk.SetValue(Topo3DForm.STR_REG_KEY_Z_AXIS_POSITION,regIntZAxisPos);
		}
		
        private void WriteRegistryLineDrawDirection(RegistryKey rk)
        {
            // 線の向き
            int regInt = 0;
            // When neither X nor Y is checked, XY is written.
            if (radioButtonLineDirectionX.Checked)
                regInt = (int)Profile3DDrawDirection.X;
            else if (radioButtonLineDirectionY.Checked)
                regInt = (int)Profile3DDrawDirection.Y;
            else
                regInt = (int)Profile3DDrawDirection.Both;
            rk.SetValue(Topo3DForm.STR_REG_KEY_PLOT_LINE_DRAW_DIRECTION, regInt);
        }
        private void WriteRegistryKindOfPlotColor(RegistryKey rk)
        {
            int regInt = 0;
            // Indices follow the list box items Uni-Color, Circulation, Glow, Gray. Any other
            // index, including -1, writes Glow.
            switch (listBoxSpectraSelection.SelectedIndex)
            {
                case 0:
                    regInt = (int)Profile3DDrawPlotColor.UniColor;
                    break;
                case 1:
                    regInt = (int)Profile3DDrawPlotColor.Circulation;
                    break;
                case 2:
                    regInt = (int)Profile3DDrawPlotColor.Glow;
                    break;
                case 3:
                    regInt = (int)Profile3DDrawPlotColor.Gray;
                    break;
                default:
                    regInt = (int)Profile3DDrawPlotColor.Glow;
                    break;
            }
            rk.SetValue(Topo3DForm.STR_REG_KEY_COLOR_KIND_OF_PLOT, regInt);
        }
        private void WriteRegistryKindOfPlotStyle(RegistryKey rk)
        {
            int regInt = 0;
            switch (comboBoxPlotStyle.SelectedIndex)
            {
                case 0:
                    regInt = (int)Profile3DDrawPlotStyle.Line;
                    break;
                case 1:
                    regInt = (int)Profile3DDrawPlotStyle.Fill;
                    break;
                // Index -1 writes Line.
                default:
                    regInt = (int)Profile3DDrawPlotStyle.Line;
                    break;
            }
            rk.SetValue(Topo3DForm.STR_REG_KEY_PLOT_STYLE, regInt);
        }
        private void WriteRegistryColorBarHeight(RegistryKey rk)
        {
			// Both limits are stored in base units. Either text failing to parse throws to
			// BtnApplyOnClick.
			double colorBarHeight = unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMax.Text));
			rk.SetValue(Topo3DForm.STR_REG_KEY_COLOR_BAR_HEIGHT_MAX, colorBarHeight);
			colorBarHeight = unitZ.ConvertToNone(Convert.ToDouble(textBoxColorBarHeightMin.Text));
			rk.SetValue(Topo3DForm.STR_REG_KEY_COLOR_BAR_HEIGHT_MIN, colorBarHeight);
        }

        private void WriteRegistryPlotUniColor(RegistryKey rk)
        {
            // The uni-colour is written only while Uni-Color is selected. Otherwise the stored
            // value is left as it was.
            if (listBoxSpectraSelection.SelectedIndex != 0)
                return;
			// Stored as an ARGB Int32, like the other colours.
			rk.SetValue(Topo3DForm.STR_REG_KEY_COLOR_PLOT_UNI, pictureBoxColorPlot.BackColor.ToArgb());
        }
		#endregion
		
		#region ボタン
		private void ButtonOKOnClick(object sender, EventArgs e)
		{	//OKを押したらApplyを実行して自分を閉じる
			// Applies only when something differs from the last apply. The button's DialogResult
			// then closes the dialog. If nothing differs, IsRedrawProfileNeeded keeps its previous
			// value.
			if(!IsEqual(this,copyOfThisLastApplied))
			{
				isRedrawProfileNeeded = _IsRedrawProfileNeeded(this,copyOfThisLastApplied);
				// BtnApplyOnClick computes the same flag again, against the same snapshot, before
				// raising Apply.
				this.BtnApplyOnClick(sender,e);
			}
		}
		
		private void BtnApplyOnClick(object sender, EventArgs e)
		{
			try{
				// The registry is written first. If it throws (for example on unparsable
				// colour-bar text), the error is shown and nothing is applied or snapshotted.
				WriteRegistry();
			}catch{
				MessageBox.Show("Value Invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Returns before IsRedrawProfileNeeded, Apply and the snapshot change, so the last
				// applied snapshot stays as it was.
				return;
				
			}
			
			// Compared against the last applied snapshot before that snapshot is overwritten
			// below. Listeners of Apply can then read IsRedrawProfileNeeded for this apply.
			isRedrawProfileNeeded = _IsRedrawProfileNeeded(this,copyOfThisLastApplied);
			ApplyToTopo3DForm();//実際に反映させる
			if(!profile3DForm.IsFixedDrawSize)//表示領域に収める設定でない場合
			{
				//表示領域等が適用済みの数値がプロファイルウィンドウの方に反映されている。→同期化する
				Profile3DDrawSetting draw = profile3DForm.Profile3DHandle.Setting;
				// The profile window may have changed the draw size during Apply, so the fields
				// are synced back before the snapshot is taken.
				numericUpDownWindowSizeWidth.Value = (decimal)(draw.RectWholeDraw.Width);	//描画領域幅
				numericUpDownWindowSizeHeight.Value = (decimal)(draw.RectWholeDraw.Height);	//表示領域高さ
			}
			//倍率がオートの場合は自動値を再設定する
			CheckBoxMagnificationAutoOnCheckChanged(sender,e);
				
			// Taken last, so the snapshot holds the values after syncing and the auto
			// recalculation.
			CopyTo(copyOfThisLastApplied);
		}
		
		/// <summary>
		/// キャンセルボタンが押された時，形状自体は変更を加えないまま形状ウィンドウの表示情報だけを初期状態に戻す
		/// </summary>
		private void BtnCancelOnClick(object sender, EventArgs e)
		{
			// Restores the initial snapshot and applies it, but only when something differs from
			// it. The restore itself runs this form's handlers, because shown is true.
			if(!IsEqual(this,copyOfThisInitial))
			{
				// Escape also reaches here, because the form's CancelButton performs this button's
				// click. DialogResult Cancel then closes the dialog.
				copyOfThisInitial.CopyTo(this);	//バックアップの状況をそのまま今の状況に復帰する
				// Afterwards copyOfThisLastApplied holds the restored values, and
				// IsRedrawProfileNeeded is computed against the previous last apply.
				this.BtnApplyOnClick(sender,e);	//その上で適用ボタンが押されたことにする
			}
		}
		
		/// <summary>
		/// 入力されたデータを形状プロファイルのウィンドウのフィールド情報に反映させる
		/// </summary>
		/// <returns>成功した場合はtrue、失敗した場合はfalse</returns>
		private bool ApplyToTopo3DForm()
		{
			// Returns false when nobody subscribes to Apply; in that case nothing is applied.
			if(Apply!=null)
			{
				// Raised synchronously, so listeners run before this method returns and before
				// BtnApplyOnClick syncs the size fields.
				Apply(this,new EventArgs());
			}
			else
				return false;
			
			return true;
		}
		 #endregion
		
		#region 光源
		private void CheckBoxApplyLightingOnCheckedChanged(object sender, EventArgs e)
		{
			if(!shown)
				return;
			
			// Enables or disables the lighting group to match the box.
			this.ChangeLightValidOnApplyLightingCheckedChanged();
		}
		
		private void ChangeLightValidOnApplyLightingCheckedChanged()
		{
			// The whole lighting group follows the Apply Lighting box.
			if(checkBoxApplyLighting.Checked)
			{
				groupBoxLightWhole.Enabled = true;
			}
			else
			{
				groupBoxLightWhole.Enabled = false;
			}
		}
		#endregion
		
		/// <summary>
		/// No shown guard: this also runs while loading and inside the snapshots. With Auto
		/// unchecked, changing the style keeps the current intervals.
		/// </summary>
		private void ComboBoxPlotStyleOnSelectedIndexChanged(object sender, EventArgs e)
		{
			// Fill has no line settings, so the Line group is enabled only for Line.
			if(comboBoxPlotStyle.SelectedIndex == 0)	// = Line
			{
				this.groupBoxLine.Enabled = true;
				if(this.checkBoxPlotIntervalAuto.Checked){	//オートを選択されていれば
					this.numericUpDownPlotIntervalX.Value = (decimal)(plotIntervalAutoValueLineX);	//適切な値に自動設定する
					this.numericUpDownPlotIntervalY.Value = (decimal)(plotIntervalAutoValueLineY);	//適切な値に自動設定する
					// Writing the intervals above runs their value-changed handler, which unchecks
					// Auto whenever the dialog is shown. Re-checking it here restores the flag,
					// and the Auto handler writes the same values again with autoCheckChanging
					// raised.
					this.checkBoxPlotIntervalAuto.Checked=true;
				}
				
			}
			else if(comboBoxPlotStyle.SelectedIndex == 1)	// = Fill
			{
				this.groupBoxLine.Enabled = false;
				if(this.checkBoxPlotIntervalAuto.Checked){
					this.numericUpDownPlotIntervalX.Value = (decimal)(plotIntervalAutoValueFillX);	//適切な値に自動設定する
					this.numericUpDownPlotIntervalY.Value = (decimal)(plotIntervalAutoValueFillY);	//適切な値に自動設定する
					this.checkBoxPlotIntervalAuto.Checked=true;
				}
			}
		}
		#endregion
	}
}
