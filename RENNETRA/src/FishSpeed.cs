/*
 * Serializable speed choices; PARENT is 0, so a default-initialised field holds PARENT.
 */
using System;
[Serializable]
public enum FishSpeed
{
    PARENT,
    MINIMUM,
    NORMAL,
    MAXIMUM
}
