namespace TrollsModel.Push
{
	public enum PushSource
	{
		Local,
	}

	public enum PushType
	{
		Upgrade,
		League,
		Training,
	}

	/// <summary>
	/// What a notification carries back to the game when it is tapped.
	/// </summary>
	public class PushData
	{
		public PushSource Source;
		public PushType Type;
		public string UpgradeName;
	}
}

namespace Brimedor.UI
{
}
