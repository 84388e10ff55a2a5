// Stands in for PrjSensysIXBRLRegDLL, a licence server's registration library (a COM library:
// the ClsSensysReg interface and its ClsSensysRegClass co-class). This stand-in always refuses:
// no message to or from the licence server is encoded or decoded, so no check passes.
namespace PrjSensysIXBRLRegDLL
{
    /// <summary>Registration messages of the licence server.</summary>
    public class ClsSensysReg
    {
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
    public class ClsSensysRegClass : ClsSensysReg
    {
    }
}
