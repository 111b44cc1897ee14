namespace Garvaren.MotorSizer
{
	/// <summary>
	/// The units in which a rotary or ball-screw move plots its rotation. RotarySequenceData joins
	/// the plots of either kind of move by them.
	/// </summary>
	public interface IRotaryPlotUnits
	{
		AngleUnit DistanceUnit { get; }
		AngularSpeedUnit SpeedUnit { get; }
		AngularAccelerationUnit AccelerationUnit { get; }
	}
}
