// Stand-in for the G7 device library's encryption helpers (not served by any registry), written from
// ConfigManager2's calls: a check that the caller of a guarded method belongs to an allowed assembly, and a
// deterministic AES encryption of a text with a key derived from a password.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace LORRIVEX.Comms.Devices.G7.Helpers
{
    public static class EncryptionFunctions
    {
        private static readonly string[] AllowedAssemblies = { "LORRIVEX.Utils.ConfigurationManager" };

        /// <summary>True only when the method that called the guarded method (the one calling this) belongs to an allowed assembly.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckCaller()
        {
            MethodBase caller = new StackFrame(2, false).GetMethod();
            return caller != null && Array.IndexOf(AllowedAssemblies, caller.Module.Assembly.GetName().Name) >= 0;
        }

        /// <summary>AES-CBC with key and IV derived from the password; the same input and password give the same text.</summary>
        public static string EncryptUsingAES(string input, string password)
        {
            byte[] salt;
            using (var sha = SHA256.Create())
                salt = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
            using (var derive = new Rfc2898DeriveBytes(password, salt, 1000))
            using (var aes = Aes.Create())
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(input);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }
    }
}
