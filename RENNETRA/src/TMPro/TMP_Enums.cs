/*
 * Enumerations for text masking, overflow handling, vertex order, texture mapping,
 * distance-transform progress, render flags and caret side.
 */
using UnityEngine;


namespace TMPro
{
    public enum MaskingOffsetMode
    {
        Percentage,
        Pixel
    }



    /// <summary>
    /// MaskOff is 0, so a default value means no masking.
    /// </summary>
    public enum MaskingTypes
    {
        MaskOff = 0,
        MaskHard = 1,
        MaskSoft = 2
    }


    /// <summary>
    /// Values are explicit, so reordering the declarations keeps each stored number; Overflow stays
    /// 0 and Page stays 5.
    /// </summary>
    public enum TextOverflowModes
    {
        Overflow = 0,
        Ellipsis = 1,
        Masking = 2,
        Truncate = 3,
        ScrollRect = 4,
        Page = 5
    }


    public enum VertexSortingOrder
    {
        Normal = 0,
        Reverse = 1,
        Depth = 2
    }
    

    public enum TextureMappingOptions
    {
        Character,
        Line,
        Paragraph,
        MatchAspect
    }


    public enum Compute_DistanceTransform_EventTypes
    {
        Processing = 0,
        Completed = 1
    }

    /// <summary>
    /// Render sets all eight low bits, 0xFF = 255, while DontRender sets none.
    /// </summary>
    public enum TextRenderFlags
    {
        DontRender = 0x0,
        Render = 0xFF
    }


    /// <summary>
    /// Tracks the caret (cursor) position.
    /// </summary>
    public enum CaretPosition
    {
        None,
        Left,
        Right
    }
}
