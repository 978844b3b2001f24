// Stand-in for the string-decryption class that an obfuscator added to the original build, which
// HartTypeConverter calls; not that class. It decodes nothing and holds no text: any call throws.
namespace UY3BiEArlp6B4GPt9k
{
    internal static class nCP5vtxT3QjsSeuiK3
    {
        internal static string xuCtsHmOK(int key) =>
            throw new System.NotSupportedException("The obfuscator's string decryption is not part of this build.");
    }
}
