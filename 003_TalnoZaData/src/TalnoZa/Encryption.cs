/*
 * Applies RC4 to a string. The key schedule turns the key's code page 1252 bytes into a 256-entry
 * permutation, then each byte of the input is XORed with one keystream byte. The bytes are decoded
 * back through code page 1252. Applying the same keystream again with XOR reverses it, and the
 * configuration provider relies on this with an empty key to turn stored agency passwords back
 * into plain text.
 */
using System;
using System.Text;
namespace TalnoZa
{
    public static class Encryption
    {
        /// <summary>
        /// To the RC4 string.
        /// </summary>
        /// <param name="strExp">The string exp.</param>
        /// <param name="strPass">The string pass.</param>
        /// <returns></returns>
        public static string ToRC4String(this string strExp, string strPass)
        {
            //For RC4 Encrypt the Byte Array.
            int[] iS = new int[256];
            // An empty key is replaced by a fixed built-in key; without this, k % strPass.Length
            // below would divide by zero.
            if (strPass.Length == 0)
            {
                strPass = "<DEFAULT_RC4_KEY>";
            }
            long i, j;
            byte[] buffKey;
            //Convert the key string to bit array
            if (strPass.Length > 256)
            {
                // Only the first 256 characters count. Code page 1252 gives one byte per
                // character, so buffKey[k % strPass.Length] stays in range for k up to 255.
                buffKey =System.Text.Encoding.GetEncoding(1252).GetBytes(strPass.Substring(0,256));
            }
            else
            {
                buffKey = System.Text.Encoding.GetEncoding(1252).GetBytes(strPass);
            }
            byte[] buffEncrypted;
            byte b;
            //Initialize the S Box.
            for (int k = 0; k <= 255; k++)
            {
                iS[k] = k;
            }
            i = 0;
            j = 0;
            //Generate the the Encryption and Decrption Pair.
            for (int k = 0; k <= 255; k++)
            {
                // i adds S[k] and the next key byte mod 256, then S[k] and S[i] are swapped; a
                // 3-byte key cycles through bytes 0, 1, 2, 0, 1 and so on.
                i = (i + iS[k] + buffKey[k % strPass.Length]) % 256;
                b = Convert.ToByte(iS[k]);
                iS[k] = iS[(int)(i)];
                iS[(int)(i)] = b;
            }
            i = 0;
            j = 0;
            buffEncrypted = System.Text.Encoding.GetEncoding(1252).GetBytes(strExp);
            // strExp.Length equals the byte count, because code page 1252 is single-byte.
            for (int k = 0; k <= strExp.Length - 1; k++)
            {
                i = ((i + 1)%256);
                j = (j + iS[(int)i])%256;
                b = Convert.ToByte(iS[(int)i]);
                iS[(int)i] = iS[(int)j];
                iS[(int)j] = b;
                // The keystream byte is S[(S[i] + S[j]) % 256], taken after the swap above.
                buffEncrypted[k] =Convert.ToByte( buffEncrypted[k]^                    
                    iS[(iS[(int)i] + iS[(int)j]) % 256]);
            }
            return System.Text.Encoding.GetEncoding(1252).GetString( buffEncrypted);
        }
    }
}
