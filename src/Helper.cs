/*
 * Computes a 32-bit FNV-1a hash over the string's UTF-16 characters.
 */
namespace MELDADEX.POP.DB;

internal static class Helper
{
    internal static uint GetHash(string value)
    {
        uint hash = 0;

        // Null hashes to 0, while an empty string returns the offset basis 2166136261.
        if (value != null)
        {
            hash = 2166136261;

            for (int i = 0; i < value.Length; ++i)
            {
                hash = (value[i] ^ hash) * 16777619;
            }
        }

        return hash;
    }
}
