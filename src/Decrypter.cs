/*
 * Reverses Encrypter: it maps each character back to a byte through EncryptData.gate and decodes
 * the bytes as UTF-16.
 */
using System.Text;

public class Decrypter
{
    public static string Decrypt(string text)
    {
        byte[] decodedBytes = new byte[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            decodedBytes[i] = EncryptData.gate.GetDecryptedByte(text[i]);
        }
        return Encoding.Unicode.GetString(decodedBytes);
    }
}
