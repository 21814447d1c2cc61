/*
 * Names four arithmetic operators and a contract that applies them to a struct type T, one method
 * each or through Calculate with an operator name.
 */
namespace WelbeVel.Common.Api
{
    public enum MathematicalOperator
    {
        Add,
        Subtract,
        Multiply,
        Divide
    }

    public interface IMathematical<T> where T: struct
	{
		T Add(T value1, T value2);
		T Subtract(T value1, T value2);
		T Multiply(T value1, T value2);
		T Divide(T value1, T value2);
		T Calculate(MathematicalOperator type, T value1, T value2);
	}
}
