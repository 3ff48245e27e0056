using System;

namespace MELDADEX.APP.Forms
{
    public static class FormHelper
    {
        /// <summary>
        /// The numeric value of the enum member called name.
        /// </summary>
        public static int GetEnumValueIndex(string name, Type enumType)
        {
            return Convert.ToInt32(Enum.Parse(enumType, name));
        }
    }
}
