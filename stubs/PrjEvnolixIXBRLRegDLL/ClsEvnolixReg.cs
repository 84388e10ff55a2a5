// Stands in for PrjEvnolixIXBRLRegDLL, the licence server's registration library (a COM library:
// the ClsEvnolixReg interface and its ClsEvnolixRegClass co-class). This stand-in always refuses:
// every key check fails, no activation answer ever verifies, no deactivation code is issued,
// and no message to or from the licence server is encoded or decoded.
using System.Security.Cryptography;
using System.Text;

namespace PrjEvnolixIXBRLRegDLL
{
    /// <summary>Registration checks of the licence server.</summary>
    public class ClsEvnolixReg
    {
        /// <summary>The request code of an activation code: a digest of the code and the caller's parameters.</summary>
        public string Hash(ref string text, ref string check, ref string decode, ref string init)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] digest = sha.ComputeHash(Encoding.UTF8.GetBytes(text + "\n" + check + "\n" + decode + "\n" + init));
                StringBuilder result = new StringBuilder(digest.Length * 2);
                foreach (byte b in digest)
                {
                    result.Append(b.ToString("X2"));
                }
                return result.ToString();
            }
        }

        /// <summary>The answer that would be accepted for a request code: none, so no answer equals it.</summary>
        public string DHash(ref string hash, ref string check, ref string decode, ref string init)
        {
            return null;
        }

        /// <summary>Whether an activation code fails the check (true: failed).</summary>
        public bool IXBRLCheckFailed(ref string key)
        {
            return true;
        }

        /// <summary>Whether a counted (lite) activation code fails the check (true: failed).</summary>
        public bool IXBRLCheckFailed_Lite(ref string key)
        {
            return true;
        }

        /// <summary>Whether a balance sheet and profit and loss activation code fails the check (true: failed).</summary>
        public bool IXBRLCheckFailed_BSPL(ref string key)
        {
            return true;
        }

        /// <summary>Whether a cost audit and compliance activation code fails the check (true: failed).</summary>
        public bool IXBRLCheckFailed_CACC(ref string key)
        {
            return true;
        }

        /// <summary>The deactivation code of an activation: none is issued.</summary>
        public string CreateDeactivationKey(string key)
        {
            return string.Empty;
        }

        /// <summary>A request encoded for the licence server: nothing is encoded, so nothing is sent.</summary>
        public string NetDataEncrypt1(ref string data, ref string key)
        {
            return string.Empty;
        }

        /// <summary>A licence server's reply decoded: no reply is decoded.</summary>
        public string NetDataDecrypt1(ref string data, ref string key)
        {
            return string.Empty;
        }
    }

    /// <summary>The creatable class of the registration library.</summary>
    public class ClsEvnolixRegClass : ClsEvnolixReg
    {
    }
}
