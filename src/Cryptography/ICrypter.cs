/*
 * Encrypts and decrypts byte arrays with a user password. Padding is PaddingMode.None unless the
 * caller picks another mode.
 */
using System.Security.Cryptography;

namespace Jalmenex.MxProtocolCommon.Cryptography
{
    public interface ICrypter
    {
        byte[] Decrypt(byte[] cipherData, string userPassword, PaddingMode padding = PaddingMode.None);

        byte[] Encrypt(byte[] plainData, string userPassword, PaddingMode padding = PaddingMode.None);
    }
}
