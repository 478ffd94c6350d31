/*
 * Serialises objects to a small XML format and back. objectToXml and objectsToXml write a utf-8
 * declaration and a class root holding one element per object. Each element is named by the type's
 * short name and holds one child per public field, followed by one per public property whose name
 * differs from every field. xmlToObjects and xmlToObject parse such text with XmlHelper and find
 * elements named like the requested type's short name. They then create an instance with its
 * parameterless constructor and fill it through ObjectHelper's string setters. A member
 * round-trips only when its type is one that stringValueToObject converts back from ToString text.
 */
using System;
using System.Xml;
using System.Text;
using System.Reflection;

namespace org.quanora.helper
{
    ///<summary>
    /// XmlObjectHelper 的摘要说明。
    /// XML串到对象，对象到XML串。
    /// XML串格式：
    /// <?xml version="1.0" encoding="utf-8"?>
    ///   <class>
    ///       <ModuleName>Admin_Module_Organiza</ModuleName>
    ///       </class>
    /// </summary>
    /// 
    public class XmlObjectHelper
    {
        //XML文档头
        private static string xmlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?><class>";
        //XML文档尾
        private static string xmlFooter = "</class>";

        //*************XML串 -> Object对象************
        
        /// <summary>
        /// 根据xml串和类型创建对象数组
        /// </summary>
        /// <param name="xml">xml</param>
        /// <param name="type">类型</param>
        /// <returns>object[]</returns>
        public static object[] xmlToObjects(string xml, Type type)
        {
            // xml must be non-null because Equals is called on it. An empty string, a null type or
            // unparsable text returns an empty array, not null.
            object[] objs = new object[0];
            if (xml.Equals("")) return objs;
            if (type == null) return objs;
            XmlDocument doc = XmlHelper.getXmlDocumentFromXmlStr(xml);
            if (doc == null) return objs;
            string fullClassName = type.FullName;
            string objName = ObjectHelper.getEntityNameFromFullClassName(fullClassName);
            // Tags are matched by exact, case-sensitive name at any depth, in document order. For
            // type ns.Module, each <Module> element becomes one array entry, whatever its parent
            // is.
            XmlNodeList nodeList = doc.GetElementsByTagName(objName);
            int count = nodeList.Count;
            objs = new object[count];
            for (int i = 0; i < count; i++)
            {
                // An entry is null when the type cannot be instantiated.
                objs[i] = getObjectFromXmlNode(type, nodeList.Item(i));
            }
            return objs;
        }
        /// <summary>
        /// 根据xml串和类型创建对象
        /// </summary>
        /// <param name="xml">xml</param>
        /// <param name="type">类型</param>
        /// <returns>object</returns>
        public static object xmlToObject(string xml, Type type)
        {
            if (xml.Equals("")) return null;
            if (type == null) return null;
            XmlDocument doc = XmlHelper.getXmlDocumentFromXmlStr(xml);
            if (doc == null) return null;
            string fullClassName = type.FullName;
            string objName = ObjectHelper.getEntityNameFromFullClassName(fullClassName);
            XmlNodeList nodeList = doc.GetElementsByTagName(objName);
            // Only the first matching element is used, and null comes back when there is none.
            XmlNode node = nodeList.Item(0);
            if (node == null) return null;
            return getObjectFromXmlNode(type, node);
        }
        /// <summary>
        /// 从xmlNode中创建对象
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="node">节点</param>
        /// <returns>object</returns>
        private static object getObjectFromXmlNode(Type type, XmlNode node)
        {
            object obj = null;
            try
            {
                // The type needs a public parameterless constructor, or must be a value type;
                // otherwise creation throws, is caught, and null is returned.
                obj = Activator.CreateInstance(type);
            }
            catch { }
            if (obj == null) return null;
            try
            {
                string nodeName;
                string nodeValue;
                int count = node.ChildNodes.Count;
                for (int i = 0; i < count; i++)
                {
                    XmlNode tempNode = node.ChildNodes.Item(i);
                    // Text children of the object element are skipped, and every other child is
                    // treated as one member.
                    if (tempNode.NodeType != XmlNodeType.Text)
                    {
                        nodeName = tempNode.Name;
                        // The value is the first child's Value, so <Age>5</Age> gives "5", while
                        // <Age/> has no child and gives "". The parser has already decoded
                        // entities, which reverses the escaping done on output.
                        try { nodeValue = tempNode.ChildNodes.Item(0).Value; }
                        catch { nodeValue = ""; }
                        // Member names match case-insensitively. A field is preferred, otherwise
                        // the property of that name is set, and unknown names are ignored.
                        FieldInfo field = ObjectHelper.getObjectField(type, nodeName, true);
                        if (field != null)
                        {
                            ObjectHelper.setObjectFieldValueWithString(obj, field, nodeValue);
                        }
                        else
                        {
                            ObjectHelper.setObjectPropertyValueWithString(obj, nodeName, true, nodeValue);
                        }
                    }
                }
            }
            catch { }
            return obj;
        }


        //*************Object对象 -> XML串*********************

