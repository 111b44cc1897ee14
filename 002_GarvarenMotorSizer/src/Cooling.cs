namespace Garvaren.MotorSizer
{
	/// <summary>
	/// cooling method
	/// </summary>
	public enum Cooling
	{ 
		/// <summary>
		/// no cooling
		/// </summary>
		NoCooling,
		/// <summary>
		/// The pressure levels use a leading underscore because an identifier cannot start with a
		/// digit.
		/// </summary>
		_10PSI,
		_20PSI,
		_40PSI,
		Vacuum
	}
}
