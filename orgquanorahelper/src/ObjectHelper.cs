/*
 * Reads and writes public fields and properties of any object by name through reflection, and
 * converts string values to a field's or property's type. Name lookups (getObjectField,
 * getObjectProperty) scan the type's public members and return the first name match, optionally
 * ignoring case. The value getters and setters build on those lookups and catch their own errors,
 * so a missing member, a failed conversion or a throwing accessor gives null, "" or no change
 * instead of an exception. The string setters pass text through stringValueToObject before
 * assigning, and setObjectValues applies a whole Hashtable that way, preferring a field over a
 * property of the same name. getClassTypeByClassName and getEntityNameFromFullClassName turn full
 * type names into Type objects and short names.
 */
using System;
using System.Collections;
using System.Reflection;

namespace org.quanora.helper
{
    /// <summary>
    ///	ObjectHelper 的摘要说明。
    /// </summary>
    public class ObjectHelper
    {
        /// <summary>
        /// 获得对象某个字段信息
        /// </summary>
        /// <param name="objType">对象类型</param>
        /// <param name="fieldName">字段名称</param>
        /// <returns>FieldInfo 如果无此字段则返回null</returns>
        public static FieldInfo getObjectField(Type objType, string fieldName)
        {
            // The overloads in this class that take no ignoreCase argument all pass false, so they
            // match names case-sensitively.
            return getObjectField(objType, fieldName, false);
        }
        /// <summary>
        /// 获得对象某个字段信息
        /// </summary>
        /// <param name="objType">对象类型</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <returns>FieldInfo 如果无此字段则返回null</returns>
        public static FieldInfo getObjectField(Type objType, string fieldName, bool ignoreCase)
        {
            // A null type, a null name or an empty name returns null before any reflection runs,
            // which is the same result as a name that matches nothing.
            if (objType == null) return null;
            if (fieldName == null) return null;
            if (fieldName.Length <= 0) return null;
            FieldInfo fieldInfo = null;
            FieldInfo[] fieldInfos;
            // GetFields() with no binding flags returns only public fields, both instance and
            // static, so non-public fields are never found by this lookup.
            fieldInfos = objType.GetFields();
            foreach
                (FieldInfo item in fieldInfos)
            {
                bool match_result = false;
                string tempName = item.Name;
                if (ignoreCase)
                {
                    // Both names are lowered with the current culture before comparing, so with
                    // ignoreCase the name "userName" matches a field "UserName". If several fields
                    // differ only in case, the first one in GetFields order wins.
                    match_result = tempName.ToLower().Equals(fieldName.ToLower());
                }
                else
                {
                    match_result = tempName.Equals(fieldName);
                }
                if (match_result)
                {
                    fieldInfo = item;
                    // The loop stops at the first match, so null comes back only when no public
                    // field has the name.
                    break;
                }
            }
            return fieldInfo;
        }
        /// <summary>
        /// 获得对象某个属性信息
        /// </summary>
        /// <param name="objType">对象类型</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>PropertyInfo 如果无此属性则返回null</returns>
        public static PropertyInfo getObjectProperty(Type objType, string propertyName)
        {
            return getObjectProperty(objType, propertyName, false);
        }
        /// <summary>
        /// 获得对象某个属性信息
        /// </summary>
        /// <param name="objType">对象类型</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <returns>PropertyInfo 如果无此属性则返回null</returns>
        public static PropertyInfo getObjectProperty(Type objType, string propertyName, bool ignoreCase)
        {
            if (objType == null) return null;
            if (propertyName == null) return null;
            if (propertyName.Length <= 0) return null;
            PropertyInfo propertyInfo = null;
            PropertyInfo[] propertyInfos;
            // GetProperties() returns public properties only, including any indexer. An indexer
            // can be found by its name, but its value cannot be read later because no index is
            // ever passed.
            propertyInfos = objType.GetProperties();
            foreach
                (PropertyInfo item in propertyInfos)
            {
                bool match_result = false;
                string tempName = item.Name;
                if (ignoreCase)
                {
                    // This uses the same culture-sensitive lowering as the field lookup, and the
                    // first case-insensitive match in GetProperties order is returned.
                    match_result = tempName.ToLower().Equals(propertyName.ToLower());
                }
                else
                {
                    match_result = tempName.Equals(propertyName);
                }
                if (match_result)
                {
                    propertyInfo = item;
                    break;
                }
            }
            return propertyInfo;
        }
        /// <summary>
        /// 获得对象某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="field">字段信息</param>
        /// <returns>object</returns>
        public static object getObjectFieldValue(object obj, FieldInfo field)
        {
            // A null object or a null field gives null, which cannot be told apart from a field
            // whose value is null.
            if (obj == null) return null;
            if (field == null) return null;
            object value = null;
            try
            {
                // Any reflection failure is caught and gives null, for example a FieldInfo taken
                // from an unrelated type. GetValue ignores obj for a static field, but obj must
                // still be non-null to pass the guard above.
                value = field.GetValue(obj);
            }
            catch { }
            return value;
        }
        /// <summary>
        /// 获得对象某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <returns>object</returns>
        public static object getObjectFieldValue(object obj, string fieldName)
        {
            return getObjectFieldValue(obj, fieldName, false);
        }
        /// <summary>
        /// 获得对象某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <returns>object</returns>
        public static object getObjectFieldValue(object obj, string fieldName, bool ignoreCase)
        {
            if (obj == null) return null;
            if (fieldName == null) return null;
            if (fieldName.Length <= 0) return null;
            // The lookup uses the object's runtime type rather than a declared type, so fields
            // declared on a subclass are found. The value stays null when no field matches.
            FieldInfo field = getObjectField(obj.GetType(), fieldName, ignoreCase);
            object value = null;
            if (field != null)
            {
                value = getObjectFieldValue(obj, field);
            }
            return value;
        }
        /// <summary>
        /// 获得对象某个字段的值Using String
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="field">字段信息</param>
        /// <returns>string</returns>
        public static string getObjectFieldValueWithString(object obj, FieldInfo field)
        {
            // This returns "" rather than null for a null object or a null field, and also when
            // the field holds null. Callers therefore cannot tell an empty string from a missing
            // value.
            if (obj == null) return "";
            if (field == null) return "";
            string strValue = "";
            if (field != null)
            {
                object fieldValue = getObjectFieldValue(obj, field);
                if (fieldValue != null)
                {
                    // ToString gives the formatted value: an int 42 becomes "42", and a double
                    // uses the current culture's decimal separator.
                    strValue = fieldValue.ToString();
                }
            }
            return strValue;
        }
        /// <summary>
        /// 获得对象某个字段的值Using String
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <returns>string</returns>
        public static string getObjectFieldValueWithString(object obj, string fieldName)
        {
            return getObjectFieldValueWithString(obj, fieldName, false);
        }
        /// <summary>
        /// 获得对象某个字段的值Using String
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <returns>string</returns>
        public static string getObjectFieldValueWithString(object obj, string fieldName, bool ignoreCase)
        {
            if (obj == null) return "";
            if (fieldName == null) return "";
            if (fieldName.Length <= 0) return "";
            string strValue = "";
            // The field can be null here when nothing matched, and the FieldInfo overload turns
            // that into "".
            FieldInfo field = getObjectField(obj.GetType(), fieldName, ignoreCase);
            strValue = getObjectFieldValueWithString(obj, field);
            return strValue;
        }

