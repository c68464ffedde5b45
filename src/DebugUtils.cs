using UnityEngine;

/// <summary>
/// Assertions that log an error and let the game go on.
/// </summary>
public static class DebugUtils
{
	public static void Assert(bool a_condition)
	{
		if (!a_condition)
		{
			AssertFailed("Assertion failed");
		}
	}

	public static void AssertFailed(string a_message)
	{
		Debug.LogError(a_message);
	}
}
