/*
 * Holds player login and profile data and a language choice, and provides static helpers that
 * create XML files, add or update elements keyed by an attribute value, and read an element's
 * text. Each XmlMgr call loads the file from disk, changes it in memory and saves it back, so
 * calls share no state except the file itself. Most helpers catch every exception and report
 * failure as false, or as "error" when reading.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Security.Cryptography;

/// <summary>
/// 存储玩家数据
/// </summary>
public class UserPrefsData
{

    public string playerToken;

    public string playerID;

    public string nickname;

    public string headImage;

    public string countryCode;
    public ReLoginType loginType;

    public QQInfoCallBackData QQInfoData;
    public FaceBookData faceBook;

    public UUIDData UUData;

    public PhoneData phoneData;

}
/// <summary>
/// 存储语言数据
/// </summary>
public class LanguageData
{
    public LanguageType type;
}
/// <summary>
/// Helpers that work directly on a file path. The result of one call reaches the next only through
/// the saved file.
/// </summary>
public class XmlMgr
{
    #region 创建{XML}文件，如果已存在则不创建：

    /// <summary>
    /// 创建一个新的XML文件，如果已存在则不创建
    /// </summary>
    /// <param name="filePath">所创建文件的全路径</param>
    /// <param name="nodeName">根节点的名称</param>
    /// <returns>返回true表示创建成功，返回false表示创建失败</returns>
    public static bool CreateNewXML(string filePath, string nodeName)
    {
        // The result stays true when the file already exists, even if its root differs from
        // nodeName. Only an empty name or a thrown exception gives false.
        bool returnvalue = true;
        try
        {
            if (File.Exists(filePath))
            {
            }
            else if (nodeName != string.Empty)
            {
                XmlDocument xDoc = new XmlDocument();
                XmlNode node = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xDoc.AppendChild(node);
                XmlElement xElem = xDoc.CreateElement(nodeName);
                xDoc.AppendChild(xElem);
                xDoc.Save(filePath);
            }
            else
            {
                returnvalue = false;
            }
        }
        catch
        {
            returnvalue = false;
        }
        return returnvalue;
    }
    #endregion

    #region 创建追加节点：

    /// <summary>
    /// 往{XML}文件中添加一个新节点，该节点含有一个属性，ID为该节点的唯一标识符
    /// </summary>
    /// <param name="filePath">XML文件的全路径</param>
    /// <param name="nodeName">要增加的节点名称</param>
    /// <param name="nodeID">该节点的属性名称</param>
    /// <param name="nodeIDValue">该节点的属性值（节点的唯一标识符）</param>
    /// <param name="nodeText">该节点的文本内容</param>
    /// <returns>返回true表示添加成功，返回false表示添加失败</returns>
    public static bool AppendNewNode(string filePath, string nodeName, string nodeID, string nodeIDValue, string nodeText)
    {
        bool returnValue = true;
        try
        {
            if (nodeName != string.Empty)
            {
                XmlDocument xDoc = new XmlDocument();
                // Clearing the resolver stops Load from fetching external DTDs or entities that
                // the file refers to.
                xDoc.XmlResolver = null;
                XmlElement xElem = null;
                if (!File.Exists(filePath))
                {
                    // A missing file is created with an "objects" root holding only this node, and
                    // the method returns true without any lookup.
                    CreateXMLDoc(filePath, nodeName, nodeID, nodeIDValue, nodeText);
                }
                else
                {
                    xDoc.Load(filePath);
                    XmlElement root = xDoc.DocumentElement;
                    // GetElementsByTagName searches the whole tree, so a matching element at any
                    // depth is updated. A new element, however, is always appended directly under
                    // the root.
                    XmlNodeList nodeList = xDoc.GetElementsByTagName(nodeName);
                    foreach (XmlElement temp in nodeList)
                    {
                        if (temp.GetAttribute(nodeID) == nodeIDValue)
                        {
                            xElem = temp;
                            break;
                        }
                    }
                    // With <item id="1">a</item> present, the arguments ("item","id","1","b")
                    // rewrite its text to "b". With id "2" instead, a second item element is
                    // added.
                    if (xElem == null)
                    {
                        xElem = xDoc.CreateElement(nodeName);
                        xElem.SetAttribute(nodeID, nodeIDValue);
                        xElem.InnerText = nodeText;
                        root.AppendChild(xElem);
                    }
                    else
                    {
                        xElem.SetAttribute(nodeID, nodeIDValue);
                        xElem.InnerText = nodeText;
                    }
                    xDoc.Save(filePath);
                }
            }
            else
            {
                returnValue = false;
            }
        }
        catch
        {
            returnValue = false;
        }
        return returnValue;
    }

    public static bool AppendNodeToNode(string filePath, string nodeName, string nodeID, string nodeIDValue, string nodeText, string FatherNode)
    {
        bool returnValue = true;
        try
        {
            // Unlike AppendNewNode, this method needs the file to exist already. A missing file
            // gives false instead of creating one.
            if (File.Exists(filePath) && nodeName != string.Empty && FatherNode != string.Empty)
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePath);
                // There is no duplicate check, so every call adds a new element even when one with
                // the same ID value already exists.
                XmlElement xElem1 = xDoc.CreateElement(nodeName);
                xElem1.SetAttribute(nodeID, nodeIDValue);
                xElem1.InnerText = nodeText;
                // Only the first element named FatherNode in document order gets the child. If
                // there is none, the indexer returns null, AppendChild throws, and the catch
                // returns false.
                XmlNode FatherXmlNode = xDoc.GetElementsByTagName(FatherNode)[0];
                FatherXmlNode.AppendChild(xElem1);
                xDoc.Save(filePath);
            }
            else
            {
                returnValue = false;
            }
        }
        catch
        {
            returnValue = false;
        }
        return returnValue;
    }
    #endregion

    #region 读取节点内容：

    /// <summary>
    /// 读取{XML文件中}的一个内容节点中的文本值。
    /// </summary>
    /// <param name="filePath">XML文件的路径（绝对或相对路径）</param>
    /// <param name="nodeName">要读取的节点名称</param>
    /// <param name="nodeID">属性的名称</param>
    /// <param name="nodeIDValue">属性的值，要依靠该字符和属性的名称来定位要读取的节点</param>
    /// <returns>返回一个string类型的节点文本值</returns>
    public static string ReadNodeFromXML(string filePath, string nodeName, string nodeID, string nodeIDValue)
    {
        // "error" is returned for a missing file, an empty name or a load failure. It is also
        // returned when no element matches, because the loop then leaves the value unchanged.
        string returnValue = "error";
        try
        {
            if (File.Exists(filePath) && nodeName != string.Empty)
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePath);
                XmlNodeList nodeList = xDoc.GetElementsByTagName(nodeName);
                foreach (XmlElement temp in nodeList)
                {
                    if (temp.GetAttribute(nodeID) == nodeIDValue)
                    {
                        // With several matching elements, the first in document order wins.
                        returnValue = temp.InnerText;
                        break;
                    }
                }
            }
            else
            {
                returnValue = "error";
            }
        }
        catch
        {
            returnValue = "error";
        }
        return returnValue;
    }

    #endregion

    #region 新建一个XML文件：

    /// <summary>
    /// 新建一个以objects为根节点的xml文件，本方法主要是完成默认的初始化工作
    /// </summary>
    /// <param name="xmlFilePath">保存新建立的XML的路径</param>
    /// <param name="rootNodename">该XML初始化时，初始化加入的第一个节点的名称</param>
    /// <param name="nodeID">该XML初始化化时，初始化加入的第一个节点的属性</param>
    /// <param name="nodeIDValue">该XML初始化化时，初始化加入的第一个节点的属性的值</param>
    /// <param name="nodeText">该XML初始化化时，初始化加入的第一个节点的文本值</param>
    public static void CreateXMLDoc(string xmlFilePath, string rootNodename, string nodeID, string nodeIDValue, string nodeText)
    {
        XmlDocument xmldoc = new XmlDocument();

        // The root is always named "objects". rootNodename only names the single child placed
        // under it.
        XmlElement root = xmldoc.CreateElement("objects");

        XmlElement xmlelem = xmldoc.CreateElement(rootNodename);
        xmlelem.SetAttribute(nodeID, nodeIDValue);
        xmlelem.InnerText = nodeText;
        root.AppendChild(xmlelem);
        xmldoc.AppendChild(root);

        // Save overwrites any existing file. This method has no catch, so I/O errors reach the
        // caller; when AppendNewNode is the caller, its own catch handles them.
        xmldoc.Save(xmlFilePath);
    }


    #endregion
}
