/*
 * Shows text in a read-only rich text box that fills the window. Callers read or replace all of it
 * through InfoText, and the form's start position is Manual, so they place the window themselves.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProAna3D {
	/// 情報ウィンドウクラス
	public class InfoForm : System.Windows.Forms.Form {
		private System.Windows.Forms.RichTextBox richTextBoxInfo;
		/// コンポーネント用のコンテナを提供する
		private System.ComponentModel.Container components;

        /// <summary>
        /// 情報を取得，設定する
        /// </summary>
        public string InfoText {
            get { return richTextBoxInfo.Text; }
            // Replaces the whole content at once. The box is read-only, so this setter is the only
            // way the text changes.
            set { richTextBoxInfo.Text = value; }
        }

		/// 情報ウィンドウクラス コンストラクタ
		public InfoForm() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

		}

		/// 情報ウィンドウクラス リソースの解放
		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null)
					components.Dispose();
			}
			// The base form is disposed on both paths. Only a disposing call releases the
			// component container.
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を変更しないでください。
		private void InitializeComponent() {
            richTextBoxInfo = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxInfo
            // 
            this.richTextBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxInfo.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxInfo.Name = "richTextBoxInfo";
            this.richTextBoxInfo.ReadOnly = true;
            this.richTextBoxInfo.Size = new System.Drawing.Size(292, 266);
            this.richTextBoxInfo.TabIndex = 0;
            this.richTextBoxInfo.Text = "";
            // 
            // InfoForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.richTextBoxInfo);
            this.MaximizeBox = false;
            this.Name = "InfoForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Infomation";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
