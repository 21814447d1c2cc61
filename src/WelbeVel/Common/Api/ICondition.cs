/*
 * Contract for a single boolean check.
 */
namespace WelbeVel.Common.Api
{
	public interface ICondition
	{
		bool Check();
	}
}
