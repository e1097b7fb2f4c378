/*
 * A serializable pair of font assets for the regular and italic faces.
 */
using UnityEngine;
using System;


namespace TMPro
{
    [Serializable]
    public struct TMP_FontWeights
    {
        public TMP_FontAsset regularTypeface;
        public TMP_FontAsset italicTypeface;
    }
}
