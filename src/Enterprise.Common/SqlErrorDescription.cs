/*
 * Data-contract record of a SQL error message with server, database and mirror server names.
 */
using System.Runtime.Serialization;

namespace Enterprise.Common
{
	/// <summary>
	/// MDM/KSA - use this class to notify Support about problem.
	/// </summary>
	[DataContract]
	public sealed class SqlErrorDescription
	{
		/// <summary>
		/// Arguments are not validated; any of them may be null.
		/// </summary>
		public SqlErrorDescription(string message, string sqlServerName, string databaseName, string mirrorSqlServerName)
		{
			Message = message;
			SqlServerName = sqlServerName;
			DatabaseName = databaseName;
			MirrorSqlServerName = mirrorSqlServerName;
		}

		/// <summary>
		/// Private setters keep the values fixed after construction for ordinary callers.
		/// </summary>
		[DataMember]
		public string SqlServerName { get; private set; }

		[DataMember]
		public string DatabaseName { get; private set; }

		[DataMember]
		public string MirrorSqlServerName { get; private set; }

		[DataMember]
		public string Message { get; private set; }

		public override string ToString()
		{
			// string.Format renders a null property as empty, giving for example "SqlServerName: ,
			// DatabaseName: db, ...".
			return string.Format("SqlServerName: {0}, DatabaseName: {1}, MirrorSqlServerName: {2}, Message: {3}",
				SqlServerName, DatabaseName, MirrorSqlServerName, Message);
		}
	}
}
