/*
 * Persists the player profile and the language choice as XML files under
 * Application.persistentDataPath, using one pipeline for both. A write turns the object into
 * XmlSerializer text, optionally encrypts it with Rijndael in ECB mode with PKCS7 padding and
 * Base64 output, and writes the file; a read runs the same chain backwards. Encryption is applied
 * only when BuildMgr.Instance.IsRelease is true, so a file written under one setting fails to load
 * under the other, and the read methods report that as null. The set methods read the current file
 * first and overwrite only the fields they are given, so the stored object accumulates values
 * across calls.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;


public class UtilsTools : Singleton<UtilsTools>
{

    /// <summary>
    /// Profile file: written by setUserData and ClearUserData, read by ReadUserData. Both paths are
    /// built once per instance from Application.persistentDataPath.
    /// </summary>
    private string _fileName = Application.persistentDataPath + "/PlayerData.xml";

    /// <summary>
    /// Language file, used only by the language methods below.
    /// </summary>
    private string _language = Application.persistentDataPath + "/Language.xml";

    /// <summary>
    /// Returns null instead of throwing when the file is missing, cannot be decrypted or does not
    /// deserialize. The catch swallows every exception and only logs, so callers must treat null as
    /// no saved profile.
    /// </summary>
    public UserPrefsData ReadUserData()
    {
        UserPrefsData deserXml = null;
        try
        {
            string content = LoadTextFile(_fileName, BuildMgr.Instance.IsRelease);
            deserXml = this.DeserializeObject(content, typeof(UserPrefsData)) as UserPrefsData;
            DebugManager.Log("系统成功读取PlayerData.xml:" + _fileName, DebugManager.DEBUG_TYPE.LOG);
        }
        catch
        {
            DebugManager.Log("系统读取XML出现错误，请检查", DebugManager.DEBUG_TYPE.LOG);
        }
        return deserXml;
    }


    /// <summary>
    /// Same contract as ReadUserData, applied to the language file: any failure yields null after a
    /// log line.
    /// </summary>
    public LanguageData ReadLanguageData()
    {
        LanguageData deserXml = null;
        try
        {
            string content = LoadTextFile(_language, BuildMgr.Instance.IsRelease);
            deserXml = this.DeserializeObject(content, typeof(LanguageData)) as LanguageData;
            DebugManager.Log("系统成功读取Language.xml:" + _language, DebugManager.DEBUG_TYPE.LOG);
        }
        catch
        {
            DebugManager.Log("系统读取XML出现错误，请检查", DebugManager.DEBUG_TYPE.LOG);
        }
        return deserXml;
    }


    /// <summary>
    /// Merges the arguments into the stored profile. An empty or null string, a null object, or a
    /// login type whose numeric value is 0 keeps the stored value, so no field can be cleared
    /// through this method. For example, setUserData(name: "A") rewrites the file with the new
    /// nickname while token, ID and the other fields stay as read. If the read fails, the merge
    /// starts from a new UserPrefsData and whatever the unreadable file held is lost.
    /// </summary>
    public void setUserData(string userID = "", string Togen = "", string name = "", string player_head = "",ReLoginType logintype=ReLoginType.None,QQInfoCallBackData qq_info = null,UUIDData uu_data=null,PhoneData phoneData=null,FaceBookData facebook_data=null,string countryCode="")
    {

        var xmlObj = ReadUserData();
        if (xmlObj == null)
        {
            xmlObj = new UserPrefsData();
        }

        xmlObj.playerToken = string.IsNullOrEmpty(Togen) ? xmlObj.playerToken : Togen;
        xmlObj.playerID = string.IsNullOrEmpty(userID) ? xmlObj.playerID : userID;
        xmlObj.nickname = string.IsNullOrEmpty(name) ? xmlObj.nickname : name;
        xmlObj.headImage = string.IsNullOrEmpty(player_head) ? xmlObj.headImage : player_head;
        xmlObj.loginType = (int)logintype == 0 ? xmlObj.loginType : logintype;
        xmlObj.QQInfoData = qq_info == null ? xmlObj.QQInfoData : qq_info;
        xmlObj.UUData = uu_data == null ? xmlObj.UUData : uu_data;
        xmlObj.phoneData = phoneData == null ? xmlObj.phoneData : phoneData;
        xmlObj.faceBook= facebook_data == null ? xmlObj.faceBook : facebook_data;
        xmlObj.countryCode = string.IsNullOrEmpty(countryCode) ? xmlObj.countryCode : countryCode;
        string content = SerializeObject(xmlObj, typeof(UserPrefsData));

        Debug.Log("存储数据到本地===> setUserData");
        CreateTextFile(_fileName, content, BuildMgr.Instance.IsRelease);
    }
    /// <summary>
    /// Overwrites the profile with a freshly constructed UserPrefsData without reading the old file
    /// first, so it also replaces a file that no longer loads.
    /// </summary>
    public void ClearUserData()
    {
        UserPrefsData xmlObj = new UserPrefsData();

        string content = SerializeObject(xmlObj, typeof(UserPrefsData));
        CreateTextFile(_fileName, content, BuildMgr.Instance.IsRelease);
    }

    /// <summary>
    /// Read-modify-write like setUserData, but only the language type changes. Any other fields of
    /// the stored LanguageData are written back as they were read.
    /// </summary>
    public void SetLanguageData(LanguageType type)
    {
        var xmlObj = ReadLanguageData();
        if (xmlObj == null)
        {
            xmlObj = new LanguageData();
        }

        xmlObj.type = type;

        string content = SerializeObject(xmlObj, typeof(LanguageData));

        Debug.Log("存储语言数据到本地===> SetLanguageData");
        CreateTextFile(_language, content, BuildMgr.Instance.IsRelease);


    }

    /// <summary>
    /// Resets only the language type to GameConst.DefaultLanguage and keeps the rest of the stored
    /// object, unlike ClearUserData, which rebuilds the whole object.
    /// </summary>
    public void ClearLanguageData()
    {
        var xmlObj = ReadLanguageData();
        if (xmlObj == null)
        {
            xmlObj = new LanguageData();
        }

        xmlObj.type = GameConst.DefaultLanguage;

        string content = SerializeObject(xmlObj, typeof(LanguageData));
        CreateTextFile(_language, content, BuildMgr.Instance.IsRelease);
    }

    /// <summary>
    /// File.CreateText replaces any existing file. WriteLine appends a line break, which both
    /// Convert.FromBase64String and the XML reader skip as whitespace.
    /// </summary>
    private void CreateTextFile(string fileName, string strFileData, bool isEncryption)
    {
        string encryptionStr;
        if (isEncryption)
        {
            encryptionStr = Encrypt(strFileData);
        }
        else
        {
            encryptionStr = strFileData;
        }

        StreamWriter sw = File.CreateText(fileName);
        sw.WriteLine(encryptionStr);
        sw.Close();
    }

    // 读取文本文件
    public string LoadTextFile(string fileName, bool isEncryption)
    {
        // File.OpenText throws when the file does not exist; the Read methods catch that.
        StreamReader sr = File.OpenText(fileName); //default encode UTF-8  
        string content = sr.ReadToEnd();
        sr.Close();
        // isEncryption must match the flag used when the file was written. Plain XML fails in the
        // Base64 step of Decrypt, and encrypted text passed on undecrypted fails when the XML is
        // parsed.
        if (isEncryption)
        {
            return Decrypt(content);
        }
        else
        {

            return content;
        }

    }


    /// <summary>
    /// The key is the UTF-8 bytes of a fixed string literal, so its byte length must be a key size
    /// Rijndael accepts (16, 24 or 32). ECB mode takes no IV, and PKCS7 pads the input up to whole
    /// 16-byte blocks.
    /// </summary>
    public string Encrypt(string toE)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");

        var _rDel = new RijndaelManaged();

        _rDel.Key = keyArray;

        _rDel.Mode = CipherMode.ECB;

        _rDel.Padding = PaddingMode.PKCS7;

        var _cTransform = _rDel.CreateEncryptor();

        // Example: 20 UTF-8 bytes pad to 32 bytes of ciphertext, which Base64 encodes as 44
        // characters.
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toE);

        byte[] resultArray = _cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);


        return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    /// <summary>
    /// Exact inverse of Encrypt, with the same key, mode and padding. Input that is not valid
    /// Base64, or that was encrypted with another key, throws here, and the Read methods catch it.
    /// </summary>
    public string Decrypt(string toD)
    {
        Byte[] keyArray = UTF8Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");
        RijndaelManaged _rDel = new RijndaelManaged();
        _rDel.Key = keyArray;
        _rDel.Mode = CipherMode.ECB;
        _rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = _rDel.CreateDecryptor();
        Byte[] toEncryptArray = Convert.FromBase64String(toD);
        Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return System.Text.Encoding.UTF8.GetString(resultArray);
    }

    /// <summary>
    /// Serializes pObject as type ty into an in-memory UTF-8 stream and decodes the bytes back to a
    /// string. ty must be a type XmlSerializer can handle, or its constructor throws.
    /// </summary>
    private string SerializeObject(object pObject, Type ty)
    {


        string XmlizedString = null;

        MemoryStream memoryStream = new MemoryStream();

        XmlSerializer xs = new XmlSerializer(ty);

        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

        xs.Serialize(xmlTextWriter, pObject);

        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;

        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());

        return XmlizedString;
    }

    /// <summary>
    /// Parses the text as XML of type ty, reading straight from the memory stream. Malformed XML or
    /// a different root element throws, which the Read methods turn into null.
    /// </summary>
    private object DeserializeObject(string pXmlizedString, Type ty)
    {

        XmlSerializer xs = new XmlSerializer(ty);

        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));

        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

        return xs.Deserialize(memoryStream);
    }

    /// <summary>
    /// Together with StringToUTF8ByteArray, converts between the serializer's byte form and the
    /// string form used for encryption and file writes.
    /// </summary>
    private string UTF8ByteArrayToString(byte[] characters)
    {

        UTF8Encoding encoding = new UTF8Encoding();

        string constructedString = encoding.GetString(characters);

        return (constructedString);
    }

    private byte[] StringToUTF8ByteArray(string pXmlString)
    {

        UTF8Encoding encoding = new UTF8Encoding();

        Byte[] byteArray = encoding.GetBytes(pXmlString);

        return byteArray;
    }

}
