using System;
using GFramework;
using System.Collections.Generic;

/// An record of fish configuration object
public class RENNETRAConfigStringItem : IConfigDataRecord
{
	/// id
	public int id;

    /// string alias
    public string alias;

	/// English
	public string en;

	/// Vietnamese
	public string vn;

    /// Chinese
    public string chn;

    /// Description
    public string info;

	public RENNETRAConfigStringItem()
	{
	}

	/// Fetch data from String list
	public void FetchData(IList<string> rowData)
	{
		// Six columns in fixed order: id, alias, en, vn, chn, info. A row with fewer throws.
		id = this.ReadInt(rowData[0], 0);
		alias = rowData[1];
        en = rowData[2];
        vn = rowData[3];
        chn = rowData[4];
        info = rowData[5];
	}
}
