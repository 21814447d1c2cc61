/*
 * Generic builder contract that extends the non-generic IBuilder with a typed Build result.
 */
namespace WelbeVel.Common.Api
{
	public interface IBuilder<T> : IBuilder
	{
		T Build();
	}
}
