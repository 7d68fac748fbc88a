namespace ProAna3D
{
	/// <summary>
	/// The kind of data-pitch change chosen in DataPitchChangeForm. Decrease comes first, so it is
	/// the value 0 that the registry holds by default.
	/// </summary>
	public enum DataPitchChangeFormChangeType
	{
		Decrease,
		Increase
	}
}
