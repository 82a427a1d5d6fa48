/*
 * Two classes list the names of attribute types and of attribute base types as private string
 * constants, each holding the text after its prefix.
 */
using System;

namespace Miletra.ResponseClasses
{
    #region Attribute types
    public  class AttributeType
    {
        /// <summary>
        /// These are private, so only code inside this class can read them; each value equals the
        /// constant's name without the AT_ prefix.
        /// </summary>
        private const string AT_Unknown = "Unknown";
        private const string AT_Integer = "Integer";
        private const string AT_Double = "Double";
        private const string AT_Date = "Date";
        private const string AT_Time = "Time";
        private const string AT_DateTime = "DateTime";
        /// <summary>
        /// Yes/no attributes are named YesNo here, while the base type list uses Bool.
        /// </summary>
        private const string AT_YesNo = "YesNo";
        private const string AT_Lookup = "Lookup";
        private const string AT_Identity = "Identity";
        private const string AT_Picklist = "Picklist";
        private const string AT_Owner = "Owner";
        private const string AT_Creator = "Creator";
        private const string AT_Editor = "Editor";
        private const string AT_SmallText = "SmallText";
        private const string AT_LargeText = "LargeText";
        private const string AT_MemoBlob = "MemoBlob";
        private const string AT_FileBlob = "FileBlob";
        private const string AT_Enumerator = "Enumerator";
        private const string AT_BitMask = "BitMask";
        private const string AT_Currency = "Currency";
    }
    #endregion

    #region Attribute base types

    /// <summary>
    /// This list is shorter than AttributeType's: it adds NotSet and String but has no Identity,
    /// Owner, Creator, Editor, text, blob, Enumerator or BitMask entries.
    /// </summary>
    public class AttributeBaseType
    {
        private const string ABT_NotSet = "NotSet";
        private const string ABT_String = "String";
        private const string ABT_Integer = "Integer";
        private const string ABT_Double = "Double";
        private const string ABT_Date = "Date";
        private const string ABT_Time  ="Time";
        private const string ABT_DateTime = "DateTime";
        private const string ABT_Bool = "Bool";
        private const string ABT_Lookup = "Lookup";
        private const string ABT_Picklist = "Picklist";
        private const string ABT_Currency = "Currency";
        
    }

    #endregion

}
