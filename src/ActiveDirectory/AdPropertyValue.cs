using System;
using System.Globalization;
using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// One value of a directory attribute, as the directory gives it: a string, a number, or bytes (objectGUID, objectSid).
	/// </summary>
	public sealed class AdPropertyValue
	{
		private readonly object _rawValue;

		public AdPropertyValue(object rawValue)
		{
			_rawValue = rawValue;
		}

		public string GetString()
		{
			return _rawValue as string ?? Convert.ToString(_rawValue, CultureInfo.InvariantCulture);
		}

		public Guid GetGuid()
		{
			switch (_rawValue)
			{
				case Guid guid:
					return guid;
				case byte[] bytes:
					return new Guid(bytes);
				default:
					return Guid.Parse(GetString());
			}
		}

		public SecurityIdentifier GetSecurityIdentifier()
		{
			switch (_rawValue)
			{
				case SecurityIdentifier securityIdentifier:
					return securityIdentifier;
				case byte[] bytes:
					return new SecurityIdentifier(bytes, 0);
				default:
					return new SecurityIdentifier(GetString());
			}
		}
	}
}
