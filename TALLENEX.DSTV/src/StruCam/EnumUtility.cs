namespace TALLENEX.StruCam
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// Helpers for enumerations.
    /// </summary>
    public static class EnumUtility
    {
        #region Public Methods

        /// <summary>
        /// Gets the text of the Description attribute of an enumeration member.
        /// </summary>
        /// <param name="value">The enumeration member.</param>
        /// <param name="description">The description, or an empty string when the member has none.</param>
        /// <returns>True if the member has a description, false otherwise.</returns>
        public static bool GetEnumDescription(Enum value, out string description)
        {
            description = string.Empty;
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return false;
            }

            DescriptionAttribute attribute = field.GetCustomAttribute<DescriptionAttribute>();
            if (attribute == null)
            {
                return false;
            }

            description = attribute.Description;
            return true;
        }

        #endregion
    }
}
