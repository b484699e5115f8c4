/*
 * Returns the lowercase hex MD5 of the text's UTF-8 bytes, 32 characters long.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class Md5
{
    public static string Md5Sum(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
