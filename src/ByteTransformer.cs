internal static class ByteTransformer
{
    // Undoes the key that the string table was written with; a table written without a key is returned as it is.
    public static byte[] Transform(byte[] key, byte[] data)
    {
        if (key == null || key.Length == 0)
            return data;
        byte[] result = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
            result[i] = (byte)(data[i] ^ key[i % key.Length]);
        return result;
    }
}
