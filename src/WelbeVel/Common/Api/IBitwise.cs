/*
 * Names the operators Not, Or, And and Xor, and declares a contract that applies them to a struct
 * type T.
 */
namespace WelbeVel.Common.Api
{
	public enum BitwiseOperator
    {
        Not,
        Or,
        And,
        Xor
    }

	public interface IBitwise<T> where T: struct
	{
		T Not(T value);
		T Or(T value1, T value2);
		T And(T value1, T value2);
		T Xor(T value1, T value2);
	}
}
