/*
 * A fixed dialog that shows three result strings (minus, plus and their difference) next to unit
 * labels, and copies them to the clipboard as tab-separated text. The caller writes the values
 * through the Text properties, and the Unit passed to the constructor rewrites the unit prefix and
 * exponent labels. The Output check boxes decide whether the clipboard text includes the caption
 * and legends, and whether the values form one row or three lines. Every IProAna3DForms member
 * reports disabled and does nothing.
 */
using System;
using System.Windows.Forms;

using QuariVex.MyMath;

namespace ProAna3D
{
/// <summary>
/// Dialog showing the below, above and difference values as text, each with a unit label, and
/// copying them to the clipboard as tab-separated text.
/// </summary>
public class AreaAndVolumeForm : System.Windows.Forms.Form, IProAna3DForms
{
	#region コンポーネント デザイナで生成されたコード 
	/// <summary>
	/// Each row of the dialog has a legend label, a result label, a Symbol-font prefix label, a
	/// unit label and an exponent suffix label. The Text properties below read and write only the
	/// result labels.
	/// </summary>
	private System.Windows.Forms.Label LabelPlusResult;
	private System.Windows.Forms.Label labelPlus;
	private System.Windows.Forms.Label LabelMinusResult;
	private System.Windows.Forms.Label labelMinus;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.CheckBox chkBoxCopyLegend;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Label labelMinusUnitSuffix;
	private System.Windows.Forms.Label labelMinusPlusUnitSuffix;
	private System.Windows.Forms.Label labelPlusUnitSuffix;
	private System.Windows.Forms.Label labelMinusPlusUnit;
	private System.Windows.Forms.Label labelMinusPlusPrefix;
	private System.Windows.Forms.Label labelPlusUnit;
	private System.Windows.Forms.Label labelPlusPrefix;
	private System.Windows.Forms.Label labelMinusUnit;
	private System.Windows.Forms.Label labelMinusPrefix;
	private System.Windows.Forms.Label LabelMinusPlusResult;
	/// <summary>
	/// 必要なデザイナ変数です。
	/// </summary>
	private System.ComponentModel.Container components;
	#endregion
	private System.Windows.Forms.Label labelMinusPlus;
	private System.Windows.Forms.CheckBox checkBoxOutputSwitchRowAndColumn;
	private System.Windows.Forms.CheckBox checkBoxOutputFilename;
	private System.Windows.Forms.Button btnOutputClipboard;
	/// <summary>
	/// Read by the constructor, which adjusts the unit labels, and by
	/// MakeOutputStringMakeUnitString, which builds every clipboard legend.
	/// </summary>
	private Unit unit;
	/// <summary>
	/// Closeボタンが押されたときに呼ばれるイベント
	/// <summary>
	public event System.EventHandler BtnCloseClick;
	
	/// <summary>
	/// 最小側の表示
	/// <summary>
	public string TextMinus
	{
	    // Returns the label's current text, so the clipboard gets whatever was last assigned, or
	    // the designer placeholder "MinusResult" if nothing was assigned.
	    get {
	        return this.LabelMinusResult.Text;
	    }
	    set {
	        this.LabelMinusResult.Text = value;
	    }
	}
	
	/// <summary>
	/// 最大側の表示
	/// <summary>
	public string TextPlus
	{
	    get {
	        return this.LabelPlusResult.Text;
	    }
	    set {
	        this.LabelPlusResult.Text = value;
	    }
	}
	
	/// <summary>
	/// 最大ー最小の表示
	/// <summary>
	public string TextMinusPlus
	{
	    get {
	        return this.LabelMinusPlusResult.Text;
	    }
	    set {
	        this.LabelMinusPlusResult.Text = value;
	    }
	}
	
