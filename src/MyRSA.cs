/*
 * RSA encryption with an X.509 (SubjectPublicKeyInfo) public key given in Base64: the UTF-8 text is
 * encrypted with PKCS#1 v1.5 padding and the result returned in Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MyRSA
{
    public class RSA
    {
        public string EncryptByPublicKey(string content, string publicKey)
        {
            using (System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create())
            {
                rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(content), RSAEncryptionPadding.Pkcs1));
            }
        }
    }
}
