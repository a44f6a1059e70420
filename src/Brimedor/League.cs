using System;

namespace Brimedor
{
	public class DbLeagueGroup
	{
		public DateTime FinishAt;
	}

	public class DbPlayerLeagueGroup
	{
		public DateTime NextTicketAt;
	}

	public class DbAccount
	{
		public DbPlayerLeagueGroup LeagueGroup;
	}

	/// <summary>
	/// The league group the player is in, as the server sends it.
	/// </summary>
	public class League : ServiceSingleton<League>
	{
		public DbLeagueGroup Group;
	}

	/// <summary>
	/// The player's account, as the server sends it at login.
	/// </summary>
	public class LoginServer : ServiceSingleton<LoginServer>
	{
		public DbAccount Account;
	}
}
