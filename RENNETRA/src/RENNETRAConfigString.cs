using GFramework;
using UnityEngine;

/// <summary>
/// A generated data table in code.
/// </summary>
public partial class RENNETRAConfigString : ConfigDataTable<RENNETRAConfigStringItem>
{
    /// <summary>
    /// Table loaded under the name RENNETRAConfigString; records are found by id once loading has
    /// finished.
    /// </summary>
    public RENNETRAConfigString()
        : base("RENNETRAConfigString")
    {
    }

    protected override void OnDataLoaded()
    {
        // The id index is rebuilt on every load, so lookups reflect the latest data.
        this.RebuildIndexField("id", (r) => r.id);
    }

    public RENNETRAConfigStringItem GetStringItem(int ID)
    {
        return this.FindRecordByIndex("id", ID);
    }
}
