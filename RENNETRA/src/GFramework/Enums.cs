/*
 * Bit flags naming vertex attributes, with preset combinations, and a two-value choice for how an
 * event is handled.
 */
using System;

namespace GFramework
{
    [Flags]
    public enum VertexFormat : Int64
    {
        /// <summary>
        /// Each attribute owns one bit of a 64-bit value, so presets are ORs of them; UnlitTexture
        /// is Position | UV = 1 + 16 = 17.
        /// </summary>
        Position = 0x1L << 0,
        Normal = 0x1L << 1,
        BoneWeight = 0x1L << 2,
        Color = 0x1L << 3,
        UV = 0x1L << 4,
        UV1 = 0x1L << 5,
        UV2 = 0x1L << 6,
        Tangent = 0x1L << 7,

        LitDiffuse = Position | Normal | Color,
        UnlitDiffuse = Position | Color,
        LitTexture = Position | Normal | UV,
        UnlitTexture = Position | UV,
        LitDiffuseTexture = Position | Normal | UV | Color,
        UnlitDiffuseTexture = Position | UV | Color,
    }

    public enum EventResponse
    {
        Block,
        PassThrough
    }
}
