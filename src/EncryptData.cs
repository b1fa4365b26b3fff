/*
 * Singleton table that maps each byte value to one distinct character and back, shared by
 * Encrypter and Decrypter through gate.
 */
using UnityEngine;
public class EncryptData
{
    private char[] encryptBytes;
    public static readonly EncryptData gate = new EncryptData();

    private EncryptData()
    {
        encryptBytes = new char[256];
        for (int i = 0; i < encryptBytes.Length; i++)
        {
            encryptBytes[i] = (char)(0x3440 + i); // CJK
        }
    }

    public char GetEncryptedByte(byte b)
    {
        return encryptBytes[b];
    }

    public byte GetDecryptedByte(char c)
    {
        // Linear search over 256 entries; an unknown character logs an error and decodes as byte
        // 0.
        for (int i = 0; i < encryptBytes.Length; i++)
        {
            if (encryptBytes[i] == c)
            {
                return (byte)i;
            }
        }
        Debug.LogError("Encrypted Byte not found!");
        return 0;
    }
}
