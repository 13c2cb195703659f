namespace PlayFab
{
    /// <summary>
    /// Derived from the PlayFab.WebRequest.WebRequestFactory object, this sets the underlying implementation.
    /// </summary>
    public enum WebRequestType
    {
        /// <summary>
        /// Implicit values are UnityWww 0, HttpWebRequest 1, CustomHttp 2; a default field holds
        /// UnityWww.
        /// </summary>
        UnityWww, //!< Uses the (very poorly-threaded) unity WWW implementation.  Use HttpWebRequest for "real" web requests.
        HttpWebRequest, //!< Uses Microsoft/Mono's webrequest.  An excellent alternative to UnityWww.  PlayFab default.
        CustomHttp //!< Uses a pluggable object defined in the simple http specification
    }
}