	/// <summary>
	/// 凡例を出力するか
	/// <summary>
	public bool IsOutputLegend
	{
	    // The designer starts all three Output check boxes checked, so these properties read true
	    // until the user or caller changes them.
	    get {
	        return this.chkBoxCopyLegend.Checked;
	    }
	    set {
	        this.chkBoxCopyLegend.Checked = value;
	    }
	}
	/// <summary>
	/// ファイル名を出力するか
	/// <summary>
	public bool IsOutputFilename
	{
	    get {
	        return this.checkBoxOutputFilename.Checked;
	    }
	    set {
	        this.checkBoxOutputFilename.Checked = value;
	    }
	}
	
	/// <summary>
	/// 行列を入れ替えるか
	/// <summary>
	public bool IsSwitchRowAndColumn
	{
	    get {
	        return this.checkBoxOutputSwitchRowAndColumn.Checked;
	    }
	    set {
	        this.checkBoxOutputSwitchRowAndColumn.Checked = value;
	    }
	}
	
	/// <summary>
	/// メイン画面へのメッセージ
	/// </summary>
	public string ProAna3DMainFormInformation
	{
		// Always empty, so this dialog passes no message to the main screen.
		get {
			return "";
		}
	}
	/// <summary>
	/// コンストラクタです。
	/// </summary>
	public AreaAndVolumeForm()
	{
		//
		// Windows フォーム デザイナ サポートに必要です。
		//
		InitializeComponent();
	}
	/// <summary>
	/// Only this constructor sets unit, and the clipboard legends read it.
	/// </summary>
	public AreaAndVolumeForm(Unit _unit)
	{
		//
		// Windows フォーム デザイナ サポートに必要です。
		//
		InitializeComponent();
		// This must come after InitializeComponent, because the code below edits labels that the
		// designer creates.
		this.unit = _unit;
		// The designer shows the micro prefix with a Symbol-font label. For any other prefix that
		// label is cleared and the prefix's string form is written in front of the unit text
		// instead.
		if(this.unit.Prefix != UnitPrefix.u)
		{
		    labelMinusPrefix.Text            = "";
		    // The prefix label sits 16 px left of the unit label, so moving the unit left by one
		    // font height puts it roughly where the prefix was.
		    labelMinusUnit.Left             -= labelMinusUnit.Font.Height;
		    // Convert.ToString on the enum gives the member's name, so the label reads that name
		    // followed by the designer's "m".
		    labelMinusUnit.Text              = System.Convert.ToString(this.unit.Prefix) + labelMinusUnit.Text;
		    labelPlusPrefix.Text             = "";
		    labelPlusUnit.Left              -= labelPlusUnit.Font.Height;
		    labelPlusUnit.Text               = System.Convert.ToString(this.unit.Prefix) + labelPlusUnit.Text;
		    labelMinusPlusPrefix.Text        = "";
		    labelMinusPlusUnit.Left         -= labelMinusPlusUnit.Font.Height;
		    labelMinusPlusUnit.Text          = System.Convert.ToString(this.unit.Prefix) + labelMinusPlusUnit.Text;
		}
		// The suffix is the integer form of PowerIndex. For example, a power index of 3 shows "3"
		// after each unit, replacing the designer's "2".
		labelMinusPlusUnitSuffix.Text = labelMinusUnitSuffix.Text = labelPlusUnitSuffix.Text = ((int)this.unit.PowerIndex).ToString();
	}
	
