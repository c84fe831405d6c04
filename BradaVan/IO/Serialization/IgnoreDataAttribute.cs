using System;

namespace BradaVan.IO.Serialization
{
	/// <summary>
	/// Marks a member that serializers leave out.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class IgnoreDataAttribute : Attribute
	{
	}
}
