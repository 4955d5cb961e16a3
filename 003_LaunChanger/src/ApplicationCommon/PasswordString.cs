/*
 * Encrypts and decrypts strings with a Rijndael cipher whose key and IV are both derived from the
 * password through Rfc2898DeriveBytes (PBKDF2) with a fixed salt and iteration count. Because that
 * derivation is deterministic, the same password always reproduces the same key and IV, so
 * DecryptString needs only the password. EncryptString turns UTF-8 bytes into Base64 ciphertext,
 * and DecryptString reverses both steps. Either method returns an empty string instead of throwing
 * when anything fails.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace ApplicationCommon
{
    /// <summary>
    /// Aes暗号化文字列ユーティリティクラス
    /// </summary>
    /// <remarks>
    /// 暗号化対象文字列にAes暗号化をかける
    /// <br></br>
    /// パスワードはキー生成のために使用し、復元にも使用する
    /// </remarks>
    public static class PasswordString
    {
        #region 定数

        // キー生成用ソルト
        static readonly string PASSWORD_KEY = "PASSWORD_SALT_PLACEHOLDER";

        #endregion

        #region メソッド
        /// <summary>
        /// Aes暗号化メソッド
        /// </summary>
        /// <param name="strTarget">暗号化対象の文字列</param>
        /// <param name="strPassword">パスワード</param>
        /// <returns>暗号化された文字列(暗号化にエラーが発生した時は空の文字列を返す)</returns>
        public static string EncryptString(string strTarget, string strPassword)
        {
            try
            {
                RijndaelManaged rijndael = new RijndaelManaged();

                byte[] key;
                byte[] vec;

                // The sizes requested come from a fresh RijndaelManaged's default Key and IV, so
                // the derived bytes fit the algorithm. With the default 256-bit key and 128-bit
                // block, that is 32 and 16 bytes.
                GenerateKey(strPassword, rijndael.Key.Length, out key, rijndael.IV.Length, out vec);

                rijndael.Key = key;
                rijndael.IV = vec;

                byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(strTarget);
                if (strBytes == null)
                {
                    return "";
                }

                ICryptoTransform encryptor = rijndael.CreateEncryptor();
                byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
                encryptor.Dispose();

                // Base64 lets the binary ciphertext be stored and passed around as text.
                return System.Convert.ToBase64String(encBytes);
            }
            catch (Exception)
            {
                // Any exception, such as a null target rejected by Encoding.GetBytes, ends here
                // and yields "".
                return "";
            }
        }

        /// <summary>
        /// Aes復号化メソッド
        /// </summary>
        /// <param name="strTargetString">復号化対象の文字列</param>
        /// <param name="strPassword">パスワード</param>
        /// <returns>復号化された文字列(復号化にエラーが発生した時は空文字を返す)</returns>
        public static string DecryptString(string strTargetString, string strPassword)
        {
            try
            {
                RijndaelManaged rijndael = new RijndaelManaged();

                byte[] key;
                byte[] vec;

                // The derivation must match EncryptString exactly. A different password gives a
                // different key, which usually fails the padding check and falls into the catch.
                GenerateKey(strPassword, rijndael.Key.Length, out key, rijndael.IV.Length, out vec);

                rijndael.Key = key;
                rijndael.IV = vec;

                // The input must be Base64 as produced by EncryptString. Malformed text throws a
                // FormatException, which is caught and returns "".
                byte[] strBytes = System.Convert.FromBase64String(strTargetString);

                ICryptoTransform decryptor = rijndael.CreateDecryptor();
                byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
                decryptor.Dispose();

                return System.Text.Encoding.UTF8.GetString(decBytes);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// キー生成メソッド
        /// </summary>
        /// <param name="strPassword">パスワード文字列</param>
        /// <param name="iKeySize">generation bite size of key</param>
        /// <param name="byKey">Generation Key</param>
        /// <param name="iBlockSize">generation bite size of vector</param>
        /// <param name="byVec">Generation Vec</param>
        private static void GenerateKey(string strPassword, int iKeySize, out byte[] byKey, int iBlockSize, out byte[] byVec)
        {
            // The salt is a constant, so the derived key depends only on the password.
            byte[] saltValue = System.Text.Encoding.UTF8.GetBytes(PASSWORD_KEY);

            Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(strPassword, saltValue);

            try
            {
                // Changing this count changes every derived key, and strings encrypted with the
                // old count could no longer be decrypted.
                rfc.IterationCount = 1000;

                byKey = rfc.GetBytes(iKeySize);
                // The key and IV come from one byte stream, key first. Swapping these two calls
                // would change both values and break existing ciphertext.
                byVec = rfc.GetBytes(iBlockSize);
            }
            finally
            {
                rfc.Dispose();
                rfc = null;
            }
        }
        #endregion
    }
}
