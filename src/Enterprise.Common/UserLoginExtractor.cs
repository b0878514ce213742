using System.Security.Principal;
using System.ServiceModel;

namespace Enterprise.Common
{
	public static class UserLoginExtractor
	{
		/// <summary>
		/// Извлекает Windows-логин клиента на стороне WCF
		/// </summary>
		public static string GetWcfUserLogin()
		{
			// Empty when the call carries no WCF security context.
			return ServiceSecurityContext.Current?.WindowsIdentity.Name ?? string.Empty;
		}

		/// <summary>
		/// Получает Windows-логин на стороне, где сия функция вызвана
		/// </summary>
		public static string GetCurrentWindowsIdentityLogin()
		{
			// Reflects impersonation on the current thread, if any.
			return WindowsIdentity.GetCurrent().Name;
		}
	}
}
