namespace Garvaren.MotorSizer
{
	/// <summary>
	/// how we're editing the typed entryboxes
	/// </summary>
	public enum TypedEntryEditMode
	{
		/// <summary>
		/// user sees a single value that's static
		/// </summary>
		ConstantDisplayValue,
		/// <summary>
		/// user sees the display value change as they change units
		/// </summary>
		ConstantUnderlyingValue
	}
}
