using UnityEngine;

/// <summary>
/// Aggregate receives its path, GUID and asset-loading lookups as delegates instead of calling them
/// itself.
/// </summary>
public interface ISpriteAggregator
{
    //input-method to gather data
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);

    //information after aggregation, available for packer
    Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }

    //packed output
    Material GetPackedMaterial(out string errString);
    CSpriteFrame DefaultFrame { get; }

    void SetUVs(Rect uvs);

    GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}
