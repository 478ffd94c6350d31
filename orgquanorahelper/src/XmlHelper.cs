/*
 * Wraps System.Xml reads and writes so that each call returns a plain result instead of throwing.
 * Documents are built from strings or files with external resolution turned off. Lookups by tag
 * name, index or XPath then return the matching node's inner text or attribute value. The query
 * methods catch their own exceptions and report failure as "", 0 or null, so a missing node, an
 * index past the end, a bad XPath and an empty value all look the same to the caller. Tag-name
 * lookups search the whole document in document order.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace org.quanora.helper
{
    /// <summary>
    /// XmlHelper 的摘要说明。
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// 从XML串中获取XmlDocument对象
        /// </summary>
        /// <param name="xmlStr">xmlStr</param> XML串
        /// <returns>XmlDocument</returns> 
        public static XmlDocument getXmlDocumentFromXmlStr(string xmlStr)
        {
            // Only the empty string returns early. A null string or any parse error goes through
            // the try and also yields null.
            if (xmlStr == "") return null;
            XmlDocument doc = new XmlDocument();
            // With the resolver cleared, DTDs and external entities referenced by the text are not
            // fetched.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xmlStr);
            }
            catch { return null; }
            return doc;
        }
        /// <summary>
        /// 获取Document对应的XML字符串
        /// </summary>
        /// <param name="xml">XmlDocument对象</param>
        /// <returns>string</returns>
        public static string getXmlDocumentString(XmlDocument xml)
        {
            if (xml == null) return "";
            StringBuilder strBuff = new StringBuilder("");
            // The document is written into an in-memory StringWriter, and a failure in Save gives
            // "" rather than a partial string.
            StringWriter strWriter = new StringWriter(strBuff);
            try
            {
                xml.Save(strWriter);
                return strBuff.ToString();
            }
            catch { return ""; }
        }
        /// <summary>
        /// 从文件加载XML
        /// </summary>
        /// <param name="fileName">文件完整路径</param>
        /// <returns>XmlDocument</returns>
        public static XmlDocument loadXmlFromFile(string fileName)
        {
            // fileName must be non-null, because Trim runs before any try block.
            fileName = fileName.Trim();
            string tempFileName = fileName;
            // Candidate paths are tried in this order: the name as given, then the name prefixed
            // by the application base directory, by the base directory plus RelativeSearchPath,
            // and by the base directory plus "bin\". Joining is plain concatenation, so a base of
            // C:\app\ and the name conf.xml give C:\app\conf.xml and C:\app\bin\conf.xml.
            if (!File.Exists(fileName))
            {
                tempFileName = AppDomain.CurrentDomain.BaseDirectory + fileName;
                if (!File.Exists(tempFileName))
                {
                    // RelativeSearchPath can be null, in which case this candidate is the same as
                    // the previous one.
                    string relativeSearchPath = AppDomain.CurrentDomain.RelativeSearchPath;
                    tempFileName = AppDomain.CurrentDomain.BaseDirectory + relativeSearchPath + fileName;
                    if (!File.Exists(tempFileName))
                    {
                        tempFileName = AppDomain.CurrentDomain.BaseDirectory + "bin\\" + fileName;
                        if (!File.Exists(tempFileName))
                        {
                            // If no candidate exists, the trimmed name is kept, Load fails on it,
                            // and the method returns null.
                            tempFileName = fileName;
                        }
                    }
                }
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(tempFileName);
            }
            catch
            {
                return null;
            }
            return doc;
        }
        /// <summary>
        /// 保存Xml到文件中
        /// </summary>
        /// <param name="xml">XmlDocument对象</param>
        /// <param name="fileName">文件完整路径</param>
        /// <returns>bool</returns>
        public static bool saveXmlToFile(XmlDocument xml, string fileName)
        {
            // Returns false for a null document and for any exception from Save, such as a missing
            // directory or denied access; an existing file is overwritten.
            if (xml == null) return false;
            try
            {
                xml.Save(fileName);
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// 根据父节点的名字，和元素项的序号获得节点名字
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="parentNodeName">父节点名称</param>
        /// <param name="itemIndex">元素项的序号</param>
        /// <returns>string</returns>
        public static string getXmlNodeName(XmlDocument xml, string parentNodeName, int itemIndex)
        {
            if (xml == null) return "";
            string nodeName = "";
            try
            {
                // The first element with this tag anywhere in the document is used. ChildNodes
                // counts every child node, including text and comments, so in <p>x<a/></p> index 0
                // is the text node "#text" and index 1 is "a".
                XmlNodeList parentList = xml.GetElementsByTagName(parentNodeName).Item(0).ChildNodes;
                XmlNode node = parentList.Item(itemIndex);
                nodeName = node.Name;
            }
            catch { }
            // A missing parent or an index past the end causes a null dereference inside the try,
            // which leaves "".
            return nodeName;
        }
        /// <summary>
        /// 根据节点名字返回节点的值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="nodeName">节点名字</param>
        /// <returns>string</returns>
        public static string getXmlNodeValue(XmlDocument xml, string nodeName)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList list = xml.GetElementsByTagName(nodeName);
                XmlNode node = list.Item(0);
                // InnerText joins the text of all descendants, so <a>x<b>y</b></a> gives "xy".
                // Only the first matching element is read.
                strValue = node.InnerText;
            }
            catch { }
            return strValue;
        }
        /// <summary>
        /// 根据节点名字返回节点的属性值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="nodeName">节点名字</param>
        /// <param name="attributeName">属性名字</param>
        /// <returns>string</returns>
        public static string getXmlNodeAttributeValue(XmlDocument xml, string nodeName, string attributeName)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList list = xml.GetElementsByTagName(nodeName);
                XmlNode node = list.Item(0);
                // GetNamedItem returns null for a missing attribute, which then throws inside the
                // try, so a missing attribute and an empty one both give "".
                strValue = node.Attributes.GetNamedItem(attributeName).Value;
            }
            catch { }
            return strValue;
        }
        /// <summary>
        /// 根据节点序列和节点名字返回节点的值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="nodeName">节点名字</param>
        /// <param name="itemIndex">节点序列</param>
        /// <returns>string</returns>
        public static string getXmlNodeValue(XmlDocument xml, string nodeName, int itemIndex)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList list = xml.GetElementsByTagName(nodeName);
                // itemIndex is zero-based over all elements with this tag, in document order. Item
                // returns null past the end, which ends in "".
                XmlNode node = list.Item(itemIndex);
                strValue = node.InnerText;
            }
            catch { }
            return strValue;
        }
        /// <summary>
        /// 根据节点序列和节点名字返回节点的属性值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="nodeName">节点名字</param>
        /// <param name="itemIndex">节点序列</param>
        /// <param name="attributeName">属性名字</param>
        /// <returns>string</returns>
        public static string getXmlNodeAttributeValue(XmlDocument xml, string nodeName, int itemIndex, string attributeName)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList list = xml.GetElementsByTagName(nodeName);
                XmlNode node = list.Item(itemIndex);
                strValue = node.Attributes.GetNamedItem(attributeName).Value;
            }
            catch
            { }
            return strValue;
        }
        /// <summary>
        /// 根据XPath获得节点的值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="xpath">XPath字符串</param>
        /// <returns>string</returns>
        public static string getXmlNodeValueByXpath(XmlDocument xml, string xpath)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                // The first node the XPath selects is used. No namespace manager is passed, so
                // prefixed names fail and unprefixed names do not match elements in a default
                // namespace. An invalid XPath throws and is caught.
                XmlNode node = xml.SelectSingleNode(xpath);
                strValue = node.InnerText;
            }
            catch { }
            return strValue;
        }
        /// <summary>
        /// 根据XPath获得节点的属性值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="xpath">XPath字符串</param>
        /// <param name="attributeName">属性名字</param>
        /// <returns>string</returns>
        public static string getXmlNodeAttributeValueByXpath(XmlDocument xml, string xpath, string attributeName)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                XmlNode node = xml.SelectSingleNode(xpath);
                // The node is found by the same rules as above, and a missing attribute gives "".
                strValue = node.Attributes.GetNamedItem(attributeName).Value;
            }
            catch { }
            return strValue;
        }
        /// <summary>
        /// 根据节点名字返回节点集
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="nodeName">节点名字</param>
        /// <returns>XmlNodeList</returns>
        public static XmlNodeList getXmlNodeList(XmlDocument xml, string nodeName)
        {
            if (xml == null) return null;
            XmlNodeList nodeList = null;
            try
            {
                // The returned list is live and reflects later changes to the document. A null
                // document gives null, not an empty list.
                nodeList = xml.GetElementsByTagName(nodeName);
            }
            catch { }
            return nodeList;
        }
        /// <summary>
        /// 根据节点名字返回节点个数
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="nodeName">节点名字</param>
        /// <returns>int</returns>
        public static int getXmlNodeCount(XmlDocument xml, string nodeName)
        {
            if (xml == null) return 0;
            int nodeCount = 0;
            try
            {
                XmlNodeList nodeList = xml.GetElementsByTagName(nodeName);
                // Elements with this tag are counted at any depth.
                nodeCount = nodeList.Count;
            }
            catch { }
            return nodeCount;
        }


        /// <summary>
        /// 根据XPath获得节点的值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="xpath">XPath字符串</param>
        /// <param name="nodeIndex">节点下标</param>
        /// <returns>string</returns>
        public static string getXmlNodeValueByXpath(XmlDocument xml, string xpath, int nodeIndex)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                // nodeIndex is zero-based into everything the XPath selects, in document order.
                XmlNodeList nodeList = xml.SelectNodes(xpath);
                XmlNode node = nodeList.Item(nodeIndex);
                strValue = node.InnerText;
            }
            catch { }
            return strValue;
        }

        /// <summary>
        /// 根据XPath获得节点的属性值
        /// </summary>
        /// <param name="xml">xml文档</param>
        /// <param name="xpath">XPath字符串</param>
        /// <param name="nodeIndex">节点下标</param>
        /// <param name="attributeName">属性名字</param>
        /// <returns>string</returns>
        public static string getXmlNodeAttributeValueByXpath(XmlDocument xml, string xpath, int nodeIndex, string attributeName)
        {
            if (xml == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList nodeList = xml.SelectNodes(xpath);
                XmlNode node = nodeList.Item(nodeIndex);
                strValue = node.Attributes.GetNamedItem(attributeName).Value;
            }
            catch
            { }
            return strValue;
        }

        /// <summary>
        /// 根据XPath获得节点列表
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="xPath">XPath字符串</param>
        /// <returns>XmlNodeList</returns>
        public static XmlNodeList getXmlNodeList(XmlNode node, string xPath)
        {
            if (node == null) return null;
            XmlNodeList xmlNodes = null;
            try
            {
                // The XPath is evaluated with node as the context, so "item" means children of
                // node, while a path starting with "/" still starts at the document root.
                xmlNodes = node.SelectNodes(xPath);
            }
            catch { }
            return xmlNodes;
        }
        /// <summary>
        /// 根据xpath获得节点个数
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="xPath">xpath字符串</param>
        /// <returns>int</returns>
        public static int getXmlNodeCount(XmlNode node, string xPath)
        {
            if (node == null) return 0;
            int nodeCount = 0;
            try
            {
                XmlNodeList nodeList = node.SelectNodes(xPath);
                // An invalid XPath is caught and counts as 0.
                nodeCount = nodeList.Count;
            }
            catch { }
            return nodeCount;
        }
        /// <summary>
        /// 根据XPath获得节点的值
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="xpath">XPath字符串</param>
        /// <param name="nodeIndex">节点下标</param>
        /// <returns>string</returns>
        public static string getXmlNodeValueByXpath(XmlNode node, string xpath, int nodeIndex)
        {
            if (node == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList nodeList = node.SelectNodes(xpath);
                XmlNode xmlNode = nodeList.Item(nodeIndex);
                strValue = xmlNode.InnerText;
            }
            catch { }
            return strValue;
        }
        /// <summary>
        /// 根据XPath获得节点的属性值
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="xpath">XPath字符串</param>
        /// <param name="nodeIndex">节点下标</param>
        /// <param name="attributeName">属性名字</param>
        /// <returns>string</returns>
        public static string getXmlNodeAttributeValueByXpath(XmlNode node, string xpath, int nodeIndex, string attributeName)
        {
            if (node == null) return "";
            string strValue = "";
            try
            {
                XmlNodeList nodeList = node.SelectNodes(xpath);
                XmlNode xmlNode = nodeList.Item(nodeIndex);
                strValue = xmlNode.Attributes.GetNamedItem(attributeName).Value;
            }
            catch
            { }
            return strValue;
        }
    }
}
