/*
 * Keeps a list of ROIInt2D intervals, added either clamped to XMin..XMax or parsed from CSV text,
 * and writes them back as CSV. It turns them into a boolean validity mask on the first row of a
 * Data3DBool. GenerateROIProcessMatrix picks the mode: Mask sets the intervals false in an
 * all-true matrix, Fit sets only them true in an all-false one, and Ignore leaves every cell true.
 */
using System;
using System.Collections;
using QuariVex.Data3D;

namespace QuariVex.MyMath
{
	public class ROIsInt2D : AbstractROIs
	{
		private const string ROI_STRING = "RECT"; 

		public ROIInt2D this[int i] 
		{
			get
			{
				// An index at or past Count yields a new default interval instead of throwing.
				if(i >= Count)return new ROIInt2D();
				return (ROIInt2D)ROIs[i];
			}
		}

		public ROIsInt2D Clone()
		{
			ROIsInt2D ret = new ROIsInt2D();
			CopyTo(ret);
			return ret;
		}
		public void CopyTo(ROIsInt2D copy)
		{
			// ArrayList.Clone is shallow, so both collections share the same ROIInt2D objects.
			// Changing IsSelected through one is visible through the other.
			copy.ROIs = (ArrayList) this.ROIs.Clone();
		}

		public int AddROI(int x0, int x1,bool isSelected)
		{
			// Clamps both ends into [XMin, XMax]; with XMin 0 and XMax 100, (-5, 120) becomes (0,
			// 100). Returns the new Count.
			x0=Math.Max(x0, XMin);
			x1=Math.Max(x1, XMin);
			x0=Math.Min(x0, XMax);
			x1=Math.Min(x1, XMax);
			
			ROIs.Add(new ROIInt2D(x0,x1, isSelected));
			return ROIs.Count;
		}

		public int AddROI(ROIInt2D roi)
		{
			ROIs.Add(roi);
			return ROIs.Count;
		}

		public int AddROI(string roiCSVString)
		{
			foreach (string line in roiCSVString.Split('\n'))
			{
				string[] s = line.Split(',');
				// Lines whose first field is not exactly RECT are skipped. The x ends come from
				// fields 1 and 3, the layout GetROIsCSVString writes.
				if (s[0] != ROI_STRING) continue;
				int cx0 = Convert.ToInt32(s[1]);
				int cy0 = Convert.ToInt32(s[2]);
				int cx1 = Convert.ToInt32(s[3]);
				int cy1 = Convert.ToInt32(s[4]);

				AddROI(cx0,cx1, false);
			}
			return ROIs.Count;
		}

		// ROIクラスには依存させていません。
		// 本来はこのクラスに依存しない ROIMatrixを定義して、各ROIでそろえるのが理想的ですが、今回このような設計です。
		public void GenerateROIProcessMatrix(Data3DBool isValidByROI, ROIProcess roiProcess)
		{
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
			ROIInt2D roi;
			for (int ksub = 0; ksub < Count; ksub++)
			{
				roi = this[ksub];
				for(int kx=roi.X0; kx<=roi.X1; kx++)
				{
					isValidByROI[kx,isValidByROI.LowerBoundY] = isROIValid;
				}
			}
		}
		private static void SetROIIgnore(Data3DBool isValidByROI)
		{
			isValidByROI.Reset(true,	true); 
		}

		public override string GetROIsCSVString()
		{
			string str = "\r\n";
			for(int i=0; i<ROIs.Count; i++)
			{
				if (ROIs[i] is ROIInt2D)
				{
					ROIInt2D roi = (ROIInt2D) ROIs[i];
					// The y fields are written as 0, so each line keeps the five-field RECT layout
					// that both collections' AddROI(string) read.
					str += String.Format("{0}, {1}, {2}, {3}, {4},\n", ROI_STRING, roi.X0,0, roi.X1,0);
				}
			}
			return str;
		}


	}
}
