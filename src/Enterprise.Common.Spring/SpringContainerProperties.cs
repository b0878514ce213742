using System;
using System.IO;

namespace Enterprise.Common.Spring
{
	public static class SpringContainerProperties
	{
		/// <summary>
		/// The folder of the container's XML files: the application's base directory, against which Spring resolves relative "file://" locations.
		/// </summary>
		public static string ContainerDirectoryFullPath => Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
	}
}
