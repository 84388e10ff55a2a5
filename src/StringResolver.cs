using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

internal static class StringResolver
{
    static BinaryReader reader;
    static byte[] sharedKey;
    static short keyLength;
    static byte[] publicKeyToken;

    static readonly Dictionary<int, string> cache = new Dictionary<int, string>(5056);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ResolveString(int id)
    {
        // The lock also serializes use of the shared stream position.
        lock (cache)
        {
            string strTmp;
            if (cache.TryGetValue(id, out strTmp))
                return strTmp;
            if (reader == null)
            {
                // First time initialize.
                Assembly asm = Assembly.GetExecutingAssembly();
                reader = new BinaryReader(asm.GetManifestResourceStream("\u2002\u2000\u2002\u2009\u200B\u2001\u2001\u2006\u2000\u2009\u2002\u2009\u2000"));
                short buflen = (short)(reader.ReadInt16() ^ -2650);
                if (buflen == 0)
                    keyLength = (short)(reader.ReadInt16() ^ -23336);
                else
                    sharedKey = reader.ReadBytes(buflen);
                AssemblyName asmname = asm.GetName();
                publicKeyToken = asmname.GetPublicKeyToken();
                // An empty token is treated as absent, so no XOR pass runs.
                if (publicKeyToken != null && publicKeyToken.Length == 0)
                    publicKeyToken = null;
            }
            int lcl = id ^ -1195683211;
            reader.BaseStream.Position = lcl;
            byte[] buf2;
            if (sharedKey != null)
            {
                buf2 = sharedKey;
            }
            else
            {
                short buflen2;
                // A key length of -1 means each entry stores its own key length.
                if (keyLength == -1)
                    buflen2 = (short)(reader.ReadInt16() ^ -14217 ^ lcl);
                else
                    buflen2 = keyLength;
                buf2 = buflen2 == 0 ? null : reader.ReadBytes(buflen2);
            }
            int num1 = (reader.ReadInt32() ^ lcl ^ -1609515746);
            // The top bit of the stored length marks one-byte-per-char text and is cleared so the
            // rest is the byte count.
            bool flag1 = ((num1 & int.MinValue) != 0);
            if (flag1)
                num1 &= int.MaxValue;
            byte[] buf = ByteTransformer.Transform(buf2, reader.ReadBytes(num1));
            if (publicKeyToken != null)
            {
                for (int i = 0; i < num1; ++i)
                {
                    byte b = publicKeyToken[i & 7];
                    // Each token byte is rotated left by 3 bits, e.g. 0x81 becomes 0x0C; the index
                    // repeats every 8 bytes.
                    b = (byte)((b << 3) | (b >> 5));
                    buf[i] = (byte)(buf[i] ^ b);
                }
            }
            strTmp = flag1 ? new String(Array.ConvertAll(buf, value => (char)value)) : Encoding.Unicode.GetString(buf, 0, buf.Length);
            strTmp = String.Intern(strTmp);
            cache.Add(id, strTmp);
            // At the count the cache was sized for, the reader and keys are dropped; a later
            // uncached id reopens the resource.
            if (cache.Count == 5056)
            {
                reader.Close();
                reader = null;
                publicKeyToken = null;
                sharedKey = null;
            }
            return strTmp;
        }
    }
}
