namespace ProAna3D
{
	/// <summary>
	/// How HeightThresholdProcessForm gives the threshold: as a height, or as a material ratio in
	/// percent. Height comes first, so it is the value 0 stored by default.
	/// </summary>
	public enum HeightThresholdProcessFormKindOfThreshold
	{
		Height,
		MaterialRatio
	}
}