	/// <summary>
	/// 使用されているリソースに後処理を実行します。
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		// This runs whether or not disposing is true, so the base Form always releases its
		// controls and window handle.
		base.Dispose( disposing );
	}
	#region Windows フォーム デザイナで生成されたコード 
	/// <summary>
	/// デザイナ サポートに必要なメソッドです。
	/// このメソッドの内容をコード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AreaAndVolumeForm));
		this.labelMinusPlusUnit = new System.Windows.Forms.Label();
		this.labelMinusPlusPrefix = new System.Windows.Forms.Label();
		this.LabelMinusPlusResult = new System.Windows.Forms.Label();
		this.labelMinusPlus = new System.Windows.Forms.Label();
		this.labelPlusUnit = new System.Windows.Forms.Label();
		this.labelPlusPrefix = new System.Windows.Forms.Label();
		this.LabelPlusResult = new System.Windows.Forms.Label();
		this.labelPlus = new System.Windows.Forms.Label();
		this.labelMinusUnit = new System.Windows.Forms.Label();
		this.labelMinusPrefix = new System.Windows.Forms.Label();
		this.LabelMinusResult = new System.Windows.Forms.Label();
		this.labelMinus = new System.Windows.Forms.Label();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.checkBoxOutputFilename = new System.Windows.Forms.CheckBox();
		this.checkBoxOutputSwitchRowAndColumn = new System.Windows.Forms.CheckBox();
		this.btnOutputClipboard = new System.Windows.Forms.Button();
		this.chkBoxCopyLegend = new System.Windows.Forms.CheckBox();
		this.btnOK = new System.Windows.Forms.Button();
		this.labelMinusUnitSuffix = new System.Windows.Forms.Label();
		this.labelMinusPlusUnitSuffix = new System.Windows.Forms.Label();
		this.labelPlusUnitSuffix = new System.Windows.Forms.Label();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// labelMinusPlusUnit
		// 
		this.labelMinusPlusUnit.AutoSize = true;
		this.labelMinusPlusUnit.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.labelMinusPlusUnit.Location = new System.Drawing.Point(200, 80);
		this.labelMinusPlusUnit.Name = "labelMinusPlusUnit";
		this.labelMinusPlusUnit.Size = new System.Drawing.Size(17, 18);
		this.labelMinusPlusUnit.TabIndex = 14;
		this.labelMinusPlusUnit.Text = "m";
		this.labelMinusPlusUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// labelMinusPlusPrefix
		// 
		this.labelMinusPlusPrefix.AutoSize = true;
		this.labelMinusPlusPrefix.Font = new System.Drawing.Font("Symbol", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
		this.labelMinusPlusPrefix.Location = new System.Drawing.Point(184, 80);
		this.labelMinusPlusPrefix.Name = "labelMinusPlusPrefix";
		this.labelMinusPlusPrefix.Size = new System.Drawing.Size(14, 21);
		this.labelMinusPlusPrefix.TabIndex = 13;
		this.labelMinusPlusPrefix.Text = "m";
		this.labelMinusPlusPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// LabelMinusPlusResult
		// 
		this.LabelMinusPlusResult.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.LabelMinusPlusResult.Location = new System.Drawing.Point(80, 80);
		this.LabelMinusPlusResult.Name = "LabelMinusPlusResult";
		this.LabelMinusPlusResult.TabIndex = 12;
		this.LabelMinusPlusResult.Text = "Minus - Plus";
		this.LabelMinusPlusResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// labelMinusPlus
		// 
		this.labelMinusPlus.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.labelMinusPlus.Location = new System.Drawing.Point(16, 80);
		this.labelMinusPlus.Name = "labelMinusPlus";
		this.labelMinusPlus.Size = new System.Drawing.Size(48, 23);
		this.labelMinusPlus.TabIndex = 11;
		this.labelMinusPlus.Text = "3. 1-2";
		this.labelMinusPlus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// labelPlusUnit
		// 
		this.labelPlusUnit.AutoSize = true;
		this.labelPlusUnit.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.labelPlusUnit.Location = new System.Drawing.Point(200, 48);
		this.labelPlusUnit.Name = "labelPlusUnit";
		this.labelPlusUnit.Size = new System.Drawing.Size(17, 18);
		this.labelPlusUnit.TabIndex = 9;
		this.labelPlusUnit.Text = "m";
		this.labelPlusUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// labelPlusPrefix
		// 
		this.labelPlusPrefix.AutoSize = true;
		this.labelPlusPrefix.Font = new System.Drawing.Font("Symbol", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
		this.labelPlusPrefix.Location = new System.Drawing.Point(184, 48);
		this.labelPlusPrefix.Name = "labelPlusPrefix";
		this.labelPlusPrefix.Size = new System.Drawing.Size(14, 21);
		this.labelPlusPrefix.TabIndex = 8;
		this.labelPlusPrefix.Text = "m";
		this.labelPlusPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// LabelPlusResult
		// 
		this.LabelPlusResult.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.LabelPlusResult.Location = new System.Drawing.Point(80, 48);
		this.LabelPlusResult.Name = "LabelPlusResult";
		this.LabelPlusResult.TabIndex = 7;
		this.LabelPlusResult.Text = "PlusResult";
		this.LabelPlusResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// labelPlus
		// 
		this.labelPlus.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.labelPlus.Location = new System.Drawing.Point(16, 48);
		this.labelPlus.Name = "labelPlus";
		this.labelPlus.Size = new System.Drawing.Size(64, 23);
		this.labelPlus.TabIndex = 6;
		this.labelPlus.Text = "2. Plus";
		this.labelPlus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// labelMinusUnit
		// 
		this.labelMinusUnit.AutoSize = true;
		this.labelMinusUnit.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.labelMinusUnit.Location = new System.Drawing.Point(200, 16);
		this.labelMinusUnit.Name = "labelMinusUnit";
		this.labelMinusUnit.Size = new System.Drawing.Size(17, 18);
		this.labelMinusUnit.TabIndex = 4;
		this.labelMinusUnit.Text = "m";
		this.labelMinusUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// labelMinusPrefix
		// 
		this.labelMinusPrefix.AutoSize = true;
		this.labelMinusPrefix.Font = new System.Drawing.Font("Symbol", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
		this.labelMinusPrefix.Location = new System.Drawing.Point(184, 16);
		this.labelMinusPrefix.Name = "labelMinusPrefix";
		this.labelMinusPrefix.Size = new System.Drawing.Size(14, 21);
		this.labelMinusPrefix.TabIndex = 3;
		this.labelMinusPrefix.Text = "m";
		this.labelMinusPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// LabelMinusResult
		// 
		this.LabelMinusResult.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.LabelMinusResult.Location = new System.Drawing.Point(80, 16);
		this.LabelMinusResult.Name = "LabelMinusResult";
		this.LabelMinusResult.TabIndex = 2;
		this.LabelMinusResult.Text = "MinusResult";
		this.LabelMinusResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// labelMinus
		// 
		this.labelMinus.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
		this.labelMinus.Location = new System.Drawing.Point(16, 16);
		this.labelMinus.Name = "labelMinus";
		this.labelMinus.Size = new System.Drawing.Size(64, 23);
		this.labelMinus.TabIndex = 1;
		this.labelMinus.Text = "1. Minus";
		this.labelMinus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.checkBoxOutputFilename);
		this.groupBox1.Controls.Add(this.checkBoxOutputSwitchRowAndColumn);
		this.groupBox1.Controls.Add(this.btnOutputClipboard);
		this.groupBox1.Controls.Add(this.chkBoxCopyLegend);
		this.groupBox1.Location = new System.Drawing.Point(16, 120);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(208, 104);
		this.groupBox1.TabIndex = 16;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Output";
		// 
		// checkBoxOutputFilename
		// 
		this.checkBoxOutputFilename.Checked = true;
		this.checkBoxOutputFilename.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBoxOutputFilename.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.checkBoxOutputFilename.Location = new System.Drawing.Point(104, 16);
		this.checkBoxOutputFilename.Name = "checkBoxOutputFilename";
		this.checkBoxOutputFilename.Size = new System.Drawing.Size(72, 24);
		this.checkBoxOutputFilename.TabIndex = 1;
		this.checkBoxOutputFilename.Text = "Filename";
		// 
		// checkBoxOutputSwitchRowAndColumn
		// 
		this.checkBoxOutputSwitchRowAndColumn.Checked = true;
		this.checkBoxOutputSwitchRowAndColumn.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBoxOutputSwitchRowAndColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.checkBoxOutputSwitchRowAndColumn.Location = new System.Drawing.Point(16, 40);
		this.checkBoxOutputSwitchRowAndColumn.Name = "checkBoxOutputSwitchRowAndColumn";
		this.checkBoxOutputSwitchRowAndColumn.Size = new System.Drawing.Size(144, 24);
		this.checkBoxOutputSwitchRowAndColumn.TabIndex = 2;
		this.checkBoxOutputSwitchRowAndColumn.Text = "Switch Row - Column";
		// 
		// btnOutputClipboard
		// 
		this.btnOutputClipboard.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnOutputClipboard.Location = new System.Drawing.Point(16, 72);
		this.btnOutputClipboard.Name = "btnOutputClipboard";
		this.btnOutputClipboard.Size = new System.Drawing.Size(88, 23);
		this.btnOutputClipboard.TabIndex = 3;
		this.btnOutputClipboard.Text = "to Clipboard";
		this.btnOutputClipboard.Click += new System.EventHandler(this.BtnOutputClipboardOnClick);
		// 
		// chkBoxCopyLegend
		// 
		this.chkBoxCopyLegend.Checked = true;
		this.chkBoxCopyLegend.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkBoxCopyLegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.chkBoxCopyLegend.Location = new System.Drawing.Point(16, 16);
		this.chkBoxCopyLegend.Name = "chkBoxCopyLegend";
		this.chkBoxCopyLegend.Size = new System.Drawing.Size(72, 24);
		this.chkBoxCopyLegend.TabIndex = 0;
		this.chkBoxCopyLegend.Text = "Legends";
		// 
		// btnOK
		// 
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnOK.Location = new System.Drawing.Point(16, 240);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(208, 23);
		this.btnOK.TabIndex = 0;
		this.btnOK.Text = "Close";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// labelMinusUnitSuffix
		// 
		this.labelMinusUnitSuffix.AutoSize = true;
		this.labelMinusUnitSuffix.Location = new System.Drawing.Point(216, 16);
		this.labelMinusUnitSuffix.Name = "labelMinusUnitSuffix";
		this.labelMinusUnitSuffix.Size = new System.Drawing.Size(11, 15);
		this.labelMinusUnitSuffix.TabIndex = 5;
		this.labelMinusUnitSuffix.Text = "2";
		// 
		// labelMinusPlusUnitSuffix
		// 
		this.labelMinusPlusUnitSuffix.AutoSize = true;
		this.labelMinusPlusUnitSuffix.Location = new System.Drawing.Point(216, 80);
		this.labelMinusPlusUnitSuffix.Name = "labelMinusPlusUnitSuffix";
		this.labelMinusPlusUnitSuffix.Size = new System.Drawing.Size(11, 15);
		this.labelMinusPlusUnitSuffix.TabIndex = 15;
		this.labelMinusPlusUnitSuffix.Text = "2";
		// 
		// labelPlusUnitSuffix
		// 
		this.labelPlusUnitSuffix.AutoSize = true;
		this.labelPlusUnitSuffix.Location = new System.Drawing.Point(216, 48);
		this.labelPlusUnitSuffix.Name = "labelPlusUnitSuffix";
		this.labelPlusUnitSuffix.Size = new System.Drawing.Size(11, 15);
		this.labelPlusUnitSuffix.TabIndex = 10;
		this.labelPlusUnitSuffix.Text = "2";
		// 
		// AreaAndVolumeForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
		this.ClientSize = new System.Drawing.Size(240, 278);
		this.Controls.Add(this.labelPlusUnitSuffix);
		this.Controls.Add(this.labelMinusPlusUnitSuffix);
		this.Controls.Add(this.labelMinusUnitSuffix);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.labelMinusPlusUnit);
		this.Controls.Add(this.labelMinusPlusPrefix);
		this.Controls.Add(this.LabelMinusPlusResult);
		this.Controls.Add(this.labelMinusPlus);
		this.Controls.Add(this.labelPlusUnit);
		this.Controls.Add(this.labelPlusPrefix);
		this.Controls.Add(this.LabelPlusResult);
		this.Controls.Add(this.labelPlus);
		this.Controls.Add(this.labelMinusUnit);
		this.Controls.Add(this.labelMinusPrefix);
		this.Controls.Add(this.LabelMinusResult);
		this.Controls.Add(this.labelMinus);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.Name = "AreaAndVolumeForm";
		this.Text = "Measure - Area";
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
	/// <summary>
	/// btnOK is also the AcceptButton and carries DialogResult.OK, so pressing Enter goes through
	/// this same handler.
	/// </summary>
	private void btnOK_Click(object sender, System.EventArgs e)
	{
	    // Subscribers are notified before Close, while the form is still open.
	    if(BtnCloseClick != null) BtnCloseClick(this, new EventArgs());
	    // Close runs after the event on every click, so a subscriber can't keep the dialog open by
	    // doing nothing.
	    Close();
	}
	/// <summary>
	/// The clipboard text is built from the check box states and label texts at the moment of the
	/// click, not when the form opened.
	/// </summary>
	private void BtnOutputClipboardOnClick(object sender, System.EventArgs e)
	{
	    // Passing true keeps the text on the clipboard after the application exits.
	    Clipboard.SetDataObject(this.MakeOutputString(), true);
	}
	/// <summary>
	/// クリップボードにコピーするための文字列を生成する
	/// <summary>
	private string MakeOutputString()
	{
	    // The string grows by concatenation in a fixed order: the optional caption, then the
	    // legends and values in either the one-row or the three-line layout.
	    string result = "";
	    if(IsOutputFilename)
	    {
	        // This is the form caption, "Measure - Area" unless the caller changed it.
	        result += this.Text;
	        // With switched layout and no legends, the file name leads the single value row.
	        // Otherwise it takes a line of its own.
	        if(IsSwitchRowAndColumn && !IsOutputLegend) result += "\t";
	        else                                        result += "\n";
	    }
	    // With all boxes checked (the designer default), the output is
	    // "title\nlegend1[u]\tlegend2[u]\tlegend3[u]\nv1\tv2\tv3". There is no trailing newline.
	    if(IsSwitchRowAndColumn)
	    {
	        // All three legends share one unit string. For example, "1. Minus[x]\t2. Plus[x]\t3.
	        // 1-2[x]\n", where x is the unit's FullUnitString.
	        if(IsOutputLegend) result += labelMinus.Text + MakeOutputStringMakeUnitString() + "\t" + labelPlus.Text + MakeOutputStringMakeUnitString() + "\t" + labelMinusPlus.Text + MakeOutputStringMakeUnitString() + "\n";
	        // Values are copied exactly as the result labels show them, with no reformatting.
	        result += TextMinus + "\t" + TextPlus + "\t" + TextMinusPlus;
	    }
	    else
	    {
	        // With the unswitched layout, each of the three lines is "legend[u]\tvalue", or just
	        // the value when legends are off.
	        if(IsOutputLegend) result += labelMinus    .Text + MakeOutputStringMakeUnitString() + "\t";
	        // For example, with legends on and the file name off, the whole output is "1.
	        // Minus[x]\tA\n2. Plus[x]\tB\n3. 1-2[x]\tC", where A, B and C are the three result
	        // texts.
	        result += TextMinus + "\n";
	        
	        if(IsOutputLegend) result += labelPlus     .Text + MakeOutputStringMakeUnitString() + "\t";
	        result += TextPlus + "\n";
	        
	        if(IsOutputLegend) result += labelMinusPlus.Text + MakeOutputStringMakeUnitString() + "\t";
	        // As in the switched layout, the last value has no newline after it, so pasting into a
	        // spreadsheet adds no empty row.
	        result += TextMinusPlus;
	    }
	    // If the switched layout is on, the file name is on and legends are off, the result is
	    // "caption\tA\tB\tC", a single row.
	    return result;
	}
	/// <summary>
	/// This is called once per legend, so it is called three times per copy and only when legends
	/// are on.
	/// </summary>
	private string MakeOutputStringMakeUnitString()
	{
	    // The square brackets separate the unit from the legend text, for example "2. Plus[x]".
	    return "[" + this.unit.FullUnitString + "]";
	}
	#region IProAna3DForms メンバ
	/// <summary>
	/// プロ3Dメイン画面のDataTableの内容をファイル出力する
	/// </summary>
	public void ProAna3DMainFormSaveAsDataFile(object obj, System.EventArgs ea)
	{
		// 未定義
	}
	/// <summary>
	/// ProAna3DMainFormSaveAsDataFileの処理をEnabled(true)にするかDisabled(false)にするか
	/// /// <summary>
	public bool ProAna3DMainFormSaveAsDataFileEnabled{
		// This getter and the other Enabled getters below all return false, and their handler
		// methods have empty bodies. So every main-screen action in this interface is reported as
		// disabled for this dialog.
		get{
			return false;
		}
	}
	/// <summary>
	/// 全ての共通の設定画面
	/// </summary>
	public void ProAna3DMainFormViewSetting(object obj, System.EventArgs ea)
	{
		// 未定義
	}
	/// <summary>
	/// ProAna3DMainFormViewSettingの処理をEnabled(true)にするかDisabled(false)にするか
	/// </summary>
	public bool ProAna3DMainFormViewSettingEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// クリップボードにコピー
	/// </summary>
	public void ProAna3DMainFormCopyToClipboard(object obj, System.EventArgs ea)
	{
		// 未定義
	}
	/// <summary>
	/// ProAna3DMainFormCopyToClipboardの処理をEnabled(true)にするかDisabled(false)にするか
	/// </summary>
	public bool ProAna3DMainFormCopyToClipboardEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// ３次元表示
	/// </summary>
	public void ProAna3DMainFormDraw3D(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	/// <summary>
	/// This getter also returns false, so 3D drawing is reported as disabled here.
	/// </summary>
	public bool ProAna3DMainFormDraw3DEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// 基礎パラメータ
	/// <summary>
	public void ProAna3DMainFormBasicParameters(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	public bool ProAna3DMainFormBasicParametersEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// 面積・体積評価
	/// <summary>
	public void ProAna3DMainFormEvaluateAreVolume(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	/// <summary>
	/// Area and volume evaluation is reported as disabled here, even though this dialog shows those
	/// results.
	/// </summary>
	public bool ProAna3DMainFormEvaluateAreVolumeEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// 関心領域解析ウィンドウを開く
	/// <summary>
	public void ProAna3DMainFormROICreateNewWindow(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	public bool ProAna3DMainFormROICreateNewWindowEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// ProAna3DMainFormスムージングの処理
	/// </summary>
	public void ProAna3DMainFormRegression(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	public bool ProAna3DMainFormRegressionEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// ProAna3DMainFormフィルタの処理
	/// </summary>
	public void ProAna3DMainFormFilter(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	public bool ProAna3DMainFormFilterEnabled{
		get{
			return false;
		}
	}
	/// <summary>
	/// ProAna3DMainFormスムーズとフィルタ以上のリストを
	/// GID・GMV・Excelファイルに出力できる形にする関数
	/// </summary>
	public void ProAna3DMainFormInvalidDataConnection(object obj, System.EventArgs ea)
	{
	    // 未定義
	}
	/// <summary>
	/// Like the others, this returns false, so the paired handler above is never offered as enabled
	/// by this form.
	/// </summary>
	public bool ProAna3DMainFormInvalidDataConnectionEnabled{
		get{
			return false;
		}
	}
	#endregion
}
}