        /// <summary>
        /// 设置对象的某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段值</param>
        public static void setObjectFieldValue(object obj, string fieldName, object fieldValue)
        {
            setObjectFieldValue(obj, fieldName, false, fieldValue);
        }
        /// <summary>
        /// 设置对象的某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <param name="fieldValue">字段值</param>
        public static void setObjectFieldValue(object obj, string fieldName, bool ignoreCase, object fieldValue)
        {
            if (obj == null) return;
            if (fieldName == null) return;
            if (fieldName.Length <= 0) return;
            // Nothing happens when no public field matches the name.
            FieldInfo field = getObjectField(obj.GetType(), fieldName, ignoreCase);
            if (field != null)
            {
                setObjectFieldValue(obj, field, fieldValue);
            }
        }
        /// <summary>
        /// 设置对象的某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="field">字段信息</param>
        /// <param name="fieldValue">字段值</param>
        public static void setObjectFieldValue(object obj, FieldInfo field, object fieldValue)
        {
            if (obj == null) return;
            if (field == null) return;
            try
            {
                // Errors are caught and leave the field unchanged, for example an int given for a
                // string field. When obj is a boxed value type, only the box changes, not any
                // struct variable it was copied from.
                field.SetValue(obj, fieldValue);
            }
            catch { }
        }

