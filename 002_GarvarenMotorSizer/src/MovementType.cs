/*
 * Names the motion mechanisms: linear, rotary, ball screw, belt drive, rack and pinion.
 */
namespace Garvaren.MotorSizer
{
	public enum MovementType
	{
		Linear,
		Rotary,
		BallScrew,
		BeltDrive,
		RackAndPinion
	}

}
