using System;
using GFramework;
using System.Collections.Generic;

/// An record of fish configuration object
public class RENNETRAConfigFishRecord : IConfigDataRecord
{
	/// id
	public int id;

	/// name
	public String name;

	/// price
	public int price;

	public RENNETRAConfigFishRecord()
	{
	}

	/// Fetch data from String list
	public void FetchData(IList<string> rowData)
	{
		// Column order is fixed: id, name, price.
		id = this.ReadInt(rowData[0], 0);
		name = rowData[1];
		price = this.ReadInt(rowData[2], 0);

	}
}
