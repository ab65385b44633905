using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Tests.FormulaBuilder
{
	/// <summary>
	/// Drives the dialogs through their own controls and private handlers, from inside their message loops.
	/// </summary>
	static class Dialogs
	{
		/// <summary>
		/// Static is included so static handlers are found too. Public members are not found with
		/// these flags.
		/// </summary>
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static T Get<T>(object owner, string field)
		{
			// Only fields declared on the runtime type are found. A wrong name gives a null
			// FieldInfo and a NullReferenceException.
			return (T)owner.GetType().GetField(field, Private).GetValue(owner);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			// Handler exceptions arrive wrapped in TargetInvocationException. An overloaded name
			// throws AmbiguousMatchException.
			return owner.GetType().GetMethod(method, Private).Invoke(owner, args);
		}

		/// <summary>
		/// Runs the action once a form of type T (and caption, if given) shows up: a modal dialog opened by another one's
		/// handler, not one open already. With repeat, it acts on every such form until the returned timer is disposed.
		/// </summary>
		public static Timer WhenShown<T>(Action<T> action, string caption = null, bool repeat = false) where T : Form
		{
			Timer timer = new Timer { Interval = 20 };
			// Forms open now are remembered, so the calling dialog is never picked.
			T[] open = Application.OpenForms.OfType<T>().ToArray();
			timer.Tick += (sender, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !open.Contains(f) && (caption == null || f.Text == caption));
				if (form == null)
					return;
				// The timer is disposed before the action, since the action may open a modal form
				// whose loop keeps the timer ticking.
				if (!repeat)
					timer.Dispose();
				action(form);
			};
			timer.Start();
			return timer;
		}

		public static IEnumerable<Control> Descendants(Control control)
		{
			// The walk is depth-first, each control before its children.
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
		}

		/// <summary>Shows a property grid over the component and presses its property's editor button (the last one, "...").</summary>
		public static void EditInPropertyGrid(object component, string property)
		{
			using (Form host = new Form())
			{
				PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = component };
				host.Controls.Add(grid);
				host.Show();
				// This assumes the property sits in the same category as the initially selected
				// item.
				grid.SelectedGridItem = grid.SelectedGridItem.Parent.GridItems[property];
				Descendants(grid).OfType<Button>().Last(b => b.Visible).PerformClick();
			}
		}

		public static UltraTreeNode Node(TreeNodesCollection nodes, string text)
		{
			foreach (UltraTreeNode node in nodes)
			{
				// The walk is depth-first, and the first node with that Text wins; the result is
				// null if none matches.
				UltraTreeNode found = node.Text == text ? node : Node(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Selects the node in the dialog's tree and presses Enter on it, as the user picks an operand or function.</summary>
		public static void Pick(Form dialog, string tree, string keyDownHandler, string text)
		{
			UltraTree control = Get<UltraTree>(dialog, tree);
			control.SelectedNode = Node(control.Nodes, text);
			Call(dialog, keyDownHandler, control, new KeyEventArgs(Keys.Enter));
		}

		public static void Click(Form dialog, string button)
		{
			Get<Button>(dialog, button).PerformClick();
		}

		public static void Type(Form dialog, string text)
		{
			Get<RichTextBox>(dialog, "formulaRichTextBox").SelectedText = text;
		}
	}
}
