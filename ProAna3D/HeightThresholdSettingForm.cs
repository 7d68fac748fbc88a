/*
 * A modal settings dialog for finding peaks or pits. The user sets a threshold either as an
 * absolute height or as a bearing area ratio in percent, picks asperity or pit assessment, and
 * toggles four pruning conditions. The constructor builds the registry path from the caller's key
 * and sets the height unit. OnLoad fills the controls from that path, and ButtonOKOnClick writes
 * them back. After the dialog closes, callers read the choices through the getter properties,
 * which convert the on-screen values into data units.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProAna3D {
    /// <summary>
    /// Dialog for how peaks or pits are found. Settings are read from HKCU on Load and written back
    /// only by OK, so Cancel leaves the registry unchanged.
    /// </summary>
    public class HeightThresholdSettingForm : Form {
        /// <summary>
        /// Holds only the relative suffix. The constructor prepends parentRegKey, giving
        /// parentRegKey + "\HeightThresholdSettingForm".
        /// </summary>
        private string regKey = @"\HeightThresholdSettingForm";

        /// <summary>
        /// These are value names under regKey. Each one is read in OnLoad and written in
        /// ButtonOKOnClick, so both methods must use the same name for a setting to round-trip.
        /// </summary>
        private const string strRegKeyThresholdSpecifiedByHeight = "ThresholdSpecifiedByHeight";
        private const string strRegKeyThresholdHeight = "ThresholdHeight";
        /// <summary>
        /// The stored value name differs from the constant's name. Renaming it would lose values
        /// already saved under the old name.
        /// </summary>
        private const string strRegKeyThresholdBearingAreaRatio = "ThresholdBearingArealRatio";
        private const string strRegKeyAssessmentFeatureAsperity = "AssessmentFeatureAsperity";
        private const string strRegKeyPruningConditionEdge = "PruningConditionEdge";
        private const string strRegKeyPruningConditionNotElliptic = "PruningConditionNotElliptic";
        private const string strRegKeyPruningConditionRadius = "PruningConditionRadius";
        private const string strRegKeyPruningConditionCenterOutOfRegion = "PruningConditionCenterOutOfRegion";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxThreshold;
        private System.Windows.Forms.RadioButton radioButtonBeringAreaRatio;
        private System.Windows.Forms.RadioButton radioButtonHeight;
        private System.Windows.Forms.Label labelHeightUnit;
        private System.Windows.Forms.NumericUpDown numericUpDownHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownBearingAreaRatio;
        private System.Windows.Forms.GroupBox groupBoxAssessmentRegion;
        private System.Windows.Forms.RadioButton radioButtonPit;
        private System.Windows.Forms.RadioButton radioButtonAsperity;
        private System.Windows.Forms.GroupBox groupBoxPruning;
        private System.Windows.Forms.CheckBox checkBoxPruningEdge;
        private System.Windows.Forms.CheckBox checkBoxPruningByRadius;
        private System.Windows.Forms.CheckBox checkBoxPruningNotElliptic;
        private System.Windows.Forms.CheckBox checkBoxPruningCenterOutOfRegion;

        /// <summary>
        /// Replaced by the constructor argument; it is the unit shown beside the height box.
        /// </summary>
        private QuariVex.MyMath.Unit unitZ = new QuariVex.MyMath.Unit(QuariVex.MyMath.UnitPrefix.u, "m", 1.0);

        // コンストラクタ
        public HeightThresholdSettingForm(string parentRegKey,QuariVex.MyMath.Unit _unitZ) {
            // This must run first, because labelHeightUnit and every other control are created
            // inside InitializeComponent.
            InitializeComponent();

            // レジストリ登録用キーの作成
            regKey = parentRegKey + regKey;

            unitZ = _unitZ;
            // The label shows the same unit that ThresholdHeight converts from, so what the user
            // types matches the conversion.
            labelHeightUnit.Text = unitZ.FullUnitString;
        }

        // 指定領域の高さの下限値を格高さ基準で指定するかどうか
        public bool ThresholdSpecifiedByHeight {
            set { }
            get { return radioButtonHeight.Checked; } // チェックされていれば高さ指定
        }

        // 指定領域の高さの下限値
        // 実際に使用する単位長さ単位変換済の値
        public double ThresholdHeight {
            // The box shows the unit of unitZ; the value is converted to [none], the unit of the data.
            get { return unitZ.ConvertToNone((double)numericUpDownHeight.Value); }
        }

        // 指定領域のベアリングアリア割合の下限値
        // 0-1に規格化されたいる値 UIは0-100
        public double ThresholdBearingAreaRatio {
            // The box shows percent, so 3 on screen gives 0.03 here. The setter ignores values
            // outside 0–1; for example, 0.05 shows as 5.000.
            get { return (double)numericUpDownBearingAreaRatio.Value / 100.0; }
            set {
                if(0.0 <= value && value <= 1.0) {
                    numericUpDownBearingAreaRatio.Value = (decimal)(value * 100.0);
                }
            }
        }

        // アペリティの評価かどうか
        // アペリティの評価でなければピットの評価
        public bool AssessmentFeatureAsperity {
            get { return radioButtonAsperity.Checked; }
        }

        // 領域境界での除外指定
        public bool PruningConditionEdge {
            // These getters read the checkbox state live. They reflect whatever the user left on
            // screen, whether OK or Cancel closed the dialog; only OK also saves it.
            get { return checkBoxPruningEdge.Checked; }
        }

        // 楕円での近似結果が非楕円の時除外するかどうか
        public bool PruningConditionNotElliptic {
            get { return checkBoxPruningNotElliptic.Checked; }
        }

        // 楕円での近似半径で除去するかどうか
        public bool PruningConditionRadius {
            get { return checkBoxPruningByRadius.Checked; }
        }

        // 楕円での近似結果の代表座標が領域外で除去するかどうか
        public bool PruningConditionCenterOutOfRegion {
            get { return checkBoxPruningCenterOutOfRegion.Checked; }
        }

        // 読み込み時のイベント
        private void OnLoad(object sender,EventArgs e) {
            // レジストリからの読み込み
            Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey,true);
            // The key is created on first use, so every GetValue below falls back to its default.
            if(regkey == null) {
                regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);
            }

            // 閾値ラジオボタンの選択
            if(Convert.ToBoolean(regkey.GetValue(strRegKeyThresholdSpecifiedByHeight,false))) {
                radioButtonHeight.Checked = true;
                // Checking radioButtonHeight also raises RadioButtonHeightOnCheckedChanged, which
                // sets both Enabled flags the same way.
                numericUpDownBearingAreaRatio.Enabled = false;
            } else {
                // Height starts unchecked, so this change raises no CheckedChanged on it. The
                // height box must therefore be disabled here explicitly.
                radioButtonBeringAreaRatio.Checked = true;
                numericUpDownHeight.Enabled = false;
            }

            // [none]単位で保存しているため、画面の単位に変換して表示
            numericUpDownHeight.Value = Convert.ToDecimal(unitZ.ConvertFromNone(Convert.ToDouble(regkey.GetValue(strRegKeyThresholdHeight,0.0))));
            // The ratio is stored as percent, not 0–1 like ThresholdBearingAreaRatio. The default
            // of 3 % overrides the designer's 5.
            numericUpDownBearingAreaRatio.Value = Convert.ToDecimal(regkey.GetValue(strRegKeyThresholdBearingAreaRatio,3.0));

            // A missing value defaults to true, so a fresh key starts with asperity selected.
            if(Convert.ToBoolean(regkey.GetValue(strRegKeyAssessmentFeatureAsperity,true))) {
                radioButtonAsperity.Checked = true;
            } else {
                radioButtonPit.Checked = true;
            }

            // 除外条件の読み込み 全てデフォルトはON
            checkBoxPruningEdge.Checked = Convert.ToBoolean(regkey.GetValue(strRegKeyPruningConditionEdge,true));
            // Each missing flag defaults to true. A user who never pressed OK therefore sees all
            // four conditions enabled.
            checkBoxPruningNotElliptic.Checked = Convert.ToBoolean(regkey.GetValue(strRegKeyPruningConditionNotElliptic,true));
            checkBoxPruningByRadius.Checked = Convert.ToBoolean(regkey.GetValue(strRegKeyPruningConditionRadius,true));
            checkBoxPruningCenterOutOfRegion.Checked = Convert.ToBoolean(regkey.GetValue(strRegKeyPruningConditionCenterOutOfRegion,true));

            // The controls already hold copies of every value, so the key is no longer needed once
            // it is closed.
            regkey.Close();
        }

        // OKボタンが押された時のイベント
        private void ButtonOKOnClick(object sender,EventArgs e) {
            // レジストリ記録
            Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey,true);
            // This uses the same open-or-create step as OnLoad, so saving works even when the key
            // is absent.
            if(regkey == null) {
                regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKey);
            }
            // SetValue stores a bool in its string form, "True" or "False", and OnLoad turns it
            // back into a bool with Convert.ToBoolean.
            regkey.SetValue(strRegKeyThresholdSpecifiedByHeight,radioButtonHeight.Checked);

            // 画面の単位から[none]単位へ変換して保存する
            regkey.SetValue(strRegKeyThresholdHeight,(unitZ.ConvertToNone(Convert.ToDouble(numericUpDownHeight.Value))));

            // The ratio is saved in percent exactly as shown, so 3.000 on screen is written as 3.
            // OnLoad puts the value straight back into the box without rescaling.
            regkey.SetValue(strRegKeyThresholdBearingAreaRatio,Convert.ToDouble(numericUpDownBearingAreaRatio.Value));
            // Only the asperity state is stored; pit is restored in OnLoad as its complement.
            regkey.SetValue(strRegKeyAssessmentFeatureAsperity,radioButtonAsperity.Checked);

            // 除外条件の保存
            regkey.SetValue(strRegKeyPruningConditionEdge,checkBoxPruningEdge.Checked);
            regkey.SetValue(strRegKeyPruningConditionNotElliptic,checkBoxPruningNotElliptic.Checked);
            regkey.SetValue(strRegKeyPruningConditionRadius,checkBoxPruningByRadius.Checked);
            regkey.SetValue(strRegKeyPruningConditionCenterOutOfRegion,checkBoxPruningCenterOutOfRegion.Checked);

            // Closing flushes nothing the dialog depends on afterwards. Callers read the
            // properties, which read the controls and not the registry.
            regkey.Close();
        }

        // ラジオボタンで高さが選択された時のイベント
        private void RadioButtonHeightOnCheckedChanged(object sender,EventArgs e) {
            // Exactly one of the two inputs stays editable. A handler on one radio button is
            // enough, because both buttons share a group and toggle together.
            if(radioButtonHeight.Checked) {
                numericUpDownHeight.Enabled = true;
                numericUpDownBearingAreaRatio.Enabled = false;
            } else {
                // The handler runs on both check and uncheck of Height, so this branch covers the
                // switch to the ratio option.
                numericUpDownHeight.Enabled = false;
                numericUpDownBearingAreaRatio.Enabled = true;
            }
        }

        /// <summary>
        /// The base Form disposes child controls through its Controls collection; this override
        /// adds only the components container when present.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// Designer layout. The DialogResult on each button closes the modal dialog, and
        /// AcceptButton and CancelButton map Enter and Esc to them. The CheckedChanged, Click and
        /// Load handlers are wired here. The ratio box's designer value of 5 is replaced on Load.
        /// </summary>
        private void InitializeComponent() {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxThreshold = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownBearingAreaRatio = new System.Windows.Forms.NumericUpDown();
            this.labelHeightUnit = new System.Windows.Forms.Label();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.radioButtonBeringAreaRatio = new System.Windows.Forms.RadioButton();
            this.radioButtonHeight = new System.Windows.Forms.RadioButton();
            this.groupBoxAssessmentRegion = new System.Windows.Forms.GroupBox();
            this.radioButtonPit = new System.Windows.Forms.RadioButton();
            this.radioButtonAsperity = new System.Windows.Forms.RadioButton();
            this.groupBoxPruning = new System.Windows.Forms.GroupBox();
            this.checkBoxPruningCenterOutOfRegion = new System.Windows.Forms.CheckBox();
            this.checkBoxPruningByRadius = new System.Windows.Forms.CheckBox();
            this.checkBoxPruningNotElliptic = new System.Windows.Forms.CheckBox();
            this.checkBoxPruningEdge = new System.Windows.Forms.CheckBox();
            this.groupBoxThreshold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBearingAreaRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            this.groupBoxAssessmentRegion.SuspendLayout();
            this.groupBoxPruning.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(13, 316);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(109, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOKOnClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(150, 316);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(109, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxThreshold
            // 
            this.groupBoxThreshold.Controls.Add(this.label1);
            this.groupBoxThreshold.Controls.Add(this.numericUpDownBearingAreaRatio);
            this.groupBoxThreshold.Controls.Add(this.labelHeightUnit);
            this.groupBoxThreshold.Controls.Add(this.numericUpDownHeight);
            this.groupBoxThreshold.Controls.Add(this.radioButtonBeringAreaRatio);
            this.groupBoxThreshold.Controls.Add(this.radioButtonHeight);
            this.groupBoxThreshold.Location = new System.Drawing.Point(12, 12);
            this.groupBoxThreshold.Name = "groupBoxThreshold";
            this.groupBoxThreshold.Size = new System.Drawing.Size(247, 87);
            this.groupBoxThreshold.TabIndex = 2;
            this.groupBoxThreshold.TabStop = false;
            this.groupBoxThreshold.Text = "&Threshold";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(223, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "%";
            // 
            // numericUpDownBearingAreaRatio
            // 
            this.numericUpDownBearingAreaRatio.DecimalPlaces = 3;
            this.numericUpDownBearingAreaRatio.Location = new System.Drawing.Point(146, 51);
            this.numericUpDownBearingAreaRatio.Name = "numericUpDownBearingAreaRatio";
            this.numericUpDownBearingAreaRatio.Size = new System.Drawing.Size(69, 19);
            this.numericUpDownBearingAreaRatio.TabIndex = 4;
            this.numericUpDownBearingAreaRatio.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // labelHeightUnit
            // 
            this.labelHeightUnit.AutoSize = true;
            this.labelHeightUnit.Location = new System.Drawing.Point(223, 29);
            this.labelHeightUnit.Name = "labelHeightUnit";
            this.labelHeightUnit.Size = new System.Drawing.Size(17, 12);
            this.labelHeightUnit.TabIndex = 3;
            this.labelHeightUnit.Text = "xx";
            // 
            // numericUpDownHeight
            // 
            this.numericUpDownHeight.DecimalPlaces = 3;
            this.numericUpDownHeight.Location = new System.Drawing.Point(146, 24);
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Size = new System.Drawing.Size(69, 19);
            this.numericUpDownHeight.TabIndex = 2;
            // 
            // radioButtonBeringAreaRatio
            // 
            this.radioButtonBeringAreaRatio.AutoSize = true;
            this.radioButtonBeringAreaRatio.Location = new System.Drawing.Point(11, 54);
            this.radioButtonBeringAreaRatio.Name = "radioButtonBeringAreaRatio";
            this.radioButtonBeringAreaRatio.Size = new System.Drawing.Size(121, 16);
            this.radioButtonBeringAreaRatio.TabIndex = 1;
            this.radioButtonBeringAreaRatio.TabStop = true;
            this.radioButtonBeringAreaRatio.Text = "&Bearing Area Ratio";
            this.radioButtonBeringAreaRatio.UseVisualStyleBackColor = true;
            // 
            // radioButtonHeight
            // 
            this.radioButtonHeight.AutoSize = true;
            this.radioButtonHeight.Location = new System.Drawing.Point(11, 24);
            this.radioButtonHeight.Name = "radioButtonHeight";
            this.radioButtonHeight.Size = new System.Drawing.Size(56, 16);
            this.radioButtonHeight.TabIndex = 0;
            this.radioButtonHeight.TabStop = true;
            this.radioButtonHeight.Text = "&Height";
            this.radioButtonHeight.UseVisualStyleBackColor = true;
            this.radioButtonHeight.CheckedChanged += new System.EventHandler(this.RadioButtonHeightOnCheckedChanged);
            // 
            // groupBoxAssessmentRegion
            // 
            this.groupBoxAssessmentRegion.Controls.Add(this.radioButtonPit);
            this.groupBoxAssessmentRegion.Controls.Add(this.radioButtonAsperity);
            this.groupBoxAssessmentRegion.Location = new System.Drawing.Point(12, 114);
            this.groupBoxAssessmentRegion.Name = "groupBoxAssessmentRegion";
            this.groupBoxAssessmentRegion.Size = new System.Drawing.Size(247, 51);
            this.groupBoxAssessmentRegion.TabIndex = 3;
            this.groupBoxAssessmentRegion.TabStop = false;
            this.groupBoxAssessmentRegion.Text = "Assessment &Feature";
            // 
            // radioButtonPit
            // 
            this.radioButtonPit.AutoSize = true;
            this.radioButtonPit.Location = new System.Drawing.Point(139, 25);
            this.radioButtonPit.Name = "radioButtonPit";
            this.radioButtonPit.Size = new System.Drawing.Size(37, 16);
            this.radioButtonPit.TabIndex = 1;
            this.radioButtonPit.TabStop = true;
            this.radioButtonPit.Text = "&Pit";
            this.radioButtonPit.UseVisualStyleBackColor = true;
            // 
            // radioButtonAsperity
            // 
            this.radioButtonAsperity.AutoSize = true;
            this.radioButtonAsperity.Location = new System.Drawing.Point(20, 25);
            this.radioButtonAsperity.Name = "radioButtonAsperity";
            this.radioButtonAsperity.Size = new System.Drawing.Size(66, 16);
            this.radioButtonAsperity.TabIndex = 0;
            this.radioButtonAsperity.TabStop = true;
            this.radioButtonAsperity.Text = "&Asperity";
            this.radioButtonAsperity.UseVisualStyleBackColor = true;
            // 
            // groupBoxPruning
            // 
            this.groupBoxPruning.Controls.Add(this.checkBoxPruningCenterOutOfRegion);
            this.groupBoxPruning.Controls.Add(this.checkBoxPruningByRadius);
            this.groupBoxPruning.Controls.Add(this.checkBoxPruningNotElliptic);
            this.groupBoxPruning.Controls.Add(this.checkBoxPruningEdge);
            this.groupBoxPruning.Location = new System.Drawing.Point(12, 189);
            this.groupBoxPruning.Name = "groupBoxPruning";
            this.groupBoxPruning.Size = new System.Drawing.Size(247, 110);
            this.groupBoxPruning.TabIndex = 4;
            this.groupBoxPruning.TabStop = false;
            this.groupBoxPruning.Text = "&Pruning Conditions";
            // 
            // checkBoxPruningCenterOutOfRegion
            // 
            this.checkBoxPruningCenterOutOfRegion.AutoSize = true;
            this.checkBoxPruningCenterOutOfRegion.Location = new System.Drawing.Point(18, 72);
            this.checkBoxPruningCenterOutOfRegion.Name = "checkBoxPruningCenterOutOfRegion";
            this.checkBoxPruningCenterOutOfRegion.Size = new System.Drawing.Size(131, 16);
            this.checkBoxPruningCenterOutOfRegion.TabIndex = 4;
            this.checkBoxPruningCenterOutOfRegion.Text = "Center out of &Region";
            this.checkBoxPruningCenterOutOfRegion.UseVisualStyleBackColor = true;
            // 
            // checkBoxPruningByRadius
            // 
            this.checkBoxPruningByRadius.AutoSize = true;
            this.checkBoxPruningByRadius.Location = new System.Drawing.Point(18, 45);
            this.checkBoxPruningByRadius.Name = "checkBoxPruningByRadius";
            this.checkBoxPruningByRadius.Size = new System.Drawing.Size(74, 16);
            this.checkBoxPruningByRadius.TabIndex = 2;
            this.checkBoxPruningByRadius.Text = "&Curvature";
            this.checkBoxPruningByRadius.UseVisualStyleBackColor = true;
            // 
            // checkBoxPruningNotElliptic
            // 
            this.checkBoxPruningNotElliptic.AutoSize = true;
            this.checkBoxPruningNotElliptic.Location = new System.Drawing.Point(134, 18);
            this.checkBoxPruningNotElliptic.Name = "checkBoxPruningNotElliptic";
            this.checkBoxPruningNotElliptic.Size = new System.Drawing.Size(81, 16);
            this.checkBoxPruningNotElliptic.TabIndex = 1;
            this.checkBoxPruningNotElliptic.Text = "&Not Elliptic";
            this.checkBoxPruningNotElliptic.UseVisualStyleBackColor = true;
            // 
            // checkBoxPruningEdge
            // 
            this.checkBoxPruningEdge.AutoSize = true;
            this.checkBoxPruningEdge.Location = new System.Drawing.Point(18, 18);
            this.checkBoxPruningEdge.Name = "checkBoxPruningEdge";
            this.checkBoxPruningEdge.Size = new System.Drawing.Size(49, 16);
            this.checkBoxPruningEdge.TabIndex = 0;
            this.checkBoxPruningEdge.Text = "&Edge";
            this.checkBoxPruningEdge.UseVisualStyleBackColor = true;
            // 
            // HeightThresholdSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(273, 351);
            this.Controls.Add(this.groupBoxPruning);
            this.Controls.Add(this.groupBoxAssessmentRegion);
            this.Controls.Add(this.groupBoxThreshold);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HeightThresholdSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings - Height Threshold";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxThreshold.ResumeLayout(false);
            this.groupBoxThreshold.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBearingAreaRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            this.groupBoxAssessmentRegion.ResumeLayout(false);
            this.groupBoxAssessmentRegion.PerformLayout();
            this.groupBoxPruning.ResumeLayout(false);
            this.groupBoxPruning.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
