/*
 * Salted password hashing: CreateSalt makes a random 16-byte salt as Base64, GenerateHash runs
 * SHA-256 over input plus salt and rehashes the digest, and AreEqual recomputes with the same salt
 * and compares Base64 strings. The salt must be stored beside the hash for verification.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Text;

namespace GartaTec
{
    public class Hashpw
    {
        public Hashpw()
        {
           
        }

        public string CreateSalt()
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            Byte[] data = new Byte[16];
            rng.GetBytes(data);
            return Convert.ToBase64String(data);
        }

        //generate hash with sha256 but hash it multiple times
        public string GenerateHash(string input, string salt)
        {
            // The salt is appended as its Base64 text, so verification must pass exactly that
            // string.
            byte[] bytes = Encoding.UTF8.GetBytes(input + salt);
            SHA256Managed sha256 = new SHA256Managed();
            byte[] hash = sha256.ComputeHash(bytes);

            //higher numbers take longer to hash (slower)
            for (int i = 0; i < 2; i++)
            {
                hash = sha256.ComputeHash(hash);
            }

            return Convert.ToBase64String(hash);
        }

        public bool AreEqual(string plainTextInput, string hashedInput, string salt)
        {
            string newHashedPin = GenerateHash(plainTextInput, salt);
            return newHashedPin.Equals(hashedInput);
        }
    }
}
