/*
 * Hides text by inserting one random character at each tenth position, and removes those
 * characters again. Encrypt takes each filler from the first fifteen characters of a new GUID
 * string. Decrypt can recover the text because the fillers end up at result positions 0, 10, 20
 * and so on. Both methods return null for null or empty input.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Cysafen.Knight.InnerService.Helper
{
    /// <summary>
    /// 自定义加密解密算法
    /// </summary>
    public class CustomAlgorithm
    {
        /// <summary>
        /// 自定义加密
        /// </summary>
        /// <param name="text">要加密的明文</param>
        /// <returns>加密后的密文</returns>
        public static string Encrypt(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                string afterInsertText = text;

                string guidStr = Guid.NewGuid().ToString();
                for (int i = 0; i < text.Length; i++)
                {
                    // One filler goes in per started block of ten original characters. For
                    // "abcdefghijk", inserts at 0 and 10 give "XabcdefghiYjk".
                    if (i % 10 == 0)
                    {
                        // The seed is the clock ticks shifted right by the number of fillers
                        // already inserted.
                        Random ran = new Random((int)(DateTime.Now.Ticks >> i / 10));
                        int ranIndex = ran.Next(0, 15);
                        string chr = guidStr.Substring(ranIndex, 1);
                        afterInsertText = afterInsertText.Insert(i, chr);
                    }
                }
                return afterInsertText;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 自定义解密
        /// </summary>
        /// <param name="cipherText">要解密的密文</param>
        /// <returns>解密后的明文</returns>
        public static string Decrypt(string cipherText)
        {
            if (!string.IsNullOrEmpty(cipherText))
            {
                string afterRerootText = cipherText;

                // This loops once per filler, so 13 characters give 23/11 = 2 passes. Each removal
                // shifts the later fillers left by one, which puts the i-th filler at 9*i.
                for (int i = 0; i < (cipherText.Length + 10) / 11; i++)
                {
                    afterRerootText = afterRerootText.Remove(i * 10 - i, 1);
                }

                return afterRerootText;
            }
            else
            {
                return null;
            }
        }
    }
}
