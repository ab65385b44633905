// Stands in for Infragistics.Win.UltraWinDataSource: a data source of one band whose rows hold a value per column.
// A value never set reads as DBNull.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataColumn
	{
		public UltraDataColumn(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
	}

	public class UltraDataColumnsCollection
	{
		private List<UltraDataColumn> columns = new List<UltraDataColumn>();

		internal IList<UltraDataColumn> Items { get { return this.columns; } }

		public void AddRange(object[] columns)
		{
			foreach (UltraDataColumn column in columns)
				this.columns.Add(column);
		}
	}

	public class UltraDataBand
	{
		private UltraDataColumnsCollection columns = new UltraDataColumnsCollection();

		public UltraDataColumnsCollection Columns { get { return this.columns; } }
	}

	public class UltraDataRow
	{
		private Dictionary<string, object> values = new Dictionary<string, object>();

		public object this[string key]
		{
			get
			{
				object value;
				return this.values.TryGetValue(key, out value) ? value : DBNull.Value;
			}
			set { this.values[key] = value; }
		}
	}

	public class UltraDataRowsCollection
	{
		private List<UltraDataRow> rows = new List<UltraDataRow>();

		internal System.Collections.IList List { get { return this.rows; } }
		public int Count { get { return this.rows.Count; } }
		public UltraDataRow this[int index] { get { return this.rows[index]; } }

		public UltraDataRow Add()
		{
			UltraDataRow row = new UltraDataRow();
			this.rows.Add(row);
			return row;
		}

		public void Clear()
		{
			this.rows.Clear();
		}
	}

	public class UltraDataSource : Component, ISupportInitialize
	{
		private UltraDataBand band = new UltraDataBand();
		private UltraDataRowsCollection rows = new UltraDataRowsCollection();

		public UltraDataBand Band { get { return this.band; } }
		public UltraDataRowsCollection Rows { get { return this.rows; } }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