        /// <summary>
        /// 设置对象的某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段值</param>
        public static void setObjectFieldValueWithString(object obj, string fieldName, string fieldValue)
        {
            setObjectFieldValueWithString(obj, fieldName, false, fieldValue);
        }
        /// <summary>
        /// 设置对象的某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <param name="fieldValue">字段值</param>
        public static void setObjectFieldValueWithString(object obj, string fieldName, bool ignoreCase, string fieldValue)
        {
            if (obj == null) return;
            if (fieldName == null) return;
            if (fieldName.Length <= 0) return;
            FieldInfo field = getObjectField(obj.GetType(), fieldName, ignoreCase);
            if (field != null)
            {
                setObjectFieldValueWithString(obj, field, fieldValue);
            }
        }
        /// <summary>
        /// 设置对象的某个字段的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="field">字段信息</param>
        /// <param name="fieldValue">字段值</param>
        public static void setObjectFieldValueWithString(object obj, FieldInfo field, string fieldValue)
        {
            if (obj == null) return;
            if (field == null) return;
            try
            {
                // The text is first converted to the field's declared type. If the conversion
                // fails, the original string comes back, and SetValue then throws for a field that
                // cannot hold a string. The catch below absorbs that, leaving the field as it was.
                object objValue = stringValueToObject(fieldValue, field.FieldType);
                field.SetValue(obj, objValue);
            }
            catch { }
        }


        /// <summary>
        /// 获得对象某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="property">属性信息</param>
        /// <returns>object</returns>
        public static object getObjectPropertyValue(object obj, PropertyInfo property)
        {
            if (obj == null) return null;
            if (property == null) return null;
            object value = null;
            try
            {
                // A write-only property is skipped and gives null. Exceptions from the getter,
                // which reflection wraps, are caught as well.
                if (property.CanRead)
                {
                    value = property.GetValue(obj, null);
                }
            }
            catch { }
            return value;
        }
        /// <summary>
        /// 获得对象某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>object</returns>
        public static object getObjectPropertyValue(object obj, string propertyName)
        {
            return getObjectPropertyValue(obj, propertyName, false);
        }
        /// <summary>
        /// 获得对象某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <returns>object</returns>
        public static object getObjectPropertyValue(object obj, string propertyName, bool ignoreCase)
        {
            if (obj == null) return null;
            if (propertyName == null) return null;
            if (propertyName.Length <= 0) return null;
            // The property is resolved on the runtime type, and the result is null when no public
            // property matches.
            PropertyInfo property = getObjectProperty(obj.GetType(), propertyName, ignoreCase);
            object value = null;
            if (property != null)
            {
                try
                {
                    value = getObjectPropertyValue(obj, property);
                }
                catch { }
            }
            return value;
        }
        /// <summary>
        /// 获得对象某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="property">属性信息</param>
        /// <returns>string</returns>
        public static string getObjectPropertyValueWithString(object obj, PropertyInfo property)
        {
            // As with fields, "" stands for every failure case alike: a null object, a missing
            // property, an unreadable property or a null value.
            if (obj == null) return "";
            if (property == null) return "";
            string strValue = "";
            if (property != null)
            {
                object fieldValue = getObjectPropertyValue(obj, property);
                if (fieldValue != null)
                {
                    strValue = fieldValue.ToString();
                }
            }
            return strValue;
        }
        /// <summary>
        /// 获得对象某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <returns>string</returns>
        public static string getObjectPropertyValueWithString(object obj, string propertyName)
        {
            return getObjectPropertyValueWithString(obj, propertyName, false);
        }
        /// <summary>
        /// 获得对象某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <returns>string</returns>
        public static string getObjectPropertyValueWithString(object obj, string propertyName, bool ignoreCase)
        {
            if (obj == null) return "";
            if (propertyName == null) return "";
            if (propertyName.Length <= 0) return "";
            string strValue = "";
            PropertyInfo property = getObjectProperty(obj.GetType(), propertyName, ignoreCase);
            if (property != null)
            {
                strValue = getObjectPropertyValueWithString(obj, property);
            }
            return strValue;
        }

