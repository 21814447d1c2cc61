namespace WelbeVel.Common.Api
{
	/// <summary>
	/// Non-generic base of IBuilder&lt;T&gt;, so builders of any result type can be held together.
	/// </summary>
	public interface IBuilder
	{
	}
}
