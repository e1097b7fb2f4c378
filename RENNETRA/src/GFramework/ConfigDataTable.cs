/*
 * Holds config records parsed from csv text and lets subclasses build keyed lookups over them.
 * Each non-empty line given to LoadFromString becomes one new TRecord, filled by FetchData with
 * that line's fields in order. Loads append, so several sources can fill one table. EndLoadAppend
 * calls OnDataLoaded, where a subclass calls RebuildIndexField, and FindRecordByIndex then looks
 * keys up in those indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GFramework
{
	/// <summary>
	/// A table of config records read from csv text, one record per line, fields by position. Loads
	/// between BeginLoadAppend and EndLoadAppend add to the records; OnDataLoaded runs at the end so
	/// a table can build its indexes.
	/// </summary>
	public class ConfigDataTable<TRecord> : IConfigDataTable where TRecord : IConfigDataRecord, new()
	{
		private readonly string name;
		private readonly IParserEngine parser = new CsvParserEngine();
		private readonly Dictionary<string, IDictionary> indexes = new Dictionary<string, IDictionary>();

		public List<TRecord> Records { get; private set; }

		public ConfigDataTable(string name)
		{
			this.name = name;
			Records = new List<TRecord>();
		}

		public Int32 Count
		{
			get { return Records.Count; }
		}

		public Type RecordType
		{
			get { return typeof(TRecord); }
		}

		public String GetName()
		{
			return name;
		}

		public void BeginLoadAppend()
		{
		}

		public void EndLoadAppend()
		{
			OnDataLoaded();
		}

		public void LoadFromString(String content)
		{
			foreach (string line in parser.ExtractRecords('\n', content))
			{
				TRecord record = new TRecord();
				record.FetchData(parser.ExtractFields(',', '"', line));
				Records.Add(record);
			}
		}

		public void LoadFromAsset(TextAsset asset)
		{
			LoadFromString(asset.text);
		}

		public void LoadFromAssetPath(String assetPath)
		{
			LoadFromAsset(Resources.Load<TextAsset>(assetPath));
		}

		public void Clear()
		{
			Records.Clear();
			// Indexes go too, so lookups return default until EndLoadAppend builds them again.
			indexes.Clear();
		}

		protected virtual void OnDataLoaded()
		{
		}

		protected void RebuildIndexField<K>(string fieldName, Func<TRecord, K> keyOf)
		{
			Dictionary<K, TRecord> index = new Dictionary<K, TRecord>();
			foreach (TRecord record in Records)
			{
				// When two records share a key the later one wins, as each assignment overwrites.
				index[keyOf(record)] = record;
			}
			indexes[fieldName] = index;
		}

		public TRecord FindRecordByIndex<K>(string fieldName, K key)
		{
			IDictionary index;
			TRecord record;
			// K must be the key type the index was built with, or the cast throws; an unknown
			// field name or key gives default, which is null for class records.
			if (indexes.TryGetValue(fieldName, out index) && ((Dictionary<K, TRecord>)index).TryGetValue(key, out record))
			{
				return record;
			}
			return default(TRecord);
		}
	}
}
