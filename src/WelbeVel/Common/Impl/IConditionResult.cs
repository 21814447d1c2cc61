/*
 * Contract that evaluates an ICondition, then runs one of two actions or commands depending on the
 * result.
 */
using UnityEngine;
using WelbeVel.Common.Api;

namespace WelbeVel.Common.Impl
{
	public interface IConditionResult
	{
		void Result(ICondition condition, System.Action isTrue, System.Action isFalse);
		void Result(ICondition condition, ICommand isTrue, ICommand isFalse);
	}
}
