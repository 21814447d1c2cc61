namespace WelbeVel.UI.Api
{
	/// <summary>
	/// Marks the component as a button of the studio's UI.
	/// </summary>
	public interface IButton
	{
	}
}
