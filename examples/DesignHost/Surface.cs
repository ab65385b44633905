// The designed components on a design surface, as a forms designer holds them: a form with an UltraTree whose
// column set has a few columns, a list view, a formatted link label and text editor, a grid with its print document,
// bound to a data source and its band's columns in two groups. The designers come from the components' [Designer]
// attributes; new controls are initialized by their designers, as when they are dropped from the toolbox (the 005
// ones: Mono's own designers leave that unimplemented). A DataSet of two tables is there for the tree to bind to. The
// surface undoes a cancelled designer transaction (Undo below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;

namespace DesignHost
{
	public class Surface
	{
		public Surface()
		{
			this.DesignSurface = new DesignSurface();
			// BeginLoad with a root type creates the root Form that RootComponent returns below.
			// Before the load the host has no root component.
			this.DesignSurface.BeginLoad(typeof(Form));
			this.Host = (IDesignerHost)this.DesignSurface.GetService(typeof(IDesignerHost));
			// The Undo is kept in no field. The handlers it attaches capture it, so it lives as
			// long as the services hold them. It is attached before any component is created, so
			// it covers every later transaction.
			new Undo(this.Host, (IComponentChangeService)this.DesignSurface.GetService(typeof(IComponentChangeService)));
			Form form = (Form)this.Host.RootComponent;
			form.Size = new Size(600, 440);
			// The tree does not go through Add. Its designer's InitializeNewComponent is not
			// called, and it joins the form's controls only after all the others.
			this.Tree = (UltraTree)this.Host.CreateComponent(typeof(UltraTree), "ultraTree1");
			this.Tree.Dock = DockStyle.Left;
			UltraTreeColumnSet orders = this.Tree.ColumnSettings.ColumnSets.Add("Orders");
			foreach (string key in new[] { "Id", "Customer", "Date", "Total" })
				orders.Columns.Add(key);
			this.Tree.Nodes.Add("order1", "Order 1");
			this.ListView = this.Add<UltraListView>(form, "ultraListView1", new Point(180, 250));
			this.ListView.Size = new Size(400, 150);
			this.Label = this.Add<UltraFormattedLinkLabel>(form, "ultraFormattedLinkLabel1", new Point(180, 10));
			this.Editor = this.Add<UltraFormattedTextEditor>(form, "ultraFormattedTextEditor1", new Point(180, 40));
			this.Grid = this.Add<UltraGrid>(form, "ultraGrid1", new Point(180, 80));
			// Neither of these is a control, so Add puts neither on the form and this location is
			// never used.
			this.PrintDocument = this.Add<UltraGridPrintDocument>(form, "ultraGridPrintDocument1", Point.Empty);
			this.DataSource = this.Add<UltraDataSource>(form, "ultraDataSource1", Point.Empty);
			// These columns exist before the grid binds, so band 0 has them when they are looked
			// up by key below.
			foreach (string key in new[] { "Name", "City", "Age" })
				this.DataSource.Band.Columns.Add(key);
			this.Grid.Size = new Size(400, 150);
			this.Grid.SetDataBinding(this.DataSource, null);
			UltraGridBand band = this.Grid.DisplayLayout.Bands[0];
			band.Header.Caption = "Band 0";
			UltraGridGroup person = band.Groups.Add("Person"), details = band.Groups.Add("Details");
			// The chained assignment puts both Name and City in Person.
			band.Columns["Name"].Group = band.Columns["City"].Group = person;
			band.Columns["City"].Header.VisiblePosition = 1;
			band.Columns["Age"].Group = details;
			// This must be created before AddTable, which adds its tables to this DataSet.
			this.DataSet = (DataSet)this.Host.CreateComponent(typeof(DataSet), "dataSet1");
			// Columns added by name alone are of type string, so the Id 1 and the Price 3 are
			// stored as "1" and "3".
			this.AddTable("Customers", new[] { "Id", "Name", "City" }, new object[] { 1, "Ann", "Paris" }, new object[] { 2, "Bob", "Rome" });
			this.AddTable("Products", new[] { "Id", "Product", "Price" }, new object[] { 1, "Tea", 3 }, new object[] { 2, "Cake", 5 });
			form.Controls.Add(this.Tree);
			((ISelectionService)this.DesignSurface.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { this.Tree });
		}

