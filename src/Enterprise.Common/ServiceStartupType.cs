using System.ComponentModel;

namespace Enterprise.Common
{
	/// <summary>
	/// Start type of a Windows service; the description is the value that "sc config ... start=" takes.
	/// </summary>
	public enum ServiceStartupType
	{
		[Description("auto")]
		Automatic,

		[Description("demand")]
		Manual,

		[Description("disabled")]
		Disabled
	}
}