        /// <summary>
        /// 一个对象转为XML字符串
        /// </summary>
        /// <param name="obj">一个对象</param>
        /// <returns>string xml字符串</returns>
        public static string objectToXml(object obj)
        {
            // A null object gives "" rather than an empty root. For example, ns.Module with field
            // ModuleName = "A" yields the header, then
            // <Module><ModuleName>A</ModuleName></Module>, then </class>.
            if (obj == null) return "";
            StringBuilder sb = new StringBuilder("");
            //XML文档头部声明
            sb.Append(XmlObjectHelper.xmlHeader);
            {
                string xmlStr = getObjectBodyXml(obj);
                sb.Append(xmlStr);
            }
            //XML文档尾部声明
            sb.Append(XmlObjectHelper.xmlFooter);
            return sb.ToString();
        }
        /// <summary>
        /// 一个对象数组转为XML字符串
        /// </summary>
        /// <param name="objs">对象数组</param>
        /// <returns>string xml字符串</returns>
        public static string objectsToXml(object[] objs)
        {
            if (objs == null) return "";
            // A null or empty array gives "" with no root element.
            if (objs.Length <= 0) return "";
            StringBuilder sb = new StringBuilder("");
            //XML文档头部声明
            sb.Append(XmlObjectHelper.xmlHeader);
            {
                string xmlStr;
                for (int i = 0; i < objs.Length; i++)
                {
                    // Null entries add nothing, so reading back can produce fewer objects. Entries
                    // of different types get different tags, and xmlToObjects reads only one
                    // type's tag.
                    xmlStr = getObjectBodyXml(objs[i]);
                    sb.Append(xmlStr);
                }
            }
            //XML文档尾部声明
            sb.Append(XmlObjectHelper.xmlFooter);
            return sb.ToString();
        }
        /// <summary>
        /// 获取一个对象的XML主体部分
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>string</returns>
        private static string getObjectBodyXml(object obj)
        {
            if (obj == null) return "";
            string fullClassName = obj.GetType().FullName;
            string objName = ObjectHelper.getEntityNameFromFullClassName(fullClassName);
            StringBuilder sb = new StringBuilder("");
            //打开表达式的标签
            sb.Append("<" + objName + ">");
            //创建表达式的字段元素
            string fdName;
            string fdValue;
            string elementXml;
            // Fields come first, in GetFields order, and each name is used as a tag without
            // escaping.
            string[] publicFieldNames = ObjectHelper.getPublicFieldNames(obj.GetType());
            for (int i = 0; i < publicFieldNames.Length; i++)
            {
                fdName = publicFieldNames[i];
                // ToString formats with the current culture, which matches the parsing in
                // stringValueToObject only when both run under the same culture.
                fdValue = ObjectHelper.getObjectFieldValueWithString(obj, fdName, true);
                // Empty and null values both produce a self-closing tag, which reads back as "",
                // so a null string member comes back as an empty string.
                if (!fdValue.Equals(""))
                {
                    // The value is written with XML special characters escaped.
                    elementXml = "<" + fdName + ">" + System.Security.SecurityElement.Escape(fdValue) + "</" + fdName + ">";
                }
                else
                {
                    elementXml = "<" + fdName + "/>";
                }
                sb.Append(elementXml);
            }
            //取得属性对应的元素
            string proName;
            string[] proNames = ObjectHelper.getPropertyNames(obj.GetType());
            foreach (string item in proNames)
            {
                proName = item;
                // A property whose name equals a field name, ignoring case, is skipped, so each
                // element name appears once.
                if (!isStringInStringArray(proName, publicFieldNames, true))
                {
                    // Unreadable or throwing properties yield "" here and are written as empty
                    // tags.
                    fdValue = ObjectHelper.getObjectPropertyValueWithString(obj, proName, true);
                    if (!fdValue.Equals(""))
                    {
                        elementXml = "<" + proName + ">" + System.Security.SecurityElement.Escape(fdValue) + "</" + proName + ">";
                    }
                    else
                    {
                        elementXml = "<" + proName + "/>";
                    }
                    sb.Append(elementXml);
                }
            }
            //关闭对象的标签
            sb.Append("</" + objName + ">");
            return sb.ToString();
        }
        /// <summary>
        /// 判断一个字符串是否在一个字符串数组中
        /// </summary>
        /// <param name="str">一个字符串</param>
        /// <param name="strArray">字符串数组</param>
        /// <param name="ignoreCase">字面值忽略大小写</param>
        /// <returns>bool 如果在数组中则返回true</returns>
        private static bool isStringInStringArray(string str, string[] strArray, bool ignoreCase)
        {
            // A null or empty str, or a null array, counts as not found.
            if (str == null) return false;
            if (strArray == null) return false;
            if (str.Length < 1) return false;
            bool isInList = false;
            for (int i = 0; i < strArray.Length; i++)
            {
                bool isEquals = false;
                if (ignoreCase)
                {
                    // The case-insensitive comparison lowers both sides with the current culture.
                    isEquals = str.ToLower().Equals(strArray[i].ToLower());
                }
                else
                {
                    isEquals = str.Equals(strArray[i]);
                }
                if (isEquals)
                {
                    isInList = true;
                    break;
                }
            }
            return isInList;
        }
    }
}
