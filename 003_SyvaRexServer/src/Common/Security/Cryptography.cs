using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace SyvaRex.Server.Common.Security
{
    /// <summary>
    /// Provides rudimentary RSA cryptography.  The implementation is
    /// currently set for the moderately secure 384-bit key length
    /// </summary>
    public class Cryptography
    {
        #region Logger
        /// <summary>
        /// log4net logger associated with this class
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof (Cryptography));
        #endregion
        /// <summary>
        /// Created lazily by GetInstance. The providers are static, so configuration made through
        /// any reference is shared.
        /// </summary>
        private static Cryptography _Instance;

        /// <summary>
        /// Holds only the public key loaded by ConfigurePublicKeyProvider. It is used by Encrypt
        /// and stays null until that method runs.
        /// </summary>
        private static RSACryptoServiceProvider _RSAEncryption;
        /// <summary>
        /// Holds the private key loaded by ConfigurePrivateKeyProvider. It is used by Decrypt.
        /// </summary>
        private static RSACryptoServiceProvider _RSADecryption;
        /// <summary>
        /// One key serves both EncryptSession and DecryptSession, so the session file must contain
        /// the private parameters too.
        /// </summary>
        private static RSACryptoServiceProvider _RSASession;

        private Cryptography()
        {
        }

        /// <summary>
        /// Get the singleton instance
        /// </summary>
        /// <returns></returns>
        public static Cryptography GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new Cryptography();
                // This static setting applies to every RSACryptoServiceProvider created later. The
                // Configure methods and GenerateKeys create theirs afterwards, so their key
                // containers use the machine store rather than the user profile.
                RSACryptoServiceProvider.UseMachineKeyStore = true;
            }
            return _Instance;
        }


        /// <summary>
        /// Configure this instance with the supplied private key and session key files
        /// </summary>
        /// <param name="privateKeyFile">path to private key file</param>
        /// <param name="sessionKeyFile">path to session key file</param>
        public void ConfigurePrivateAndSessionProviders(string privateKeyFile, string sessionKeyFile)
        {
            // The private key is loaded first. If the session key then fails to load, the
            // decryption provider has already been replaced.
            ConfigurePrivateKeyProvider(privateKeyFile);
            ConfigureSessionProvider(sessionKeyFile);
        }


        /// <summary>
        /// Configure this instance with the supplied private and public key files
        /// </summary>
        /// <param name="privateKeyFile">path to private key file</param>
        /// <param name="publicKeyFile">path to public key file</param>
        public void ConfigurePrivateAndPublicProviders(string privateKeyFile, string publicKeyFile)
        {
            ConfigurePrivateKeyProvider(privateKeyFile);
            ConfigurePublicKeyProvider(publicKeyFile);
        }

        /// <summary>
        /// Configure the private key provider with the specified file
        /// </summary>
        /// <param name="privateKeyFile"></param>
        public void ConfigurePrivateKeyProvider(string privateKeyFile)
        {
            string privateKeyContents;


            // A null or empty path falls back to a resource embedded in this assembly, named from
            // the assembly name plus ".Common.Security.PrivateKey.xml".
            if (string.IsNullOrEmpty(privateKeyFile))
            {
                Stream privateKeyStream =
                    Assembly.GetAssembly(typeof (Cryptography)).GetManifestResourceStream(
                        Assembly.GetAssembly(typeof (Cryptography)).GetName().Name + ".Common.Security.PrivateKey.xml");
                if (privateKeyStream == null)
                {
                    // There is no further fallback: with neither a path nor an embedded resource,
                    // configuration stops with ApplicationException.
                    throw new ApplicationException("No embedded ...Common.Security.PrivateKey.xml file found.");
                } else
                {
                    using (TextReader reader = new StreamReader(privateKeyStream))
                    {
                        privateKeyContents = reader.ReadToEnd();
                        reader.Close();
                    }
                    privateKeyStream.Close();
                    privateKeyStream.Dispose();
                }
            } else
            {
                using (TextReader reader = new StreamReader(privateKeyFile))
                {
                    privateKeyContents = reader.ReadToEnd();
                    reader.Close();
                }
            }

            _RSADecryption = new RSACryptoServiceProvider();
            // FromXmlString replaces the key generated by the constructor. Decrypt works only if
            // the XML includes the private parameters.
            _RSADecryption.FromXmlString(privateKeyContents);
        }

        /// <summary>
        /// Configure the session key provider with the specified file
        /// </summary>
        /// <param name="sessionKeyFile">path to session key file</param>
        public void ConfigureSessionProvider(string sessionKeyFile)
        {
            string sessionKeyContents;

            if (string.IsNullOrEmpty(sessionKeyFile))
            {
                Stream sessionKeyStream =
                    Assembly.GetAssembly(typeof (Cryptography)).GetManifestResourceStream(
                        Assembly.GetAssembly(typeof (Cryptography)).GetName().Name + ".Common.Security.SessionKey.xml");
                if (sessionKeyStream == null)
                {
                    throw new ApplicationException("No embedded ...Common.Security.SessionKey.xml file found.");
                } else
                {
                    using (TextReader reader = new StreamReader(sessionKeyStream))
                    {
                        sessionKeyContents = reader.ReadToEnd();
                        reader.Close();
                    }
                    sessionKeyStream.Close();
                    sessionKeyStream.Dispose();
                }
            } else
            {
                using (TextReader reader = new StreamReader(sessionKeyFile))
                {
                    sessionKeyContents = reader.ReadToEnd();
                    reader.Close();
                }
            }

            // The 384 only sizes the key generated at construction, which FromXmlString on the
            // next line replaces with the loaded key.
            _RSASession = new RSACryptoServiceProvider(384);
            _RSASession.FromXmlString(sessionKeyContents);
        }


        /// <summary>
        /// Configure the public key provider with the specified file
        /// </summary>
        /// <param name="publicKeyFile">path to public key file</param>
        public void ConfigurePublicKeyProvider(string publicKeyFile)
        {
            string publicKeyContents;
            if (string.IsNullOrEmpty(publicKeyFile))
            {
                Stream publicKeyStream =
                    Assembly.GetAssembly(typeof (Cryptography)).GetManifestResourceStream(
                        Assembly.GetAssembly(typeof (Cryptography)).GetName().Name + ".Common.Security.PublicKey.xml");
                if (publicKeyStream == null)
                {
                    throw new ApplicationException("No embedded ...Common.Security.PublicKey.xml file found.");
                } else
                {
                    using (TextReader reader = new StreamReader(publicKeyStream))
                    {
                        publicKeyContents = reader.ReadToEnd();
                        reader.Close();
                    }
                    publicKeyStream.Close();
                    publicKeyStream.Dispose();
                }
            } else
            {
                using (TextReader reader = new StreamReader(publicKeyFile))
                {
                    publicKeyContents = reader.ReadToEnd();
                    reader.Close();
                }
            }
            // As with the session provider, the loaded XML key replaces the constructor key.
            _RSAEncryption = new RSACryptoServiceProvider(384);
            _RSAEncryption.FromXmlString(publicKeyContents);
        }


        /// <summary>
        /// Encrypt supplied ASCII text
        /// </summary>
        /// <param name="text">text to encrypt</param>
        /// <returns>encrypted Base64 string</returns>
        public string Encrypt(string text)
        {
            // The bytes come from Encoding.Default, and Decrypt decodes with the same encoding.
            // Both ends must agree on it for text to round-trip.
            byte[] plaintext = Encoding.Default.GetBytes(text);
            // false selects PKCS#1 v1.5 padding, which limits the plaintext to the modulus size
            // minus 11 bytes. For a 384-bit key that is 48 - 11 = 37 bytes.
            byte[] encryptedtext = _RSAEncryption.Encrypt(plaintext, false);
            return Convert.ToBase64String(encryptedtext);
        }


        /// <summary>
        /// Decrypt supplied encrypted base64 string
        /// </summary>
        /// <param name="text">encrypted Base64 string</param>
        /// <returns>decrypted ASCII text</returns>
        public string Decrypt(string text)
        {
            // Non-Base64 input throws FormatException before any decryption is attempted.
            byte[] encryptedtext = Convert.FromBase64String(text);
            // The padding flag must match the one used to encrypt, here false on both sides.
            byte[] plaintext = _RSADecryption.Decrypt(encryptedtext, false);
            return Encoding.Default.GetString(plaintext);
        }

        /// <summary>
        /// Encrypt supplied ASCII text for a session
        /// </summary>
        /// <param name="text">text to encrypt</param>
        /// <returns>encrypted Base64 string</returns>
        public string EncryptSession(string text)
        {
            byte[] plaintext = Encoding.Default.GetBytes(text);
            byte[] encryptedtext = _RSASession.Encrypt(plaintext, false);
            return Convert.ToBase64String(encryptedtext);
        }


        /// <summary>
        /// Decrypt supplied encrypted base64 string for a session
        /// </summary>
        /// <param name="text">encrypted Base64 string</param>
        /// <returns>decrypted ASCII text</returns>
        public string DecryptSession(string text)
        {
            byte[] encryptedtext = Convert.FromBase64String(text);
            byte[] plaintext = _RSASession.Decrypt(encryptedtext, false);
            return Encoding.Default.GetString(plaintext);
        }


        /// <summary>
        /// Generates a new pair of encryption keys
        /// </summary>
        /// <param name="newPrivateKeyFile">path to the new private key file</param>
        /// <param name="newPublicKeyFile">path to the new public key file</param>
        public void GenerateKeys(string newPrivateKeyFile, string newPublicKeyFile)
        {
            // Constructing the provider generates a fresh key pair. ToXmlString(true) writes the
            // private parameters, and ToXmlString(false) writes only the public ones.
            RSACryptoServiceProvider keys = new RSACryptoServiceProvider(384);
            // RSA objects always generate with both public and private keys

            if (!string.IsNullOrEmpty(newPrivateKeyFile))
            {
                // Each file is written only when its path is non-empty. An existing file at that
                // path is overwritten.
                using (TextWriter writer = new StreamWriter(newPrivateKeyFile))
                {
                    writer.Write(keys.ToXmlString(true));
                    writer.Close();
                }
            }
            if (!string.IsNullOrEmpty(newPublicKeyFile))
            {
                using (TextWriter writer = new StreamWriter(newPublicKeyFile))
                {
                    writer.Write(keys.ToXmlString(false));
                    writer.Close();
                }
            }
        }
    }
}
