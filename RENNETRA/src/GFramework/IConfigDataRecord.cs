/*
 * A record type that fills itself from one row of string fields.
 */
using System;
using System.Collections.Generic;

namespace GFramework
{
    public interface IConfigDataRecord
    {
        void FetchData(IList<String> rowData);
    }
}