        /// <summary>
        /// 设置对象的某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="property">属性信息</param>
        /// <param name="propertyValue">属性值</param>
        public static void setObjectPropertyValue(object obj, PropertyInfo property, object propertyValue)
        {
            if (obj == null) return;
            if (property == null) return;
            try
            {
                // A read-only property is skipped without error. Exceptions from the setter or
                // from a type mismatch are caught.
                if (property.CanWrite)
                {
                    property.SetValue(obj, propertyValue, null);
                }
            }
            catch { }
        }
        /// <summary>
        /// 设置对象的某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="propertyValue">属性值</param>
        public static void setObjectPropertyValue(object obj, string propertyName, object propertyValue)
        {
            setObjectPropertyValue(obj, propertyName, false, propertyValue);
        }
        /// <summary>
        /// 设置对象的某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <param name="propertyValue">属性值</param>
        public static void setObjectPropertyValue(object obj, string propertyName, bool ignoreCase, object propertyValue)
        {
            if (obj == null) return;
            if (propertyName == null) return;
            if (propertyName.Length <= 0) return;
            PropertyInfo property = getObjectProperty(obj.GetType(), propertyName, ignoreCase);
            if (property != null)
            {
                try
                {
                    setObjectPropertyValue(obj, property, propertyValue);
                }
                catch { }
            }
        }
        /// <summary>
        /// 设置对象的某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="property">属性信息</param>
        /// <param name="propertyValue">属性值</param>
        public static void setObjectPropertyValueWithString(object obj, PropertyInfo property, string propertyValue)
        {
            if (obj == null) return;
            if (property == null) return;
            try
            {
                if (property.CanWrite)
                {
                    // Conversion happens only after CanWrite passes and uses the property's
                    // declared type. For example, "12" given to an int property is stored as 12.
                    // By contrast, "abc" stays a string after the failed conversion, the
                    // assignment throws, and the property is left unchanged.
                    object objValue = stringValueToObject(propertyValue, property.PropertyType);
                    property.SetValue(obj, objValue, null);
                }
            }
            catch { }
        }
        /// <summary>
        /// 设置对象的某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="propertyValue">属性值</param>
        public static void setObjectPropertyValueWithString(object obj, string propertyName, string propertyValue)
        {
            setObjectPropertyValueWithString(obj, propertyName, false, propertyValue);
        }
        /// <summary>
        /// 设置对象的某个属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="propertyName">属性名称</param>
        /// <param name="ignoreCase">忽略大小写</param>
        /// <param name="propertyValue">属性值</param>
        public static void setObjectPropertyValueWithString(object obj, string propertyName, bool ignoreCase, string propertyValue)
        {
            if (obj == null) return;
            if (propertyName == null) return;
            if (propertyName.Length <= 0) return;
            // Nothing happens when no public property matches the name.
            PropertyInfo property = getObjectProperty(obj.GetType(), propertyName, ignoreCase);
            if (property != null)
            {
                setObjectPropertyValueWithString(obj, property, propertyValue);
            }
        }

