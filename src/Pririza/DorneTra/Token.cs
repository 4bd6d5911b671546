/*
 * Checks a Base64 RSA signature (PKCS#1 v1.5 over SHA-256) of ASCII text against a certificate
 * embedded in the assembly. The certificate is read on the first call and kept in a static field.
 * Empty input or any failure during verification gives false.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Pririza.DorneTra
{
    internal static class Token
    {
        //
        // Members
        //

        static X509Certificate2 _publicKey = null;



        //
        // Methods
        //

        public static bool VerifyHash(string source, string signature)
        {
            if (_publicKey == null)
            {
                System.IO.Stream PublicKeyFile = Assembly.GetExecutingAssembly().GetManifestResourceStream(Constants._ManagerPublicKeyLocation);
                byte[] PublicKey = new byte[PublicKeyFile.Length];
                // The whole resource is read with one Read call sized to the stream length.
                PublicKeyFile.Read(PublicKey, 0, PublicKey.Length);

                _publicKey = new X509Certificate2(PublicKey);
            }

            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(signature))
                return false;



            RSA           myRSA       = _publicKey.GetRSAPublicKey();
            SHA256Managed mySHA256Sum = new SHA256Managed();

            try
            {
                // ASCII turns non-ASCII characters into '?' before hashing, so the signer must
                // have hashed those same bytes; bad Base64 throws and is caught below.
                return myRSA.VerifyHash(mySHA256Sum.ComputeHash(Encoding.ASCII.GetBytes(source)), Convert.FromBase64String(signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (Exception e)
            {
                global::틳.ErrorReporter.Report(Constants._ErrorMessageUnknownException + source + Constants._ErrorMessageExceptionDelimiter + e.Message, true);
                return false;
            }
        }
    }
}
