/*
 * Turns strings into Base64 TripleDES ciphertext and back, and writes any object as an XML string.
 * Encrypt and Decrypt each derive the same key from the static hash string, so a value only
 * decrypts with the string it was encrypted under. Start just logs one round of each when the
 * component starts.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class Cipher : MonoBehaviour {
    /// <summary>
    /// Both methods hash this string with MD5, giving the 16-byte key that TripleDES takes;
    /// changing it leaves older ciphertext unreadable with the new key.
    /// </summary>
    private static string hash = "YOUR_CIPHER_KEY";
    private void Start() {
        Debug.Log(Encrypt("Hello Alex"));
        Debug.Log(Decrypt("f2HJ0ap4RTAti+Wg2wEGYA=="));
    }

    public static string Encrypt(string input) {
        byte[] data = UTF8Encoding.UTF8.GetBytes(input);
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider()) {
            byte[] key = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(hash));
            // ECB with PKCS7 padding always pads to a multiple of 8 bytes, so an empty string
            // still gives one block, which is 12 Base64 characters.
            using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider() { Key = key, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 }) {
                ICryptoTransform transform = tdes.CreateEncryptor();
                byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
                return Convert.ToBase64String(result, 0, result.Length);
            }
        }
    }

    public static string Decrypt(string input) {
        // Input that is not valid Base64 throws FormatException before any key work.
        byte[] data = Convert.FromBase64String(input);
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider()) {
            byte[] key = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(hash));
            using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider() { Key = key, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 }) {
                ICryptoTransform transform = tdes.CreateDecryptor();
                byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
                return UTF8Encoding.UTF8.GetString(result);
            }
        }
    }

    public static string SerializeObject<T>(T toSerialize) {
        // Uses the runtime type rather than T, so a derived object keeps its own members; a null
        // argument throws here.
        XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

        using (StringWriter textWriter = new StringWriter()) {
            xmlSerializer.Serialize(textWriter, toSerialize);
            return textWriter.ToString();
        }
    }
}
