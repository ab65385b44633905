// Stands in for Infragistics.Win.UltraWinDataSource: a data source whose schema is a root band with columns and child
// bands, and whose rows (of the root band) hold a value per column. Every read of a row's value of a column raises
// CellDataRequested and every write CellDataUpdating (a handler may supply or take the value, and say whether the row
// keeps it); a value never set reads as DBNull. Rows raise RowAdding, InitializeDataRow and RowDeleted. The schema
// (band and column keys and data types) saves to and loads from a binary stream; a change of the root band's
// columns, of the rows or of a row's value is announced to the grids bound to the data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Infragistics.Win.UltraWinDataSource
{
	public interface IDataSourceDesignInfo
	{
		bool Initializing { get; set; }
	}

	public class UltraDataColumn
	{
		private string key;

		public UltraDataColumn(string key)
		{
			this.Key = key;
			this.DataType = typeof(string);
		}

		internal UltraDataColumnsCollection Owner { get; set; }

		// A key another column of the band has is refused.
		public string Key
		{
			get { return this.key; }
			set
			{
				if (this.Owner != null && value != this.key)
					this.Owner.CheckKey(value);
				this.key = value;
			}
		}
		public Type DataType { get; set; }
		[Browsable(false)]
		public object Tag { get; set; }

		public override string ToString()
		{
			return this.Key;
		}
	}

	public class UltraDataColumnsCollection : IEnumerable<UltraDataColumn>
	{
		private List<UltraDataColumn> columns = new List<UltraDataColumn>();

		internal event EventHandler Changed;

		internal IList<UltraDataColumn> Items { get { return this.columns; } }
		public int Count { get { return this.columns.Count; } }
		public UltraDataColumn this[string key] { get { return this.columns.Find(c => c.Key == key); } }

		public void AddRange(object[] columns)
		{
			foreach (UltraDataColumn column in columns)
			{
				column.Owner = this;
				this.columns.Add(column);
			}
			this.OnChanged();
		}

		public UltraDataColumn Add(string key)
		{
			return this.Add(key, typeof(string));
		}

		public UltraDataColumn Add(string key, Type dataType)
		{
			this.CheckKey(key);
			UltraDataColumn column = new UltraDataColumn(key) { DataType = dataType, Owner = this };
			this.columns.Add(column);
			this.OnChanged();
			return column;
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		internal void CheckKey(string key)
		{
			if (this.Exists(key))
				throw new ArgumentException("A column with the key '" + key + "' already exists.", "key");
		}

		public void Remove(UltraDataColumn column)
		{
			column.Owner = null;
			this.columns.Remove(column);
			this.OnChanged();
		}

		public void Clear()
		{
			this.columns.Clear();
			this.OnChanged();
		}

		private void OnChanged()
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}

		public IEnumerator<UltraDataColumn> GetEnumerator() { return this.columns.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.columns.GetEnumerator(); }
	}

	public class UltraDataBandsCollection : IEnumerable<UltraDataBand>
	{
		private List<UltraDataBand> bands = new List<UltraDataBand>();

		public int Count { get { return this.bands.Count; } }
		public UltraDataBand this[string key] { get { return this.bands.Find(b => b.Key == key); } }

		public UltraDataBand Add(string key)
		{
			UltraDataBand band = new UltraDataBand(key);
			this.bands.Add(band);
			return band;
		}

		public void Remove(UltraDataBand band)
		{
			this.bands.Remove(band);
		}

		public void Clear()
		{
			this.bands.Clear();
		}

		public IEnumerator<UltraDataBand> GetEnumerator() { return this.bands.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.bands.GetEnumerator(); }
	}

	public class UltraDataBand
	{
		private UltraDataColumnsCollection columns = new UltraDataColumnsCollection();
		private UltraDataBandsCollection childBands;

		public UltraDataBand() : this("Band 0")
		{
		}

		internal UltraDataBand(string key)
		{
			this.Key = key;
			this.childBands = new UltraDataBandsCollection();
		}

		public string Key { get; set; }
		public UltraDataColumnsCollection Columns { get { return this.columns; } }
		public UltraDataBandsCollection ChildBands { get { return this.childBands; } }

		public override string ToString()
		{
			return this.Key;
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(this.Key);
			writer.Write(this.columns.Count);
			foreach (UltraDataColumn column in this.columns)
			{
				writer.Write(column.Key);
				writer.Write(column.DataType.AssemblyQualifiedName);
			}
			writer.Write(this.childBands.Count);
			foreach (UltraDataBand band in this.childBands)
				band.Write(writer);
		}

		internal void Read(BinaryReader reader)
		{
			this.Key = reader.ReadString();
			this.columns.Clear();
			for (int i = reader.ReadInt32(); i > 0; i--)
				this.columns.Add(reader.ReadString(), Type.GetType(reader.ReadString()));
			this.childBands.Clear();
			for (int i = reader.ReadInt32(); i > 0; i--)
				this.childBands.Add(string.Empty).Read(reader);
		}
	}

	public class UltraDataRow
	{
		private Dictionary<string, object> values = new Dictionary<string, object>();
		private UltraDataSource source;

		public UltraDataRow()
		{
		}

		internal UltraDataRow(UltraDataSource source)
		{
			this.source = source;
		}

		public object Tag { get; set; }
		public int Index { get { return this.source == null ? -1 : this.source.Rows.List.IndexOf(this); } }
		internal IEnumerable<string> Keys { get { return this.values.Keys; } }

		public object this[string key]
		{
			get
			{
				object value;
				if (!this.values.TryGetValue(key, out value))
					value = DBNull.Value;
				UltraDataColumn column = this.source == null ? null : this.source.Band.Columns[key];
				if (column == null)
					return value;
				// The product asks for a cell's data only while nothing is cached for it. This
				// stub raises the event on every read of a root-band column, passing the stored
				// value (or DBNull) as Data. It stores what the handler leaves in Data unless the
				// handler clears CacheData.
				CellDataRequestedEventArgs e = new CellDataRequestedEventArgs(this, column, value);
				this.source.OnCellDataRequested(e);
				if (e.CacheData)
					this.values[key] = e.Data;
				return e.Data;
			}
			set
			{
				UltraDataColumn column = this.source == null ? null : this.source.Band.Columns[key];
				if (column != null)
				{
					CellDataUpdatingEventArgs e = new CellDataUpdatingEventArgs(this, column, value);
					this.source.OnCellDataUpdating(e);
					if (e.Cancel || !e.CacheData)
						return;
				}
				this.values[key] = value;
				if (this.source != null)
					this.source.OnValueChanged(this, key);
			}
		}
	}

	public class UltraDataRowsCollection : IEnumerable<UltraDataRow>
	{
		private List<UltraDataRow> rows = new List<UltraDataRow>();
		private UltraDataSource source;

		internal UltraDataRowsCollection(UltraDataSource source)
		{
			this.source = source;
		}

		internal System.Collections.IList List { get { return this.rows; } }
		public int Count { get { return this.rows.Count; } }

		public UltraDataRow Add()
		{
			RowAddingEventArgs adding = new RowAddingEventArgs();
			this.source.OnRowAdding(adding);
			if (adding.Cancel)
				return null;
			UltraDataRow row = new UltraDataRow(this.source);
			this.rows.Add(row);
			this.source.OnInitializeDataRow(new InitializeDataRowEventArgs(row));
			this.source.OnChanged();
			return row;
		}

		// Adds or removes rows at the end until there are count.
		public void SetCount(int count)
		{
			while (this.rows.Count > count)
				this.rows.RemoveAt(this.rows.Count - 1);
			while (this.rows.Count < count)
			{
				UltraDataRow row = new UltraDataRow(this.source);
				this.rows.Add(row);
				this.source.OnInitializeDataRow(new InitializeDataRowEventArgs(row));
			}
			this.source.OnChanged();
		}

		public void Remove(UltraDataRow row)
		{
			if (!this.rows.Remove(row))
				return;
			this.source.OnRowDeleted(new RowDeletedEventArgs(row));
			this.source.OnChanged();
		}

		public void Clear()
		{
			this.rows.Clear();
		}

		public IEnumerator<UltraDataRow> GetEnumerator() { return this.rows.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.rows.GetEnumerator(); }
	}

	public class InitializeDataRowEventArgs : EventArgs
	{
		public InitializeDataRowEventArgs(UltraDataRow row)
		{
			this.Row = row;
		}

		public UltraDataRow Row { get; private set; }
	}

	public class RowDeletedEventArgs : EventArgs
	{
		public RowDeletedEventArgs(UltraDataRow row)
		{
			this.Row = row;
		}

		public UltraDataRow Row { get; private set; }
	}

	public class RowAddingEventArgs : CancelEventArgs
	{
	}

	public class CellDataRequestedEventArgs : EventArgs
	{
		public CellDataRequestedEventArgs(UltraDataRow row, UltraDataColumn column, object data)
		{
			this.Row = row;
			this.Column = column;
			this.Data = data;
			this.CacheData = true;
		}

		public UltraDataRow Row { get; private set; }
		public UltraDataColumn Column { get; private set; }
		public object Data { get; set; }
		public bool CacheData { get; set; }
	}

	public class CellDataUpdatingEventArgs : CancelEventArgs
	{
		public CellDataUpdatingEventArgs(UltraDataRow row, UltraDataColumn column, object newValue)
		{
			this.Row = row;
			this.Column = column;
			this.NewValue = newValue;
			this.CacheData = true;
		}

		public UltraDataRow Row { get; private set; }
		public UltraDataColumn Column { get; private set; }
		public object NewValue { get; private set; }
		public bool CacheData { get; set; }
	}

	public delegate void InitializeDataRowEventHandler(object sender, InitializeDataRowEventArgs e);
	public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);
	public delegate void RowAddingEventHandler(object sender, RowAddingEventArgs e);
	public delegate void CellDataRequestedEventHandler(object sender, CellDataRequestedEventArgs e);
	public delegate void CellDataUpdatingEventHandler(object sender, CellDataUpdatingEventArgs e);

	public class UltraDataSource : Component, ISupportInitialize, IDataSourceDesignInfo, Infragistics.Shared.IUltraComponent
	{
		private readonly UltraDataBand band = new UltraDataBand();
		private UltraDataRowsCollection rows;

		public UltraDataSource()
		{
			this.rows = new UltraDataRowsCollection(this);
			this.band.Columns.Changed += (sender, e) => this.OnChanged();
		}

		public UltraDataSource(IContainer container) : this()
		{
			container.Add(this);
		}

		public event InitializeDataRowEventHandler InitializeDataRow;
		public event RowDeletedEventHandler RowDeleted;
		public event RowAddingEventHandler RowAdding;
		public event CellDataRequestedEventHandler CellDataRequested;
		public event CellDataUpdatingEventHandler CellDataUpdating;
		internal event EventHandler Changed;
		internal event Action<UltraDataRow, string> ValueChanged;

		public UltraDataBand Band { get { return this.band; } }
		public UltraDataRowsCollection Rows { get { return this.rows; } }
		bool IDataSourceDesignInfo.Initializing { get; set; }
		bool Infragistics.Shared.IUltraComponent.DesignerChangeNotificationsEnabled { get; set; }

		// Back to a root band of no columns and no rows.
		public void Reset()
		{
			this.band.Key = "Band 0";
			this.band.ChildBands.Clear();
			this.band.Columns.Clear();
			this.rows.Clear();
		}

		public void SaveAsBinary(Stream stream)
		{
			this.band.Write(new BinaryWriter(stream));
		}

		// Replaces the schema with the saved one; the rows go.
		public void LoadFromBinary(Stream stream)
		{
			this.band.Read(new BinaryReader(stream));
			this.rows.Clear();
		}

		internal void OnChanged()
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}

		internal void OnValueChanged(UltraDataRow row, string key)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(row, key);
		}

		internal void OnInitializeDataRow(InitializeDataRowEventArgs e) { if (this.InitializeDataRow != null) this.InitializeDataRow(this, e); }
		internal void OnRowDeleted(RowDeletedEventArgs e) { if (this.RowDeleted != null) this.RowDeleted(this, e); }
		internal void OnRowAdding(RowAddingEventArgs e) { if (this.RowAdding != null) this.RowAdding(this, e); }
		internal void OnCellDataRequested(CellDataRequestedEventArgs e) { if (this.CellDataRequested != null) this.CellDataRequested(this, e); }
		internal void OnCellDataUpdating(CellDataUpdatingEventArgs e) { if (this.CellDataUpdating != null) this.CellDataUpdating(this, e); }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

namespace Infragistics.Shared
{
	public interface IUltraComponent
	{
		bool DesignerChangeNotificationsEnabled { get; set; }
	}
}
