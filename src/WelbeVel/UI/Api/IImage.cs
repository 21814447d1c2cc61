namespace WelbeVel.UI.Api
{
	/// <summary>
	/// Marks the component as an image of the studio's UI.
	/// </summary>
	public interface IImage
	{
	}
}
