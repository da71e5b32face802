/*
 * Wraps one object and describes it by reflection. GetDescription reads a DescriptionAttribute
 * from an enum member or from the object's type, and ToString lists its public instance
 * properties. A null object gives an empty string from both.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 输出对象的详细信息
    /// </summary>
    public class ObjectDetailOutput
    {
        private readonly object _obj;

        public ObjectDetailOutput(object obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// 获取对象(枚举值或类型)的Description特性，没有则返回名称
        /// </summary>
        public string GetDescription()
        {
            if (_obj == null)
            {
                return string.Empty;
            }
            var type = _obj.GetType();
            // For an enum, the attribute is read from the field named by the value, so Color.Red
            // looks up "Red". A combined flags value such as "A, B" finds no field, so its text is
            // returned.
            MemberInfo member = type.IsEnum ? (MemberInfo)type.GetField(_obj.ToString()) : type;
            var attr = member == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(member, typeof(DescriptionAttribute));
            return attr != null ? attr.Description : _obj.ToString();
        }

        /// <summary>
        /// 输出对象的所有公共属性，每行一个：名称: 值
        /// </summary>
        public override string ToString()
        {
            if (_obj == null)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            foreach (var property in _obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue needs index arguments for them.
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                // A null property value prints nothing after the colon, and a getter that throws
                // makes the whole call throw.
                sb.AppendLine(property.Name + ": " + property.GetValue(_obj, null));
            }
            return sb.ToString();
        }
    }
}
