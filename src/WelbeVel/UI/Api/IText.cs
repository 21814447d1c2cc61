namespace WelbeVel.UI.Api
{
	/// <summary>
	/// Marks the component as a text of the studio's UI.
	/// </summary>
	public interface IText
	{
	}
}
