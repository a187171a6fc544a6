namespace TorriMex.Studio.Program.CustomValidators
{
	/// <summary>
	/// Helpers for the custom validators property of a control.
	/// </summary>
	public static class CustomValidatorsUtil
	{
		/// <summary>
		/// Count of validators a control holds before any is defined: a new list starts empty.
		/// </summary>
		public static int GetDefaultCustomValidatorsCount()
		{
			return new CustomValidatorsList(null).Count;
		}
	}
}
