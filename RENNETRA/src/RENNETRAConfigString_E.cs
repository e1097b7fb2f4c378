using System.Collections.Generic;
using RENNETRA.Utilities;
using GFramework;
using UnityEngine;

/// <summary>
/// A record's data definition.
/// </summary>
[System.SerializableAttribute()]
public partial class RENNETRAConfigStringEItem : GFramework.IConfigDataRecord
{
    /// <summary>
    /// ID
    /// </summary>
    public int id = 0;

    /// <summary>
    /// 别名
    /// </summary>
    public string alias = "";
    /// <summary>
    /// 英文
    /// </summary>
	#region 中文
	private string _en	=	"";
	public string en
	{
		// Every read passes the stored text through StringUtils2.RMedium again; nothing is cached.
		get{ return  GetText(_en); }
	}
    /// <summary>
    /// 越南文
    /// </summary>
	private string _vn	=	"";
	public string vn
	{
		get{ return  GetText(_vn); }
	}
    /// <summary>
    /// 中文
    /// </summary>
	private string _chn	=	"";
	public string chn
	{
		get{ return  GetText(_chn); }
	}
	#endregion
    /// <summary>
    /// Load data from one record row.
    /// </summary>
    /// <param name="rowData"> Loaded data vector. </param>
    public void FetchData(IList<string> rowData)
    {
        // Row columns are fixed by position: id, alias, en, vn, chn. A row must have at least five
        // entries.
        this.id = this.ReadInt(rowData[0]);
        this.alias = rowData[1];
		_en = rowData[2];
		_vn = rowData[3];
		_chn = rowData[4];
    }
	
	private string GetText(string s)
	{
        return StringUtils2.RMedium(s);
	}
}
/// <summary>
/// A generated data table in code.
/// </summary>
public partial class RENNETRAConfigStringE : ConfigDataTable<RENNETRAConfigStringEItem>
{
    /// <summary>
    /// The table name is ConfigStringE, not the class name, so data must be registered under that
    /// name.
    /// </summary>
    public RENNETRAConfigStringE()
        : base("ConfigStringE")
    {
    }

    protected override void OnDataLoaded()
    {
        this.RebuildIndexField("id", (r) => r.id);
    }

    /// <summary>
    /// The lookup uses the id index built in OnDataLoaded.
    /// </summary>
    public RENNETRAConfigStringEItem GetStringItem(int ID)
    {
        return this.FindRecordByIndex("id", ID);
    }
}
