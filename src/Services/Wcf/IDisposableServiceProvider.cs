/*
 * Joins IServiceProvider's GetService lookup with IDisposable, so one object offers both.
 */
using System;

namespace Enterprise.Common.Services.Wcf
{
	public interface IDisposableServiceProvider : IServiceProvider, IDisposable
	{
	}
}
