/// <summary>Options for authentication modes. A third party identity service could be used instead of the Photon Authentication webservice.</summary>
/// <seealso cref="AuthenticationValues.AuthType"/>
public enum AuthModeOption
{
	/// <summary>Uses the Photon Authentication webservice to authenticate.</summary>
	Auth,

	/// <summary>
	/// Declaration order sets the values: Auth 0, AuthOnce 1, AuthOnceWss 2.
	/// </summary>
	AuthOnce,

	AuthOnceWss
}
