/*
 * Wraps data in a DES envelope that carries its own length and checksum. Encrypt pads the plain
 * bytes with zeros to a multiple of eight, appends the original length and a CRC of the plain
 * bytes as two 4-byte values, and encrypts the whole with a key derived from the password. Decrypt
 * reverses this, reads the length and CRC back from the last eight decrypted bytes, and throws
 * when the CRC does not match. Both directions use the same fixed IV and key rule, so a null or
 * empty password selects DefaultHash on both sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Jalmenex.MxProtocolCommon.Cryptography
{
    public class MxDesCrypter : ICrypter
    {
        /// <summary>
        /// Eight-byte key used whenever the password is null or empty, matching the 8-byte key size
        /// DES requires.
        /// </summary>
        private static readonly byte[] DefaultHash = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public byte[] Encrypt(byte[] plainData, string userPassword, PaddingMode padding = PaddingMode.None)
        {
            var crcGenerator = new CrcGenerator();
            var crcValue = crcGenerator.Compute(plainData);

            var dataToEncrypt = new List<byte>(plainData);
            // Captured before padding so Decrypt can cut the zero bytes off again.
            var dataLength = dataToEncrypt.Count;
            // Zero padding up to the DES block size, so with PaddingMode.None the length and CRC
            // trailer also end on a block boundary; e.g. 13 plain bytes become 16, plus 8 trailer
            // bytes gives 24.
            while (dataToEncrypt.Count % 8 != 0) {
                dataToEncrypt.Add(0);
            }

            // BitConverter writes in the machine's byte order and Decrypt reads back the same way,
            // so both ends must share endianness.
            dataToEncrypt.AddRange(BitConverter.GetBytes(dataLength));
            dataToEncrypt.AddRange(BitConverter.GetBytes(crcValue));

            var keyForEncrypt = string.IsNullOrEmpty(userPassword) ? DefaultHash : GetKeyHash(userPassword);

            return EncryptToBytes(dataToEncrypt.ToArray(), keyForEncrypt, Encoding.ASCII.GetBytes("IV_PLACE"), padding);
        }

        public byte[] Decrypt(byte[] cipherData, string userPassword, PaddingMode padding = PaddingMode.None)
        {
            var keyForDecrypt = string.IsNullOrEmpty(userPassword) ? DefaultHash : GetKeyHash(userPassword);

            var decryptedData = DecryptFromBytes(cipherData, keyForDecrypt, Encoding.ASCII.GetBytes("IV_PLACE"), padding);

            // The trailer is always the last eight bytes: the first four hold the plain length and
            // the last four the CRC; for a 24-byte result the length sits at 16..19 and the CRC at
            // 20..23.
            var dataLength = BitConverter.ToInt32(decryptedData.Skip(decryptedData.Length - 8).Take(4).ToArray(), 0);

            var controlCrc = BitConverter.ToUInt32(decryptedData.Skip(decryptedData.Length - 4).ToArray(), 0);

            // Keeps only the first dataLength bytes, dropping the zero padding and the trailer.
            var plainData = decryptedData.Take(dataLength).ToArray();

            var crcGenerator = new CrcGenerator();
            var crc = crcGenerator.Compute(plainData);

            // With PaddingMode.None a wrong key decrypts without error into unrelated bytes, so
            // this comparison is what detects it.
            if (crc != controlCrc) {
                throw new CryptographicException();
            }

            return plainData;
        }

        private byte[] EncryptToBytes(byte[] plainData, byte[] key, byte[] iv, PaddingMode padding = PaddingMode.None)
        {
            // Empty input is rejected with ArgumentNullException just like null; Encrypt never
            // passes an empty array, since it always appends the 8-byte trailer.
            if (plainData == null || plainData.Length == 0) {
                throw new ArgumentNullException(nameof(plainData));
            }

            if (key == null || key.Length == 0) {
                throw new ArgumentNullException(nameof(key));
            }

            if (iv == null || iv.Length == 0) {
                throw new ArgumentNullException(nameof(iv));
            }

            byte[] encrypted;
            using (var desAlgorithm = DES.Create()) {
                desAlgorithm.Key = key;
                desAlgorithm.IV = iv;
                desAlgorithm.Padding = padding;

                var encryptor = desAlgorithm.CreateEncryptor(desAlgorithm.Key, desAlgorithm.IV);

                using (var msEncrypt = new MemoryStream()) {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                        csEncrypt.Write(plainData, 0, plainData.Length);
                        // FlushFinalBlock completes the last block, and adds padding if a mode
                        // other than None was chosen, before the stream's bytes are copied out;
                        // with None the input length must already be a multiple of eight.
                        csEncrypt.FlushFinalBlock();
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            return encrypted;
        }

        private byte[] DecryptFromBytes(byte[] cipherData, byte[] key, byte[] iv, PaddingMode padding = PaddingMode.None)
        {
            if (cipherData == null || cipherData.Length == 0) {
                throw new ArgumentNullException(nameof(cipherData));
            }

            if (key == null || key.Length == 0) {
                throw new ArgumentNullException(nameof(key));
            }

            if (iv == null || iv.Length == 0) {
                throw new ArgumentNullException(nameof(iv));
            }

            using (var desAlgorithm = DES.Create()) {
                desAlgorithm.Key = key;
                desAlgorithm.IV = iv;
                desAlgorithm.Padding = padding;

                var decryptor = desAlgorithm.CreateDecryptor(desAlgorithm.Key, desAlgorithm.IV);

                using (var msDecrypt = new MemoryStream()) {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write)) {
                        // With PaddingMode.None the cipher length must be a multiple of eight,
                        // otherwise the final flush throws.
                        csDecrypt.Write(cipherData, 0, cipherData.Length);
                        csDecrypt.FlushFinalBlock();
                        return msDecrypt.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the password into an 8-byte key: bytes of its code page 1251 encoding go
        /// alternately to two 32-bit accumulators, each step adding the byte and subtracting the
        /// accumulator rotated left by 13 bits, with uint arithmetic wrapping. The accumulators are
        /// joined in machine byte order, key first. Example: "A" (byte 65) gives key = 65 - 532480,
        /// which wraps to 4294434881, while key1 stays 0.
        /// </summary>
        private static byte[] GetKeyHash(string userPassword)
        {
            uint key = 0u, key1 = 0u;
            var passwordBytes = Encoding.GetEncoding(1251).GetBytes(userPassword);

            for (var i = 0; i < passwordBytes.Length;) {
                key += passwordBytes[i];
                key -= (key << 13) | (key >> 19);
                i++;
                if (i >= passwordBytes.Length) {
                    break;
                }
                key1 += passwordBytes[i];
                key1 -= (key1 << 13) | (key1 >> 19);
                i++;
            }
            return BitConverter.GetBytes(key).Concat(BitConverter.GetBytes(key1)).ToArray();
        }
    }
}
