/*
 * Returns the member name from a lambda such as x => x.Name; any other body shape throws
 * InvalidCastException.
 */
using System.Linq.Expressions;

namespace Enterprise.Common.LiteContainer.Internal
{
    public static class LiteContainerUtilities
	{
		public static string GetMemberName(LambdaExpression lambdaExpression)
		{
			return ((MemberExpression)lambdaExpression.Body).Member.Name;
		}
	}
}
