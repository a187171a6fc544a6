namespace GartaNia.Requester.Programs
{
	/// <summary>
	/// Values are ordered from zero, so inserting a member shifts later ones.
	/// </summary>
	public enum EArgType
	{
		tWhatever = 0,
		tAlpha,
		tUnicode,
		tInt64,
		tInt32,
		tDouble,
		tBoolean,
		tDate,
		tTime,
		tBLOB,

		// names the callers use for the values above
		ALPHA = tAlpha,
		UNICODE = tUnicode,
		DATE = tDate,
		TIME = tTime
	}
}