		public DesignSurface DesignSurface { get; private set; }
		public IDesignerHost Host { get; private set; }
		public UltraTree Tree { get; private set; }
		public IDesigner TreeDesigner { get { return this.Host.GetDesigner(this.Tree); } }
		public UltraListView ListView { get; private set; }
		public UltraFormattedLinkLabel Label { get; private set; }
		public UltraFormattedTextEditor Editor { get; private set; }
		public UltraGrid Grid { get; private set; }
		public UltraGridPrintDocument PrintDocument { get; private set; }
		public UltraDataSource DataSource { get; private set; }
		public DataSet DataSet { get; private set; }

		/// <summary>
		/// Each row's values fill the columns in order. A row with more values than there are
		/// columns makes Rows.Add throw.
		/// </summary>
		private void AddTable(string name, string[] columns, params object[][] rows)
		{
			DataTable table = this.DataSet.Tables.Add(name);
			foreach (string column in columns)
				table.Columns.Add(column);
			foreach (object[] row in rows)
				table.Rows.Add(row);
		}

		/// <summary>
		/// The component is created and sited in the host under name. Only an UltraControlDesigner
		/// gets InitializeNewComponent, with no default values. Only a Control is placed at
		/// location and put on the form; anything else is just created.
		/// </summary>
		private T Add<T>(Form form, string name, Point location) where T : IComponent
		{
			T component = (T)this.Host.CreateComponent(typeof(T), name);
			UltraControlDesigner initializer = this.Host.GetDesigner(component) as UltraControlDesigner;
			if (initializer != null)
				initializer.InitializeNewComponent(null);
			Control control = component as Control;
			if (control != null)
			{
				control.Location = location;
				form.Controls.Add(control);
			}
			return component;
		}
	}

	// Undo of a cancelled designer transaction, as a forms designer's undo engine does it: each component announced as
	// changing inside the transaction has its state taken at that moment (the fields of its own class and of the parts
	// it holds, down to lists and dictionaries; the framework's base classes and other components aside), and put back
	// when the transaction is cancelled; its simple properties are then set again, and its collections that take their
	// items back through AddRange refilled, so that it and whoever follows it hear of the change. (Mono's UndoEngine
	// throws on the change of a whole component, and its CodeDom serialization does not write the stand-ins' parts.)
	class Undo
	{
		/// <summary>
		/// DeclaredOnly is needed because FieldsOf walks the base types itself. Without it, an
		/// inherited public or protected field would come once per level.
		/// </summary>
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// For each component this holds the state of every object reached from it: its field
		/// values followed by its list items, or a dictionary's keys and values. Keys are matched
		/// by the objects' own Equals.
		/// </summary>
		private readonly Dictionary<IComponent, Dictionary<object, object[]>> saved = new Dictionary<IComponent, Dictionary<object, object[]>>();

		public Undo(IDesignerHost host, IComponentChangeService changes)
		{
			changes.ComponentChanging += (sender, e) =>
			{
				IComponent component = e.Component as IComponent;
				// Only the first announcement of a component inside a transaction saves it, so the
				// state kept is the one from before its first change. Changes announced outside a
				// transaction are not saved.
				if (host.InTransaction && component != null && !this.saved.ContainsKey(component))
					Save(component, this.saved[component] = new Dictionary<object, object[]>());
			};
			host.TransactionClosed += (sender, e) =>
			{
				// Nested transactions keep adding to the same state. Only the outermost close
				// restores or drops it, by that transaction's own outcome.
				if (!e.LastTransaction)
					return;
				// The state is copied and cleared before restoring, so nothing a restore sets off
				// can change the dictionary being walked. The next transaction also starts empty.
				Dictionary<IComponent, Dictionary<object, object[]>> saved = this.saved.ToDictionary(p => p.Key, p => p.Value);
				this.saved.Clear();
				if (!e.TransactionCommitted)
					foreach (KeyValuePair<IComponent, Dictionary<object, object[]>> component in saved)
						Restore(component.Key, component.Value);
			};
		}

		// Not the framework's (its assemblies are strong-named).
		private static bool Own(Type type)
		{
			// Any strong-named assembly counts as not own.
			return type.Assembly.GetName().GetPublicKeyToken().Length == 0;
		}

		private static IEnumerable<FieldInfo> FieldsOf(Type type)
		{
			// The most derived type comes first, and the walk stops at the first base type that is
			// not own. Restore matches saved values to these fields by position, so both calls
			// must list them in the same order.
			for (; type != null && Own(type); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(Fields))
					yield return field;
		}

