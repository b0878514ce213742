/*
 * Verifies that DelegatingProxy's auto-dispose proxy builds a new target from the factory for each
 * call and disposes it afterwards, including when the call throws. Calculator writes its calls and
 * its disposal to a shared list, so one ordered assertion covers both calls.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Services.Wcf;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public interface IDisposableCalculator : IDisposable
	{
		int Half(int value);
	}

	public sealed class DelegatingProxyTests
	{
		private sealed class Calculator : IDisposableCalculator
		{
			private readonly List<string> _log;

			public Calculator(List<string> log) => _log = log;

			public int Half(int value)
			{
				_log.Add("call " + value);
				// The negative value throws only after the call has been logged, so the expected
				// log shows "call -1" followed by "disposed".
				return value >= 0 ? value / 2 : throw new ArgumentOutOfRangeException(nameof(value));
			}

			public void Dispose() => _log.Add("disposed");
		}

		[Fact]
		public void GetProxyWithAutoDispose_MakesATargetForEachCall_AndDisposesItAfterwards_AlsoWhenTheCallThrows()
		{
			var log = new List<string>();
			var proxy = DelegatingProxy.GetProxyWithAutoDispose<IDisposableCalculator>(() => new Calculator(log));

			Assert.Equal(21, proxy.Half(42));
			Assert.Throws<ArgumentOutOfRangeException>(() => proxy.Half(-1));

			Assert.Equal(new[] { "call 42", "disposed", "call -1", "disposed" }, log);
		}
	}
}
