/*
 * Turns text into its UTF-16 bytes and writes one table character per byte, so "ab" becomes four
 * characters.
 */
using UnityEngine;
using System.Text;

public class Encrypter
{
    public static string Encrypt(string text)
    {
        StringBuilder sb = new StringBuilder();
        byte[] bytes = Encoding.Unicode.GetBytes(text);
        for (int i = 0; i < bytes.Length; i++)
        {
            sb.Append(EncryptData.gate.GetEncryptedByte(bytes[i]));
        }
        return sb.ToString();
    }
}
