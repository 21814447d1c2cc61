/*
 * Factory contract that maps description strings to types and creates a T by description.
 */
using System.Collections.Generic;

namespace WelbeVel.Common.Api
{
	public interface IFactory<T>
	{
		Dictionary<string, System.Type> Types { get; }

		T Get(string description, params object[] objects);
	}
}
