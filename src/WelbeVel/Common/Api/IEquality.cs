/*
 * Names six comparison operators and a contract that applies them to IComparable values. Callers
 * use one method per operator, or Check with an operator name.
 */
using System;

namespace WelbeVel.Common.Api
{
    public enum EqualityOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual
    }

	public interface IEquality
	{
		bool Equal<T>(T value1, T value2) where T: IComparable;
		bool NotEqual<T>(T value1, T value2) where T: IComparable;
		bool GreaterThan<T>(T value1, T value2) where T: IComparable;
		bool LessThan<T>(T value1, T value2) where T: IComparable;
		bool GreaterThanOrEqual<T>(T value1, T value2) where T: IComparable;
		bool LessThanOrEqual<T>(T value1, T value2) where T: IComparable;
		/// <summary>
		/// Takes the operator as an EqualityOperator value, so a comparison can be chosen at
		/// runtime or stored as data.
		/// </summary>
		bool Check<T>(EqualityOperator type, T value1, T value2) where T: IComparable;
	}
}
