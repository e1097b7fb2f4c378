/*
 * Fills one config record from a table row by column position. Column 0 is read as the integer id,
 * and columns 1 to 5 are copied as strings.
 */
using System.Collections.Generic;
using GFramework;

public class ConfigStringItem : GFramework.IConfigDataRecord
{
    public int id;
    public string alias;
    public string en;
    public string vn;
    public string chn;
    public string info;

    public void FetchData(IList<string> rowData)
    {
        // Expects at least six columns in the fixed order id, alias, en, vn, chn, info.
        this.id = this.ReadInt(rowData[0], 0);
        this.alias = rowData[1];
        this.en = rowData[2];
        this.vn = rowData[3];
        this.chn = rowData[4];
        this.info = rowData[5];
    }
}
