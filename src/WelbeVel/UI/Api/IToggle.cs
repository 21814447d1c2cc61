namespace WelbeVel.UI.Api
{
	/// <summary>
	/// Marks the component as a toggle of the studio's UI.
	/// </summary>
	public interface IToggle
	{
	}
}
