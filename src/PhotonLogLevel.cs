/// <summary>Defines how much to log for debug purposes only. The less you log, the better the performance should be.</summary>
public enum PhotonLogLevel
{
	/// <summary>Fewest messages in Logs: Logs only warnings and errors.</summary>
	ErrorsOnly,

	/// <summary>Some high level information is logged. Errors and Warnings as well.</summary>
	Informational,

	/// <summary>Logging for all kinds of details. May even be useful for troubleshooting.</summary>
	Full
}
