using System;

namespace RENNETRA.Common
{
	/// <summary>
	/// A request was refused because another one of the same kind is still running.
	/// </summary>
	public class ServiceBusyException : Exception { }

	/// <summary>
	/// A request was refused because the connection is not in a state that allows it.
	/// </summary>
	public class UnsuitableStatusException : Exception { }

	public class ConnectErrorException : Exception { }

	/// <summary>
	/// The game server refused the login because the account is already logged in.
	/// </summary>
	public class AlreadyLoggedException : Exception { }

	public class LoginErrorException : Exception { }
}
