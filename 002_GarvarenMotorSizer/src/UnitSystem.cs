/*
 * Unit systems used to tag defaults; NonSpecific is first, so default(UnitSystem) yields it.
 */
namespace Garvaren.MotorSizer
{
	public enum UnitSystem
	{
		NonSpecific,
		Metric,
		English
	}
}
