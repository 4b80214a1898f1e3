/*
 * Returns display text for an enum value: the first DescriptionAttribute on its field, or its name
 * when no such attribute is present.
 */
namespace ralnoDex.Core.Util
{
    using System;     
    using System.ComponentModel;    
    using System.Reflection;

    public class EnumUtility
    {       
        /// <summary>
        /// Gets the enum descrition.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum value)
        {
            // A combined flags value or an unnamed number has no field of that name. GetField then
            // returns null, and the value's plain text is returned.
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            if (fieldInfo == null)
            {
                return value.ToString();
            }

        DescriptionAttribute[] attributes =
            (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
