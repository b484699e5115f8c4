using System;
using System.Security.Cryptography;
using System.Text;

// MD5 of a string's UTF-8 bytes in lower-case hex (passwords are sent hashed).
public static class Md5
{
    public static string Md5Sum(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