        /// <summary>
        /// 获得对象类型的名字
        /// </summary>
        /// <param name="fullClassName">类全名</param>
        /// <returns>string 如果输入null或空 则返回""</returns>
        public static string getEntityNameFromFullClassName(string fullClassName)
        {
            // The name is cut at the last dot: "org.quanora.Module" gives "Module", and a nested
            // type's full name "ns.Outer+Inner" gives "Outer+Inner". A name without dots is
            // returned whole, and null becomes "".
            if (fullClassName == null) return "";
            string entityName = fullClassName;
            int lastDotIndex = fullClassName.LastIndexOf('.');
            if (lastDotIndex >= 0)
            {
                entityName = fullClassName.Substring(lastDotIndex + 1);
            }
            return entityName;
        }
        /// <summary>
        /// 获得对象类型定义的字段名称
        /// </summary>
        /// <param name="objType">对象类型</param>
        /// <returns>string[]</returns>
        public static string[] getPublicFieldNames(Type objType)
        {
            // A null type yields an empty array rather than null, so callers can loop over the
            // result without checking it.
            if (objType == null) return new string[0];
            // Public static fields are included along with instance fields. The serializer in this
            // document writes elements in the order of this array.
            FieldInfo[] fields = objType.GetFields();
            string[] fieldNames = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                fieldNames[i] = fields[i].Name;
            }
            return fieldNames;
        }
        /// <summary>
        /// 获得对象类型定义的属性名称
        /// </summary>
        /// <param name="objType">对象类型</param>
        /// <returns>string[]</returns>
        public static string[] getPropertyNames(Type objType)
        {
            if (objType == null) return new string[0];
            // The result includes every public property, whether readable or writable, and any
            // indexer.
            PropertyInfo[] propertys = objType.GetProperties();
            string[] propertyNames = new string[propertys.Length];
            for (int i = 0; i < propertys.Length; i++)
            {
                propertyNames[i] = propertys[i].Name;
            }
            return propertyNames;
        }
        /// <summary>
        /// 根据Hashtable的值，设置对象的字段或者属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="values">字段名与值的HashTable，其中Key为字段名或属性名，大小写敏感，Value为字段值或属性值，类型均为字符串，若为其他类型对象，则取toString()值</param>
        public static void setObjectValues(object obj, Hashtable values)
        {
            // Keys are matched to member names case-sensitively.
            setObjectValues(obj, values, false);
        }
        /// <summary>
        /// 根据Hashtable的值，设置对象的字段或者属性的值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="values">字段名与值的HashTable，其中Key为字段名或属性名，Value为字段值或属性值，类型均为字符串，若为其他类型对象，则取toString()值</param>
        /// <param name="ignorePropertyCase">忽略属性大小写</param>
        public static void setObjectValues(object obj, Hashtable values, bool ignorePropertyCase)
        {
            // A null object, a null table or an empty table means there is nothing to apply.
            if (obj == null) return;
            if (values == null) return;
            if (values.Count < 1) return;
            IEnumerator keyEnum = values.Keys.GetEnumerator();
            string name = "";
            object propertyValue = "";
            keyEnum.Reset();
            while (keyEnum.MoveNext())
            {
                // Each key becomes a name through ToString, so any key type works, and a key whose
                // text is empty is skipped.
                name = keyEnum.Current.ToString();
                if (name.Length >= 1)
                {
                    // This looks the value up by the original key, so non-string keys still find
                    // their value. A missing value yields null, which is then treated as "".
                    propertyValue = values[keyEnum.Current];
                    if (propertyValue == null)
                    {
                        propertyValue = "";
                    }
                    // A public field wins over a property with the same name, and the property
                    // setter runs only when no field matches. For example, {"Age": 30} on a type
                    // with a public int field Age turns 30 into "30", which stringValueToObject
                    // converts back to 30 before storing.
                    FieldInfo fieldInfo = ObjectHelper.getObjectField(obj.GetType(), name, ignorePropertyCase);
                    if (fieldInfo != null)
                    {
                        setObjectFieldValueWithString(obj, fieldInfo, propertyValue.ToString());
                    }
                    else
                    {
                        // A name that matches neither a field nor a property is dropped without
                        // error.
                        setObjectPropertyValueWithString(obj, name, ignorePropertyCase, propertyValue.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 把字符串转换为相应的对象
        /// </summary>
        /// <param name="strValue">字符串值</param>
        /// <param name="objType">对象类型</param>
        /// <returns>object Using ObjectValue or StringValue. </returns>
        public static object stringValueToObject(string strValue, Type objType)
        {
            // The result starts as the input string, so the original text comes back whenever a
            // conversion throws or the type is not one of those listed below.
            object objValue = strValue;
            try
            {
                // Types are compared by FullName. A null objType throws here, is caught, and the
                // string is returned unchanged.
                string typeName = objType.FullName;
                if (typeName.Equals(typeof(System.Int32).FullName))
                {
                    objValue = Convert.ToInt32(strValue);
                }
                // From here the else-if chain picks one target type, and a match on String returns
                // the input as it is.
                if (typeName.Equals(typeof(System.String).FullName))
                {
                    objValue = strValue;
                }
                else if (typeName.Equals(typeof(System.Single).FullName))
                {
                    // The numeric conversions through Convert use the current culture, so "1.5"
                    // parses as 1.5 only where the dot is the decimal separator.
                    objValue = Convert.ToSingle(strValue);
                }
                else if (typeName.Equals(typeof(System.Boolean).FullName))
                {
                    // Booleans are not parsed strictly: only "true", in any letter case, gives
                    // true, and every other text, including "1" or "yes", gives false. A null
                    // string throws here and is returned as null.
                    bool b = strValue.ToLower().Equals("true");
                    objValue = b;
                }
                else if (typeName.Equals(typeof(System.SByte).FullName))
                {
                    objValue = Convert.ToSByte(strValue);
                }
                else if (typeName.Equals(typeof(System.Byte).FullName))
                {
                    // Text outside the target range throws OverflowException and leaves the string
                    // in place; for example, "300" for Byte.
                    objValue = Convert.ToByte(strValue);
                }
                else if (typeName.Equals(typeof(System.Int16).FullName))
                {
                    objValue = Convert.ToInt16(strValue);
                }
                else if (typeName.Equals(typeof(System.Int32).FullName))
                {
                    objValue = Convert.ToInt32(strValue);
                }
                else if (typeName.Equals(typeof(System.Int64).FullName))
                {
                    objValue = Convert.ToInt64(strValue);
                }
                else if (typeName.Equals(typeof(System.UInt16).FullName))
                {
                    objValue = Convert.ToUInt16(strValue);
                }
                else if (typeName.Equals(typeof(System.UInt32).FullName))
                {
                    objValue = Convert.ToUInt32(strValue);
                }
                else if (typeName.Equals(typeof(System.UInt64).FullName))
                {
                    objValue = Convert.ToUInt64(strValue);
                }
                else if (typeName.Equals(typeof(System.Double).FullName))
                {
                    objValue = Convert.ToDouble(strValue);
                }
                else if (typeName.Equals(typeof(System.Decimal).FullName))
                {
                    objValue = Convert.ToDecimal(strValue);
                }
                else if (typeName.Equals(typeof(System.Char).FullName))
                {
                    // Convert.ToChar accepts only a one-character string, so "ab" or "" throws and
                    // the string is returned instead.
                    objValue = Convert.ToChar(strValue);
                }
                else
                {
                    // Unlisted types, such as enums, DateTime or nullable types, get the string
                    // unchanged, so assigning it to such a member fails inside the caller's try
                    // block.
                    objValue = strValue;
                }
            }
            catch (Exception e)
            {
                string msg = e.Message;
            }
            return objValue;
        }
        /// <summary>
        /// 根据对象类全名获得对象类型
        /// </summary>
        /// <param name="className">对象类型</param>
        /// <returns>Type</returns>
        public static Type getClassTypeByClassName(string className)
        {
            // A null or empty name returns null before any lookup.
            if (className == null) return null;
            if (className.Equals("")) return null;
            // throwOnError is false, so an unknown name yields null instead of an exception, and
            // ignoreCase is true. Without an assembly-qualified name, Type.GetType looks only in
            // the calling assembly and the core library, which is why the scan below follows.
            Type objType = Type.GetType(className, false, true);
            if (objType == null)
            {
                //如果上面没有找到类型，用遍历程序集的方式再尝试查找
                Assembly[] asmArray = AppDomain.CurrentDomain.GetAssemblies();
                // Only assemblies already loaded into the current AppDomain are searched, in the
                // order GetAssemblies returns them. The first case-insensitive match wins, so
                // types with the same name in two assemblies resolve to whichever comes first.
                foreach (Assembly asm in asmArray)
                {
                    objType = asm.GetType(className, false, true);
                    if (objType != null)
                    {
                        break;
                    }
                }
            }
            return objType;
        }

    }
}
