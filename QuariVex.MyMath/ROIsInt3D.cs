/*
 * Keeps a list of ROIInt3D rectangles, added either clamped to the XMin..xMax and YMin..yMax
 * bounds or parsed from CSV text, and writes them back as CSV. GenerateROIProcessMatrix turns them
 * into a full Data3DBool validity matrix. Mask sets the rectangles false in an all-true matrix,
 * Fit sets only them true in an all-false one, and Ignore or an empty list leaves every cell true.
 */
using System;
using System.Collections;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	public class ROIsInt3D : AbstractROIs
	{

		private const string ROI_STRING_RECT = "RECT"; 

		public ROIInt3D this[int i] 
		{
			get
			{
				if(i >= Count)return new ROIInt3D();
				return (ROIInt3D)ROIs[i];
			}
		}

		public ROIsInt3D Clone()
		{
			ROIsInt3D ret = new ROIsInt3D();
			CopyTo(ret);
			return ret;
		}
		public void CopyTo(ROIsInt3D copy)
		{
			copy.ROIs = (ArrayList) this.ROIs.Clone();
		}


		/// <summary>
		/// Clamps each coordinate before the ROIInt3D constructor orders the corners. With bounds
		/// 0..50, (60,-3,10,20) becomes (50,0,10,20), which is stored as (10,0)-(50,20).
		/// </summary>
		public int AddROI(int x0, int y0, int x1, int y1,bool isSelected)
		{
			x0=Math.Max(x0, XMin);
			x1=Math.Max(x1, XMin);
			y0=Math.Max(y0, YMin);
			y1=Math.Max(y1, YMin);
			x0=Math.Min(x0, xMax);
			x1=Math.Min(x1, xMax);
			y0=Math.Min(y0, yMax);
			y1=Math.Min(y1, yMax);
			
			ROIs.Add(new ROIInt3D(x0,y0,x1,y1, isSelected));
			return ROIs.Count;
		}
		public int AddROI(ROIInt3D roi)
		{
			ROIs.Add(roi);
			return ROIs.Count;
		}


		public int AddROI(string roiCSVString)
		{
			foreach (string line in roiCSVString.Split('\n'))
			{
				string[] s = line.Split(',');
				// Each RECT line supplies x0, y0, x1 and y1 in fields 1 to 4, the order
				// GetROIsCSVString writes. Every parsed rectangle is added unselected and clamped.
				if (s[0] != ROI_STRING_RECT) continue;
				int cx0 = Convert.ToInt32(s[1]);
				int cy0 = Convert.ToInt32(s[2]);
				int cx1 = Convert.ToInt32(s[3]);
				int cy1 = Convert.ToInt32(s[4]);

				AddROI(cx0,cy0,cx1,cy1, false);
			}
			return ROIs.Count;
		}

		// ROIクラスには依存させていません。
		// 本来はこのクラスに依存しない ROIMatrixを定義して、各ROIでそろえるのが理想的ですが、今回このような設計です。
		public void GenerateROIProcessMatrix(Data3DBool isValidByROI, ROIProcess roiProcess)
		{
			// With no ROIs, every cell is valid whatever mode is requested.
			if (Count < 1)
			{
				isValidByROI.Reset(true,	true); 
				return;
			}
			switch (roiProcess)
			{
				case ROIProcess.Mask:
					SetROIMask(isValidByROI);
					break;
				case ROIProcess.Fit:
					SetROIFit(isValidByROI);
					break;
				case ROIProcess.Ignore:
					SetROIIgnore(isValidByROI);
					break;
			}
		}
		private void SetROIMask(Data3DBool isValidByROI)
		{
			isValidByROI.Reset(true,	true); 
			SetROIMaskOrFitSetROIValue(isValidByROI, false);
		}
		private void SetROIFit(Data3DBool isValidByROI)
		{
			isValidByROI.Reset(false, true);
			SetROIMaskOrFitSetROIValue(isValidByROI, true);
		}
		private void SetROIMaskOrFitSetROIValue(Data3DBool isValidByROI, bool isROIValid)
		{
			ROIInt3D roi;
			for (int ksub = 0; ksub < Count; ksub++)
			{
				roi = this[ksub];
				// Overlapping rectangles all write the same value, so the order in which they are
				// applied does not change the result.
				for(int ky=roi.Y0; ky<=roi.Y1; ky++)
				{
					for(int kx=roi.X0; kx<=roi.X1; kx++)
					{
						isValidByROI[kx,ky] = isROIValid;
					}
				}
			}
		}
		private static void SetROIIgnore(Data3DBool isValidByROI)
		{
			isValidByROI.Reset(true, true); 
		}

		public override string GetROIsCSVString()
		{
			// The text begins with CRLF and each entry ends with a comma and LF. Because the
			// reader splits on LF, the leading "\r" line is skipped as not RECT.
			string str = "\r\n";
			for(int i=0; i<ROIs.Count; i++)
			{
				if (ROIs[i] is ROIInt3D)
				{
					ROIInt3D roi = (ROIInt3D) ROIs[i];
					str += String.Format("{0}, {1}, {2}, {3}, {4},\n", ROI_STRING_RECT, roi.X0, roi.Y0, roi.X1,roi.Y1);
				}
			}
			return str;
		}

	}
}
