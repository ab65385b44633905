/*
 * Drives the grid's group-columns property page against a fresh Surface. The constructor loads the
 * page from the grid. Tests edit it through its tree and private handlers, and ApplyChanges writes
 * the edits back to band 0. Layout flattens the band into group/level/position:key strings, so a
 * single string compares a whole arrangement.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DesignHost;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.Design;
using Xunit;
using static Tests.FormulaBuilder.Dialogs;

namespace Tests.Designers
{
	public class GroupColumnsTests
	{
		readonly Surface surface = new Surface();
		readonly UltraGridGroupColumnsPropControl page = new UltraGridGroupColumnsPropControl();

		public GroupColumnsTests()
		{
			// Loads the page from the grid's current layout; a test that changes the layout
			// afterwards must call InitializeControl again.
			this.page.InitializeControl(this.surface.Grid);
		}

		UltraGridBand Band { get { return this.surface.Grid.DisplayLayout.Bands[0]; } }
		TreeView Tree { get { return Get<TreeView>(this.page, "treeGroupCols"); } }
		/// <summary>
		/// The band sits one level under the tree's root, and its children are the groups.
		/// </summary>
		TreeNode BandNode { get { return this.Tree.Nodes[0].Nodes[0]; } }

		TreeNode Node(string text)
		{
			return Find(this.Tree.Nodes, text);
		}

		/// <summary>
		/// Depth-first: a node is checked before its children, so the first match in tree order
		/// wins; returns null if nothing matches.
		/// </summary>
		static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		string Layout()
		{
			// Ungrouped columns show '-' and sort on an empty key, so they come first; ties fall
			// to level, then visible position. For example, Person/0/1:City is column City in
			// group Person, level 0, position 1.
			return string.Join(" ", this.Band.Columns.OrderBy(c => c.Group == null ? "" : c.Group.Key).ThenBy(c => c.Level).ThenBy(c => c.Header.VisiblePosition)
				.Select(c => (c.Group == null ? "-" : c.Group.Key) + "/" + c.Level + "/" + c.Header.VisiblePosition + ":" + c.Key));
		}

		[Fact]
		public void G2_MovingAColumnToAnotherGroupIsAppliedToTheLayout()
		{
			// Drops City on the first child of Details; after applying, City takes position 0 in
			// Details and Age moves to position 1.
			Call(this.page, "DropOnObject", Node("City"), Node("Details").Nodes[0], true);
			Assert.True(this.page.IsDirty);
			this.page.ApplyChanges();
			Assert.Equal("Details/0/0:City Details/0/1:Age Person/0/0:Name", Layout());
		}

		[Fact]
		public void GroupsAndLevelColumnsWithGapsInTheirPositionsAreLoadedInOrderAndApplied()
		{
			// Leaves gaps: groups at positions 1 and 3, City at 2. After reloading, the groups
			// come in position order, and applying packs the positions back to 0 and 1.
			this.Band.Groups["Person"].Header.VisiblePosition = 3;
			this.Band.Groups["Details"].Header.VisiblePosition = 1;
			this.Band.Columns["City"].Header.VisiblePosition = 2;
			this.page.InitializeControl(this.surface.Grid);
			Assert.Equal(new[] { "Details", "Person" }, this.BandNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
			this.page.ApplyChanges();
			Assert.Equal("Details/0/0:Age Person/0/0:Name Person/0/1:City", Layout());
		}

		[Fact]
		public void RenamedBandIsAppliedToItsCaption()
		{
			this.BandNode.Text = "Customers";
			this.page.ApplyChanges();
			Assert.Equal("Customers", this.Band.Header.Caption);
		}

		[Fact]
		public void NewGroupLevelAndUnboundColumnAreAppliedToTheLayout()
		{
			this.Tree.SelectedNode = this.BandNode;
			Call(this.page, "AddGroup");
			this.Tree.SelectedNode = Node("Person");
			Call(this.page, "AddLevel");
			this.Tree.SelectedNode = this.BandNode;
			Call(this.page, "AddColumn");
			// Name moves to Person's second level, made by AddLevel, which gives level 1 and
			// position 0; the column made by AddColumn stays in no group.
			Call(this.page, "DropOnObject", Node("Name"), Node("Person").Nodes[1], true);
			this.page.ApplyChanges();
			Assert.Equal(3, this.Band.Groups.Count);
			Assert.Equal(2, this.Band.LevelCount);
			Assert.Contains("Person/1/0:Name", Layout());
			Assert.Contains(this.Band.Columns, c => !c.IsBound && c.Group == null);
		}
	}
}
