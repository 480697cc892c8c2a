namespace ECommunication
{
    /// <summary>
    /// Raised when the server's HTTPS certificate is not trusted; IgnoreError resends trusting it.
    /// </summary>
    internal delegate void HttpsCertificateTrustFailureEventHandler(object sender, HttpsCertificateTrustFailureEventArgs e);
}
