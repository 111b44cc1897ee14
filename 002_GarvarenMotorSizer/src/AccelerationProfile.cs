/*
 * Lists the acceleration shapes a move can use: constant, triangular or sinusoidal.
 */
namespace Garvaren.MotorSizer
{
	public enum AccelerationProfile
	{
		Constant,
		Triangular,
		Sinusoidal
	}
}