		private static void Save(IComponent component, Dictionary<object, object[]> state)
		{
			// This walks depth first from the component. Each object's key is set before its parts
			// are pushed, so an object met again, as in a cycle, is skipped.
			Stack<object> parts = new Stack<object>(new object[] { component });
			while (parts.Count > 0)
			{
				object value = parts.Pop();
				// Other components and delegates stay only as references in their holder's values.
				// Value types are already copied into their holder's values.
				if (value == null || state.ContainsKey(value) || (value is IComponent && value != component) || value is Delegate || value.GetType().IsValueType)
					continue;
				object[] values;
				// An own type is tested first, so an own list saves its fields followed by its
				// items. For example, 3 fields and 2 items give 5 values, and Restore takes the 2
				// items after skipping 3. Framework objects other than dictionaries and lists are
				// kept only as references.
				if (Own(value.GetType()))
					values = FieldsOf(value.GetType()).Select(field => field.GetValue(value)).Concat(value is IList ? ((IList)value).Cast<object>() : new object[0]).ToArray();
				else if (value is IDictionary)
					values = Entries((IDictionary)value).ToArray();
				else if (value is IList)
					values = ((IList)value).Cast<object>().ToArray();
				else
					continue;
				state[value] = values;
				foreach (object part in values)
					parts.Push(part);
			}
		}

		private static IEnumerable<object> Entries(IDictionary dictionary)
		{
			// Keys and values alternate, so {a: 1, b: 2} gives a, 1, b, 2, and Restore reads them
			// back in pairs.
			for (IDictionaryEnumerator entry = dictionary.GetEnumerator(); entry.MoveNext(); )
			{
				yield return entry.Key;
				yield return entry.Value;
			}
		}

		private static void Refill(IList list, IEnumerable<object> items)
		{
			// This goes through the list's own Clear and Add, so the list hears of each change.
			list.Clear();
			foreach (object item in items)
				list.Add(item);
		}

		private static void Restore(IComponent component, Dictionary<object, object[]> state)
		{
			foreach (KeyValuePair<object, object[]> saved in state)
			{
				IDictionary dictionary = saved.Key as IDictionary;
				IList list = saved.Key as IList;
				// An array of an own element type counts as own too, since its type lies in the
				// element's assembly. It has no fields of its own, so it is sent on to the
				// fixed-size branch and copied back in place. Save stores only own objects,
				// dictionaries and lists, so a key reaching the last two branches is a list.
				if (Own(saved.Key.GetType()) && !(saved.Key is Array))
				{
					FieldInfo[] fields = FieldsOf(saved.Key.GetType()).ToArray();
					for (int i = 0; i < fields.Length; i++)
						fields[i].SetValue(saved.Key, saved.Value[i]);
					// Restoring the fields usually brings the items back too. The list is refilled
					// only when its items still differ by Equals.
					if (list != null && !list.Cast<object>().SequenceEqual(saved.Value.Skip(fields.Length)))
						Refill(list, saved.Value.Skip(fields.Length));
				}
				else if (dictionary != null)
				{
					dictionary.Clear();
					// The values were saved as key, value pairs, so their count is even.
					for (int i = 0; i < saved.Value.Length; i += 2)
						dictionary.Add(saved.Value[i], saved.Value[i + 1]);
				}
				else if (list.IsFixedSize)
					saved.Value.CopyTo((Array)list, 0);
				else
					Refill(list, saved.Value);
			}
			// This second pass runs after every object has its fields back. An own collection with
			// Clear() and AddRange(object[]) takes its current items again, so it does whatever it
			// does on adding, such as taking ownership of its items or announcing the change.
			foreach (object part in state.Keys.Where(p => Own(p.GetType()) && p is IEnumerable))
			{
				MethodInfo clear = part.GetType().GetMethod("Clear", Type.EmptyTypes), addRange = part.GetType().GetMethod("AddRange", new[] { typeof(object[]) });
				if (clear != null && addRange != null)
				{
					// The items are copied first, since Clear empties the collection being
					// enumerated.
					object[] items = ((IEnumerable)part).Cast<object>().ToArray();
					clear.Invoke(part, null);
					addRange.Invoke(part, new object[] { items });
				}
			}
			// Last, the component's simple properties are set to their restored value so that
			// their setters run. This covers properties declared in its own types that are
			// writable and not hidden from serialization.
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component))
				if (!property.IsReadOnly && Own(property.ComponentType) && (property.PropertyType.IsValueType || property.PropertyType == typeof(string)) && property.SerializationVisibility != DesignerSerializationVisibility.Hidden)
					property.SetValue(component, property.GetValue(component));
		}
	}
}
