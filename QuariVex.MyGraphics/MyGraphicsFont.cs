using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuariVex.MyGraphics
{
	/// <summary>
	/// MyGraphicsFont の概要の説明である。
	/// </summary>
	public abstract class MyGraphicsFont
	{

		/// <summary>
		/// Italic などの文字列から FontStyle を得る
		/// </summary>
		/// <param name="fontStyleString">"Italic"</param>
		/// <returns>System.Drawing.FontStyle.Italic</returns>
		public static FontStyle GetFontStyleFromString(string fontStyleString)
		{
			// Only the exact strings "Italic", "Bold" and "Bold, Italic" match, the forms
			// FontStyle.ToString gives. Anything else, including null, yields Regular.
			if(fontStyleString == "Italic")
				return FontStyle.Italic;
			
			if(fontStyleString == "Bold")
				return FontStyle.Bold;
			
			if(fontStyleString == "Bold, Italic")
				return FontStyle.Bold | FontStyle.Italic;

			return FontStyle.Regular;
		}
	}


}
