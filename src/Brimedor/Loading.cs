using System;

namespace Brimedor
{
	/// <summary>
	/// Set by what loads, while it loads.
	/// </summary>
	public static class Loading
	{
		public static bool IsLoading;
	}

	/// <summary>
	/// Set by the loading code once rules and the player's progress are in.
	/// </summary>
	public static class WaitForRulesAndProgress
	{
		public static bool Ready;
	}

	public static class Clock
	{
		public static DateTime UtcNow { get { return DateTime.UtcNow; } }

		public static DateTime Today { get { return UtcNow.Date; } }
	}
}
