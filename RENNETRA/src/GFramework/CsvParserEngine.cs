using System;
using System.Collections.Generic;
using System.Text;

namespace GFramework
{
	/// <summary>
	/// Splits csv text: records on the line delimiter (a carriage return before it is dropped, empty
	/// lines are skipped), fields on the delimiter outside quotes; a doubled quote inside quotes is
	/// one quote. Trailing empty fields are kept.
	/// </summary>
	public class CsvParserEngine : IParserEngine
	{
		public IList<string> ExtractRecords(Char lineDelimiter, String csvText)
		{
			List<string> records = new List<string>();
			foreach (string line in csvText.Split(lineDelimiter))
			{
				string record = line.TrimEnd('\r');
				if (record.Trim().Length > 0)
				{
					records.Add(record);
				}
			}
			return records;
		}

		public IList<string> ExtractFields(Char delimiter, Char quote, String csvLine)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < csvLine.Length; i++)
			{
				char c = csvLine[i];
				if (quoted)
				{
					if (c != quote)
					{
						field.Append(c);
					}
					else if (i + 1 < csvLine.Length && csvLine[i + 1] == quote)
					{
						field.Append(quote);
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else if (c == quote)
				{
					quoted = true;
				}
				else if (c == delimiter)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else
				{
					field.Append(c);
				}
			}
			fields.Add(field.ToString());
			return fields;
		}
	}
}
