using System;
using System.Collections;

namespace Toolbox
{
	public static class Coroutines
	{
		/// <summary>
		/// Counts the given time with deltaTime, once a frame, then does the action.
		/// </summary>
		public static IEnumerator WaitForSecondsThenDoAction(float seconds, Action action, Func<float> deltaTime)
		{
			float elapsed = 0f;
			while (elapsed < seconds)
			{
				yield return null;
				elapsed += deltaTime();
			}
			action();
		}
	}
}
