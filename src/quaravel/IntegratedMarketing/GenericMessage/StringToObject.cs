using System;
using System.Reflection;

namespace quaravel.IntegratedMarketing.GenericMessage
{
    /// <summary>
    /// 把消息中的文本还原为对象
    /// </summary>
    public static class StringToObject
    {
        /// <summary>
        /// 根据类型全名把MessageBase.ToBytes写入的文本还原为对象
        /// </summary>
        /// <param name="sTypeFullName">类型全名,"null"表示空对象</param>
        /// <param name="sValue">该对象ToString()的结果</param>
        /// <returns></returns>
        public static object GetObject(string sTypeFullName, string sValue)
        {
            if (sTypeFullName == "null")
            {
                return null;
            }
            Type oType = Type.GetType(sTypeFullName, true);
            if (oType == typeof(Guid))
            {
                return new Guid(sValue);
            }
            // The message classes turn their text back through their own static FromString.
            MethodInfo oFromString = oType.GetMethod("FromString", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);
            if (oFromString != null)
            {
                return oFromString.Invoke(null, new object[] { sValue });
            }
            return Convert.ChangeType(sValue, oType);
        }
    }
}
