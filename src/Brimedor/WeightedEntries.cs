using System;

namespace Brimedor
{
	public interface IWeightedEntry
	{
		float Weight { get; }

		bool IsValid { get; }
	}

	/// <summary>
	/// Inspector hint: the field counts a share of its owner's entries, shown in the unit given.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class CountAttribute : Attribute
	{
		public CountAttribute(Type owner, Type valueType, string unit)
		{
		}
	}
}

/// <summary>
/// Inspector hint: the field must be filled in.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RequiredFieldAttribute : Attribute
{
}
