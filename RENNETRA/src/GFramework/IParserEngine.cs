/*
 * Splits delimited text into records on a line delimiter, and a record into fields using a
 * delimiter and quote character.
 */
using System;
using System.Collections.Generic;

namespace GFramework
{
    public interface IParserEngine
    {
        IList<string> ExtractRecords(Char lineDelimiter, String csvText);

        IList<string> ExtractFields(Char delimiter, Char quote, String csvLine);
    }
}
