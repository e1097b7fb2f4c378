/*
 * Index records tying a sprite to a character and a vertex, page character ranges with vertical
 * metrics, and the kind of text element.
 */
using UnityEngine;


namespace TMPro
{
    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }


    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;

        public float ascender;
        public float baseLine;
        public float descender;
    }


    /// <summary>
    /// Character is 0, so a default element type is Character.
    /// </summary>
    public enum TMP_TextElementType { Character, Sprite }
}
