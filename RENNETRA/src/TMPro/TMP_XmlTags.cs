/*
 * Records for parsed tag attributes, stored as start positions, lengths and hash codes, plus tag
 * value kinds and units.
 */
using UnityEngine;

namespace TMPro
{
    public struct TagAttribute
    {
        public int startIndex;
        public int length;
        public int hashCode;
    }


    /// <summary>
    /// NumericalValue, StringValue and ColorValue take the single bits 1, 2 and 4, with None as 0.
    /// </summary>
    public enum TagType
    {
        None = 0,
        NumericalValue = 1,
        StringValue = 2,
        ColorValue = 4
    }


    public enum TagUnits
    {
        Pixels,
        FontUnits,
        Percentage
    }


    public struct XML_TagAttribute
    {
        public int nameHashCode;
        public TagType valueType;
        public int valueStartIndex;
        public int valueDecimalIndex;
        public int valueLength;
        public int valueHashCode;
    }
}
