// Stands in for the parts of Infragistics.Win.UltraWinGrid that the grid designers use: the grid base with its
// presets and design info (taking a data source's structure), bands with groups of columns on levels, bound and
// unbound columns, hidden bands, groups and columns, and a layout that saves its bands to a stream and loads them
// back (Clone, Reset, Load). The grid declares its group-columns property page. A grid bound to an UltraDataSource keeps its columns and rows in step with the data source's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win
{
	public enum PresetType { All }

	public interface ISupportPresets
	{
		string[] GetPresetProperties(PresetType presetType);
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	[Flags]
	public enum PropertyCategories { None = 0, Bands = 1, Groups = 2, Columns = 4, All = 7 }

	public interface IGridDesignInfo
	{
		void ExtractDataStructure(UltraDataSource dataSource, string dataMember);
	}

	public abstract class UltraGridBase : Control, ISupportPresets, IGridDesignInfo
	{
		internal UltraGridLayout layout;
		private int updating;

		protected UltraGridBase()
		{
			this.layout = new UltraGridLayout { Grid = (UltraGrid)this };
		}

		public UltraGridLayout DisplayLayout { get { return this.layout; } }

		// The properties a preset sets: the layout and the grid's colours and font.
		public string[] GetPresetProperties(PresetType presetType)
		{
			return new[] { "DisplayLayout", "BackColor", "ForeColor", "Font" };
		}

		// Makes the layout's first band the data source's root band: its columns, bound.
		public void ExtractDataStructure(UltraDataSource dataSource, string dataMember)
		{
			this.layout.Reset();
			UltraGridBand band = new UltraGridBand(dataSource.Band.Key, -1);
			this.layout.Bands.Add(band);
			foreach (UltraDataColumn column in dataSource.Band.Columns)
				band.Columns.AddRange(new object[] { new UltraGridColumn(column.Key) { DataType = column.DataType, IsBound = true } });
		}

		public void BeginUpdate()
		{
			this.updating++;
		}

		public void EndUpdate()
		{
			if (--this.updating == 0)
				((UltraGrid)this).ShowRows();
		}
	}

	public class GroupHeader
	{
		public string Caption { get; set; }
		public int VisiblePosition { get; set; }
	}

	public class GroupColumnsCollection
	{
		private UltraGridGroup group;

		internal GroupColumnsCollection(UltraGridGroup group)
		{
			this.group = group;
		}

		private List<UltraGridColumn> Items { get { return this.group.Band.Columns.Items.Where(c => c.Group == this.group).ToList(); } }

		public int Count { get { return this.Items.Count; } }
		public UltraGridColumn this[int index] { get { return this.Items[index]; } }
	}

	public class UltraGridGroup
	{
		private GroupHeader header = new GroupHeader();

		internal UltraGridGroup(UltraGridBand band, string key)
		{
			this.Band = band;
			this.Key = key;
			this.header.Caption = key;
			this.Columns = new GroupColumnsCollection(this);
		}

		public string Key { get; private set; }
		public UltraGridBand Band { get; private set; }
		public GroupHeader Header { get { return this.header; } }
		public bool Hidden { get; set; }
		public GroupColumnsCollection Columns { get; private set; }

		public override string ToString()
		{
			return this.Key;
		}
	}

	public class GroupsCollection : IEnumerable<UltraGridGroup>
	{
		private List<UltraGridGroup> groups = new List<UltraGridGroup>();
		private UltraGridBand band;

		internal GroupsCollection(UltraGridBand band)
		{
			this.band = band;
		}

		public int Count { get { return this.groups.Count; } }
		public UltraGridGroup this[int index] { get { return this.groups[index]; } }
		public UltraGridGroup this[string key] { get { return this.groups.Find(g => g.Key == key); } }

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public UltraGridGroup Add()
		{
			int i = this.groups.Count;
			while (this.Exists("Group " + i))
				i++;
			return this.Add("Group " + i);
		}

		public UltraGridGroup Add(string key)
		{
			UltraGridGroup group = new UltraGridGroup(this.band, key);
			group.Header.VisiblePosition = this.groups.Count;
			this.groups.Add(group);
			return group;
		}

		// The group's columns leave it.
		public void Remove(UltraGridGroup group)
		{
			foreach (UltraGridColumn column in this.band.Columns.Items.Where(c => c.Group == group))
				column.Group = null;
			this.groups.Remove(group);
		}

		public IEnumerator<UltraGridGroup> GetEnumerator() { return this.groups.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.groups.GetEnumerator(); }
	}

	public partial class UltraGridColumn
	{
		public bool IsBound { get; internal set; }
		/// <summary>
		/// Always false in this stub, unlike the grid, where a column that stands for a child
		/// band's relation is chaptered.
		/// </summary>
		public bool IsChaptered { get { return false; } }
		public UltraGridGroup Group { get; set; }
		public int Level { get; set; }
	}

	public partial class ColumnsCollection : IEnumerable<UltraGridColumn>
	{
		internal UltraGridBand Band { get; set; }
		public int Count { get { return this.columns.Count; } }

		// An unbound column with a key of its own.
		public UltraGridColumn Add()
		{
			int i = this.columns.Count;
			while (this.Exists("Column " + i))
				i++;
			return this.Add("Column " + i);
		}

		public UltraGridColumn Add(string key, string caption)
		{
			UltraGridColumn column = this.Add(key);
			column.Header.Caption = caption;
			return column;
		}

		public void Remove(UltraGridColumn column)
		{
			this.columns.Remove(column);
		}

		public IEnumerator<UltraGridColumn> GetEnumerator() { return this.columns.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.columns.GetEnumerator(); }
	}

	public class BandHeader
	{
		public string Caption { get; set; }
	}

	public partial class UltraGridBand
	{
		private GroupsCollection groups;
		private BandHeader header = new BandHeader();
		private int levelCount = 1;

		public string Key { get; private set; }
		public UltraGridLayout Layout { get; internal set; }
		public int Index { get { return this.Layout == null ? -1 : this.Layout.Bands.IndexOf(this); } }
		public BandHeader Header { get { return this.header; } }
		public bool Hidden { get; set; }
		public GroupsCollection Groups { get { return this.groups ?? (this.groups = new GroupsCollection(this)); } }

		public int LevelCount
		{
			get { return this.levelCount; }
			set { this.levelCount = Math.Max(1, value); }
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(this.Key ?? string.Empty);
			writer.Write(this.header.Caption ?? string.Empty);
			writer.Write(this.Hidden);
			writer.Write(this.levelCount);
			writer.Write(this.Groups.Count);
			foreach (UltraGridGroup group in this.Groups)
			{
				writer.Write(group.Key);
				writer.Write(group.Header.Caption ?? string.Empty);
				writer.Write(group.Header.VisiblePosition);
				writer.Write(group.Hidden);
			}
			writer.Write(this.columns.Count);
			foreach (UltraGridColumn column in this.columns)
			{
				writer.Write(column.Key);
				writer.Write(column.Header.Caption ?? string.Empty);
				writer.Write(column.Header.VisiblePosition);
				writer.Write(column.Hidden);
				writer.Write(column.IsBound);
				writer.Write(column.Group == null ? string.Empty : column.Group.Key);
				writer.Write(column.Level);
				writer.Write(column.DataType == null ? string.Empty : column.DataType.AssemblyQualifiedName);
			}
		}

		internal static UltraGridBand Read(BinaryReader reader)
		{
			UltraGridBand band = new UltraGridBand(reader.ReadString(), -1);
			band.header.Caption = reader.ReadString();
			band.Hidden = reader.ReadBoolean();
			band.levelCount = reader.ReadInt32();
			for (int i = reader.ReadInt32(); i > 0; i--)
			{
				UltraGridGroup group = band.Groups.Add(reader.ReadString());
				group.Header.Caption = reader.ReadString();
				group.Header.VisiblePosition = reader.ReadInt32();
				group.Hidden = reader.ReadBoolean();
			}
			for (int i = reader.ReadInt32(); i > 0; i--)
			{
				UltraGridColumn column = band.columns.Add(reader.ReadString());
				column.Header.Caption = reader.ReadString();
				column.Header.VisiblePosition = reader.ReadInt32();
				column.Hidden = reader.ReadBoolean();
				column.IsBound = reader.ReadBoolean();
				column.Group = band.Groups[reader.ReadString()];
				column.Level = reader.ReadInt32();
				string type = reader.ReadString();
				column.DataType = type.Length == 0 ? null : Type.GetType(type);
			}
			return band;
		}
	}

	public partial class BandsCollection : IEnumerable<UltraGridBand>
	{
		internal UltraGridLayout Layout { get; set; }

		internal int IndexOf(UltraGridBand band)
		{
			return this.bands.IndexOf(band);
		}

		internal void Clear()
		{
			this.bands.Clear();
		}

		public IEnumerator<UltraGridBand> GetEnumerator() { return this.bands.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.bands.GetEnumerator(); }
	}

	public partial class UltraGridLayout : IDisposable
	{
		public UltraGridLayout()
		{
			this.bands.Layout = this;
		}

		public UltraGridLayout Clone()
		{
			UltraGridLayout clone = new UltraGridLayout();
			clone.Load(this, PropertyCategories.All);
			return clone;
		}

		// No bands.
		public void Reset()
		{
			this.bands.Clear();
		}

		/// <summary>
		/// Here categories is ignored on save and on load, so every band is written with all its
		/// groups and columns, where the grid saves and loads only the property categories asked
		/// for.
		/// </summary>
		public void Save(Stream stream, PropertyCategories categories)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(this.bands.Count);
			foreach (UltraGridBand band in this.bands)
				band.Write(writer);
			writer.Flush();
		}

		// The saved bands replace the layout's.
		public void Load(Stream stream, PropertyCategories categories)
		{
			BinaryReader reader = new BinaryReader(stream);
			this.bands.Clear();
			for (int i = reader.ReadInt32(); i > 0; i--)
				this.bands.Add(UltraGridBand.Read(reader));
			foreach (UltraGridColumn column in this.bands.SelectMany(b => b.Columns))
				column.Layout = this;
		}

		public void Load(UltraGridLayout layout, PropertyCategories categories)
		{
			MemoryStream stream = new MemoryStream();
			layout.Save(stream, categories);
			stream.Position = 0;
			this.Load(stream, categories);
		}

		public void Dispose()
		{
		}
	}

	[UltraPropertyPage("Groups and Columns", "Infragistics.Win.UltraWinGrid.Design.UltraGridGroupColumnsPropControl, Infragistics2.Win.v7.3.Design")]
	public partial class UltraGrid
	{
		// Binds to the data source at once, and keeps the bound columns and the rows in step with an UltraDataSource.
		public void SetDataBinding(object dataSource, string dataMember)
		{
			UltraDataSource old = this.DataSource as UltraDataSource;
			if (old != null)
			{
				old.Changed -= this.OnSourceChanged;
				old.ValueChanged -= this.OnSourceValueChanged;
			}
			this.DataSource = dataSource;
			UltraDataSource source = dataSource as UltraDataSource;
			if (source != null)
			{
				source.Changed += this.OnSourceChanged;
				source.ValueChanged += this.OnSourceValueChanged;
				this.SyncColumns(source);
			}
			this.Bind();
			this.ShowRows();
		}

		private void OnSourceChanged(object sender, EventArgs e)
		{
			this.SyncColumns((UltraDataSource)sender);
			this.ShowRows();
		}

		// A row shown shows its new value.
		private void OnSourceValueChanged(UltraDataRow row, string key)
		{
			UltraGridRow gridRow;
			if (this.gridRows.TryGetValue(row, out gridRow) && this.layout.Bands.Count > 0 && this.layout.Bands[0].Columns[key] != null)
				this.ShowValue(gridRow.Cells[key]);
		}

		// Adds a bound column for each data column the first band lacks and removes those whose data column went.
		private void SyncColumns(UltraDataSource source)
		{
			if (this.layout.Bands.Count == 0)
				return;
			ColumnsCollection columns = this.layout.Bands[0].Columns;
			foreach (UltraGridColumn column in columns.Where(c => c.IsBound && !source.Band.Columns.Exists(c.Key)).ToList())
				columns.Remove(column);
			foreach (UltraDataColumn column in source.Band.Columns)
				this.AddColumn(column.Key, column.DataType);
			foreach (UltraGridColumn column in columns)
				column.Layout = this.layout;
		}
	}
}
