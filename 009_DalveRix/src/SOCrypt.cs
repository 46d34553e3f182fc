using System;

namespace DalveRix
{
	/// <summary>
	/// Encryption of the customer key and of the registry evaluation counter. Its keys are not part
	/// of this code, so every call refuses.
	/// </summary>
	static class SOCrypt
	{
		internal static string EncryptCustomerKey(string customer_key)
		{
			throw new NotSupportedException("The customer key cipher is not available");
		}

		internal static string GetBlowfishCFB8EncryptedString(string text)
		{
			throw new NotSupportedException("The evaluation counter cipher is not available");
		}

		internal static string GetBlowfishCFB8DecryptedString(byte[] encrypted)
		{
			throw new NotSupportedException("The evaluation counter cipher is not available");
		}
	}
}
