/*
 * Decides whether a server certificate is accepted: its raw bytes must parse, build a valid X509
 * chain and match the host of GameController.baseURL.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;
public class ForceAcceptAll : CertificateHandler
{
	protected override bool ValidateCertificate(byte[] certificateData)
	{
		// Missing or empty data is rejected before parsing; a parse failure below also yields
		// false instead of throwing.
		if (certificateData == null || certificateData.Length == 0)
		{
			return false;
		}
		try
		{
			X509Certificate2 certificate = new X509Certificate2(certificateData);
			X509Chain chain = new X509Chain();
			return chain.Build(certificate) && certificate.MatchesHostname(new System.Uri(Galnevio.GameController.baseURL).Host);
		}
		catch (CryptographicException)
		{
			return false;
		}
	}
}
