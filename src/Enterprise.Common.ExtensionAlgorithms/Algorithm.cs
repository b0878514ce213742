/*
 * Converts a non-generic sequence item by item; ToList runs every conversion at once, not lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.ExtensionAlgorithms
{
	public static class Algorithm
	{
		public static IEnumerable<TResult> ConvertAll<TResult>(IEnumerable source, Func<object, TResult> convert)
		{
			return source.Cast<object>().Select(convert).ToList();
		}
	}
}
