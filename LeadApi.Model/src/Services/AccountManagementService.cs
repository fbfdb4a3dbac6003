/*
 * Keeps one account on disk as AES-encrypted JSON at the given folder plus
 * App_Data\AccountSetup.json. SetAccount first proves the account by running a small report
 * against the API, then serializes, encrypts and writes it; GetAccount reverses that, or returns
 * null when no file exists. HasPermissionsToSetAccount lets anyone set the first account, but once
 * a file exists it checks the member's credentials against the API using the stored account.
 * Encryption and decryption share the same fixed key and IV, so a file written by SetAccount reads
 * back through GetAccount.
 */
using System.IO;
using System.Security.Cryptography;
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models.Actions;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Services;
using LeadApi.Model.Entities;
using Newtonsoft.Json;

namespace LeadApi.Model.Services
{
    public static class AccountManagementService {
        public static readonly string FILE_PATH_END = "App_Data\\AccountSetup.json";
        /// <summary>
        /// GetBytes takes two bytes per character, so the 16 characters here give a 32-byte key
        /// (AES-256) and the 8 below give the 16-byte IV that the AES block size requires.
        /// </summary>
        public static readonly byte[] KEY = GetBytes("LeadApiAccountKy");
        public static readonly byte[] IV = GetBytes("LeadApiV");

        public static void SetAccount(string pathToAppDataContainer, string url, string site, string username, string password) {
            var account = new Account(url, site, username, password);

            // Any exception from the test call leaves the existing file untouched, because the
            // write comes after it.
            TestAccount(account);

            // The JSON includes the password, which is why it is encrypted before writing.
            var plainText = JsonConvert.SerializeObject(account);
            var cipherText = AesEncrypt(plainText);

            // WriteAllBytes replaces any existing file.
            File.WriteAllBytes(pathToAppDataContainer + "\\" + FILE_PATH_END, cipherText);
        }

        public static Account GetAccount(string pathToAppDataContainer) {
            Account account;
            if (AccountExists(pathToAppDataContainer)) {
                var cipherText = File.ReadAllBytes(pathToAppDataContainer + "\\" + FILE_PATH_END);
                var plainText = AesDecrypt(cipherText);
                account = JsonConvert.DeserializeObject<Account>(plainText);
            }
            else {
                account = null;
            }

            return account;
        }

        public static bool AccountExists(string pathToAppDataContainer) {
            return File.Exists(pathToAppDataContainer + "\\" + FILE_PATH_END);
        }

        public static bool HasPermissionsToSetAccount(string pathToAppDataContainer, string memberId, string memberPassword) {
            // The || short-circuits, so AreMemberCredentialsValid runs only when the file exists
            // and GetAccount cannot return null there.
            return !AccountExists(pathToAppDataContainer) || AreMemberCredentialsValid(pathToAppDataContainer, memberId, memberPassword);
        }

        static void TestAccount(Account account) {
                //easiest thing that returns a collection, and companies may be hidden in the cw ui from our access
                var reportService = new ReportService(account.AuthenticationCredential);
                // The result is discarded; only whether the call completes matters to SetAccount.
                reportService.RunReport<CompanyType>(string.Empty, 1, "Company_Type_Desc");
        }

        static bool AreMemberCredentialsValid(string pathToAppDataContainer, string memberId, string password) {
            var account = GetAccount(pathToAppDataContainer);
            var action = new CheckAuthenticationCredentialsAction(memberId, password);
            var actionService = new ActionService(account.AuthenticationCredential);
            var actionResult = actionService.RunSingleResultAction<CheckAuthenticationCredentialsAction, CheckAuthenticationCredentialsActionResult>(action);
            return actionResult.GetIsValid();
        }

        static byte[] AesEncrypt(string plainText) {
            byte[] encrypted;

            using(var aesAlg = new AesManaged()) {
                aesAlg.Key = KEY;
                aesAlg.IV = IV;
                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using(var msEncrypt = new MemoryStream())
                using(var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                    // The writer is closed before ToArray so the CryptoStream flushes its final
                    // padded block into the memory stream; reading earlier would lose it.
                    using(var swEncrypt = new StreamWriter(csEncrypt)) {
                        swEncrypt.Write(plainText);
                    }
                    encrypted = msEncrypt.ToArray();
                }
            }

            return encrypted;
        }

        static string AesDecrypt(byte[] cipherText) {
            string plaintext = null;

            using (AesManaged aesAlg = new AesManaged()) {
                aesAlg.Key = KEY;
                aesAlg.IV = IV;

                var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using(var msDecrypt = new MemoryStream(cipherText))
                using(var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                using(var srDecrypt = new StreamReader(csDecrypt)) {
                    // A damaged file or a different key can make decryption fail here with a
                    // CryptographicException.
                    plaintext = srDecrypt.ReadToEnd();
                }
            }

            return plaintext;
        }

        static byte[] GetBytes(string str)
        {
            var bytes = new byte[str.Length*2];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
