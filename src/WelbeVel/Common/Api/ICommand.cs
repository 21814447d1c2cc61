/*
 * Command contract with Execute and a matching Undo.
 */
namespace WelbeVel.Common.Api
{
	public interface ICommand
	{
		void Execute();
		void Undo();
	}
}
