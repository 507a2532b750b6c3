/*
 * Gives lazy, cached access to the resource table that GetErrorMessage reads its error texts from.
 */
namespace Sydeto.P10if.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
internal partial class Resources
{
	private static global::System.Resources.ResourceManager resourceMan;

	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// The manager is created on first access and reused by every later call.
			if (object.ReferenceEquals(resourceMan, null))
			{
				global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("Sydeto.P10if.Common.Properties.Resources", typeof(Resources).Assembly);
				resourceMan = resourceManager;
			}
			return resourceMan;
		}
	}
	/// <summary>
	/// GetErrorMessage calls GetString without this value, so its lookups use the current UI
	/// culture.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture { get; set; }
}
