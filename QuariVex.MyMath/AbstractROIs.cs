/*
 * Holds the list of regions of interest shared by the 2D and 3D collections, plus the
 * XMin/YMin/XMax/YMax bounds their AddROI methods clamp coordinates into. Subclasses supply typed
 * indexers and CSV export.
 */
using System;
using System.Collections;


namespace QuariVex.MyMath
{
	public abstract class AbstractROIs
	{
		internal ArrayList ROIs=new ArrayList();
		public const string ROI_ID = "ProAna3D.ROI";

		internal int xMax=int.MaxValue;
		internal int yMax=int.MaxValue;

		private int xMin;
		private int yMin;

		protected AbstractROIs()
		{

			ROIs.Clear();
		}

		public int Count
		{
			get
			{
				return ROIs.Count;
			}
		}

		public int XMin
		{
			set {xMin = value;}
			get {return xMin;}
		}
		public int YMin
		{
			set {yMin = value;}
			get {return yMin;}
		}
		public int XMax
		{
			set {xMax = value;}
			get {return xMax;}
		}
		public int YMax
		{
			set {yMax = value;}
			get {return yMax;}
		}

		public abstract string GetROIsCSVString();

		/// <summary>
		/// Only an index at or past Count returns false. Any other index goes straight to
		/// ArrayList.RemoveAt.
		/// </summary>
		public bool DeleteROI(int roiNo)
		{
			if (roiNo >= ROIs.Count)
			{
				return false;
			}

			ROIs.RemoveAt(roiNo);
			return true;
		}
		public void DeleteROIAll()
		{
			ROIs.Clear();
		}




	}
}
