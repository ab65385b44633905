/*
 * Implements a design-time property page that shows a grid's bands as a tree of groups, levels and
 * columns and lets the user rearrange them with buttons, a context menu and drag and drop.
 * InitializeControl loads the grid's DisplayLayout into the tree. Every node carries a
 * TreeNodeInfo tag holding the grid object it stands for, plus New, Deleted and Hidden flags.
 * Edits change only the tree and its flags and then call Dirty; the grid itself is untouched until
 * ApplyChanges walks each band node, creates, removes or updates groups and columns, reassigns
 * group, level and visible position, and rebuilds the tree. If applying throws, the layout is
 * restored from a clone taken beforehand and the exception is rethrown.
 */
#region Using directives

using System;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// Property page for arranging the groups, levels and columns of a grid's bands.
	/// </summary>
	[ToolboxItem(false)]
	public class UltraGridGroupColumnsPropControl : Infragistics.Shared.UltraPropertyPageBase
	{
		#region Private Variables

		/// <summary>
		/// Text prefix of every level node; the rest of the text is the level's number, which
		/// RemoveLevel parses back with int.Parse, so level nodes must keep the form prefix plus
		/// digits, e.g. Level2.
		/// </summary>
		private const string		LevelNodeText = "Level";

		private TreeView			treeGroupCols;
		private System.ComponentModel.IContainer		components;
		private System.Windows.Forms.Button				buttonAddGroup;
		private System.Windows.Forms.Button				buttonRemoveGroup;
		private System.Windows.Forms.Button				buttonRemoveLevel;
		private System.Windows.Forms.Button				buttonAddLevel;
		private System.Windows.Forms.Button				buttonRemoveColumn;
		private System.Windows.Forms.Button				buttonAddColumn;
		private System.Windows.Forms.Label				labelGroup;
		private System.Windows.Forms.Label				labelLevel;
		private System.Windows.Forms.Label				labelColumn;
		private System.Windows.Forms.Label				labelInstruction;
		private System.Windows.Forms.Button				buttonShowHide;
        /// <summary>
        /// Images the tree shows per node; a node's image index is taken straight from a TreeImages
        /// value, so their order must match the images in the resource stream.
        /// </summary>
        private System.Windows.Forms.ImageList ilGroupCols;
		/// <summary>
		/// InitializeWizard sets exactly one of layout and band and clears the other; LoadTreeNodes
		/// and InternalApplyChanges check layout first and fall back to band.
		/// </summary>
		private UltraGridLayout							layout;
		private UltraGridBand							band;

		/// <summary>
		/// Node the current drag started from; the selection returns to it when the pointer is over
		/// an invalid target, leaves the tree or Escape is pressed.
		/// </summary>
		private TreeNode								originalNode;
		/// <summary>
		/// Last node DragOver evaluated, so repeated DragOver events over the same node are
		/// skipped; DragLeave clears it so the node is evaluated again on re-entry.
		/// </summary>
		private TreeNode								lastNode;
		/// <summary>
		/// True from ItemDrag until the drag ends; while set, UpdateButtonEnabledStates treats the
		/// selection as empty and disables every button.
		/// </summary>
		private bool									inDrag;

		private System.Windows.Forms.ContextMenu		contextMenuTree;
		private MenuItem menuItemAddGroup;
		private MenuItem menuItemAddLevel;
		private MenuItem menuItemAddColumn;
		private MenuItem menuItemSepRemove;
		private MenuItem menuItemRemove;
		private MenuItem menuItemRename;
		private MenuItem menuItemSepHidden;
		private MenuItem menuItemHidden;

		#endregion // Private Variables
		
		#region Inner Classes

		#region TreeNodeInfo

		/// <summary>
		/// Associates a treenode to an object
		/// </summary>
		private class TreeNodeInfo
		{
			/// <summary>
			/// Flags the node was loaded or created with; RemoveGroup checks its New flag to decide
			/// between deleting the node outright and marking it Deleted.
			/// </summary>
			private ObjectState			originalState;
			/// <summary>
			/// Flags after the user's edits; UpdateImageFromState, the enable logic and
			/// ApplyChangesToBand all read this one.
			/// </summary>
			private ObjectState			currentState;
        	/// <summary>
        	/// Grid object the node stands for: the layout, a band, a group or a column, or for
        	/// level nodes the level number as a boxed int. It is null for groups and unbound
        	/// columns created on the page until ApplyChanges creates the grid object.
        	/// </summary>
        	private object				associatedObject;
			/// <summary>
			/// For level nodes, the group that owns the level when it is known at creation; other
			/// node types leave it null.
			/// </summary>
			private object				referencedObject;
        	private NodeType			nodeType;

        	/// <summary>
        	/// Both the original and the current state start equal to the given state.
        	/// </summary>
        	public TreeNodeInfo(NodeType nodeType, object associatedObject, object referencedObject, ObjectState state)
			{
				this.associatedObject = associatedObject;
				this.referencedObject = referencedObject;
				this.nodeType = nodeType;
				this.currentState = originalState = state;
			}

			/// <summary>
			/// Gets or sets the currentState of the object associated with the node
			/// </summary>
			public ObjectState CurrentState
			{
				get
				{
					return this.currentState;
				}
				set
				{
					this.currentState = value;
				}
			}

			/// <summary>
			/// Gets the original state of the object associated with the node
			/// </summary>
			public ObjectState OriginalState
			{
				get
				{
					return this.originalState;
				}
			}

			/// <summary>
			/// Gets or sets the referenced object for this tree node
			/// </summary>
			public object ReferencedObject
			{
				get
				{
					return this.referencedObject;
				}
				set
				{
					this.referencedObject = value;
				}
			}

			/// <summary>
			/// Gets or sets the object associated the node
			/// </summary>
			public object AssociatedObject
			{
				get
				{
					return this.associatedObject;
				}
				set
				{
					this.associatedObject = value;
				}
			}

			/// <summary>
			/// Gets the object type of the object associated with the node
			/// </summary>
			public NodeType NodeType
			{
				get
				{
					return this.nodeType;
				}
			}

			/// <summary>
			/// Resets original state to the given state
			/// </summary>
			/// <param name="newState">New Original State</param>
			public void ResetOriginalState(ObjectState newState)
			{
				// Makes the given flags both the original and the current state, so the node no
				// longer differs from its starting point.
				this.originalState = this.currentState = newState;
			}
		}

		#endregion // TreeNodeInfo

		#region TreeDisplayNames

		/// <summary>
		/// Index of each picture in ilGroupCols; UpdateImageFromState casts the chosen value
		/// straight to the node's ImageIndex.
		/// </summary>
		private enum TreeImages
		{
			Band			= 0,
			BandHidden		= 1,
			Column			= 2, 
			ColumnHidden	= 3,
			Grid			= 4,
			Group			= 5,
			GroupDeleted	= 6,
			GroupHidden		= 7,
			GroupNew		= 8,
			Level			= 9,
			LevelDeleted	= 10,
			LevelNew		= 11,
			UBColumnDeleted	= 12,
			UBColumn		= 13,
			UBColumnHidden	= 14,
			UBColumnNew		= 15,
			GroupNewHidden	= 16,
			UBColumnNewHidden	= 17,
			GroupDeletedHidden = 18,
			UBColumnDeletedHidden = 19
		}

		#endregion // TreeDisplayNames

		#region ObjectState

		/// <summary>
		/// Defines the current state of an object
		/// </summary>
		[Flags]
		private enum ObjectState
		{
			/// <summary>
			/// Specifies that the object is hidden
			/// </summary>
			Hidden = 1,

			/// <summary>
			/// Specifies that the object is new
			/// </summary>
			New = 2,

			/// <summary>
			/// Specifies that the object is deleted
			/// </summary>
			Deleted = 4
		}

		#endregion // ObjectState

		#region NodeType

		/// <summary>
		/// Kind of object a node represents; GetNodeType reports Control for nodes without a
		/// TreeNodeInfo, so that value also stands for unknown nodes.
		/// </summary>
		private enum NodeType
		{
			/// <summary>
			/// Specifies that the object is the control (layout)
			/// </summary>
			Control = 0,

			/// <summary>
			/// Specifies that the object is a band
			/// </summary>
			Band = 1,

			/// <summary>
			/// Specifies that the object is a group
			/// </summary>
			Group = 2,

			/// <summary>
			/// Specifies that the object is a level
			/// </summary>
			Level = 3,

			/// <summary>
			/// Specifies that the object is a group/chaptered column
			/// </summary>
			Column = 4,

			/// <summary>
			/// Specifies that the object is unbound
			/// </summary>
			UnboundColumn = 5
		}

		#endregion // NodeType

		#endregion // Inner Classes

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraGridGroupColumnsPropControl()
		{
			// Builds the child controls from resources; the tree stays empty until
			// InitializeControl supplies a grid.
			InitializeComponent();
		}

		#endregion // Constructor

		#region Initialization/Finalization Methods

		/// <summary>
		/// Cleanup the resources used
		/// </summary>
		/// <param name="disposing">See <see cref="System.Windows.Forms.UserControl.Dispose(bool)"/></param>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the image list, so disposing it frees the tree's
			// images.
			if( disposing )
			{
				if ( this.components != null )
					this.components.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Initializes internals
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UltraGridGroupColumnsPropControl));
			this.treeGroupCols = new System.Windows.Forms.TreeView();
			this.contextMenuTree = new System.Windows.Forms.ContextMenu();
			this.menuItemAddGroup = new System.Windows.Forms.MenuItem();
			this.menuItemAddLevel = new System.Windows.Forms.MenuItem();
			this.menuItemAddColumn = new System.Windows.Forms.MenuItem();
			this.menuItemSepRemove = new System.Windows.Forms.MenuItem();
			this.menuItemRemove = new System.Windows.Forms.MenuItem();
			this.menuItemRename = new System.Windows.Forms.MenuItem();
			this.menuItemSepHidden = new System.Windows.Forms.MenuItem();
			this.menuItemHidden = new System.Windows.Forms.MenuItem();
			this.ilGroupCols = new System.Windows.Forms.ImageList(this.components);
			this.buttonAddGroup = new System.Windows.Forms.Button();
			this.buttonRemoveGroup = new System.Windows.Forms.Button();
			this.buttonRemoveLevel = new System.Windows.Forms.Button();
			this.buttonAddLevel = new System.Windows.Forms.Button();
			this.buttonRemoveColumn = new System.Windows.Forms.Button();
			this.buttonAddColumn = new System.Windows.Forms.Button();
			this.labelGroup = new System.Windows.Forms.Label();
			this.labelLevel = new System.Windows.Forms.Label();
			this.labelColumn = new System.Windows.Forms.Label();
			this.labelInstruction = new System.Windows.Forms.Label();
			this.buttonShowHide = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeGroupCols
			// 
			this.treeGroupCols.AccessibleDescription = resources.GetString("treeGroupCols.AccessibleDescription");
			this.treeGroupCols.AccessibleName = resources.GetString("treeGroupCols.AccessibleName");
			this.treeGroupCols.AllowDrop = true;
			this.treeGroupCols.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeGroupCols.Anchor")));
			this.treeGroupCols.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeGroupCols.BackgroundImage")));
			this.treeGroupCols.ContextMenu = this.contextMenuTree;
			this.treeGroupCols.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeGroupCols.Dock")));
			this.treeGroupCols.Enabled = ((bool)(resources.GetObject("treeGroupCols.Enabled")));
			this.treeGroupCols.Font = ((System.Drawing.Font)(resources.GetObject("treeGroupCols.Font")));
			this.treeGroupCols.HideSelection = false;
			this.treeGroupCols.ImageIndex = ((int)(resources.GetObject("treeGroupCols.ImageIndex")));
			this.treeGroupCols.ImageList = this.ilGroupCols;
			this.treeGroupCols.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeGroupCols.ImeMode")));
			this.treeGroupCols.Indent = ((int)(resources.GetObject("treeGroupCols.Indent")));
			this.treeGroupCols.ItemHeight = ((int)(resources.GetObject("treeGroupCols.ItemHeight")));
			this.treeGroupCols.Location = ((System.Drawing.Point)(resources.GetObject("treeGroupCols.Location")));
			this.treeGroupCols.Name = "treeGroupCols";
			this.treeGroupCols.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeGroupCols.RightToLeft")));
			this.treeGroupCols.SelectedImageIndex = ((int)(resources.GetObject("treeGroupCols.SelectedImageIndex")));
			this.treeGroupCols.Size = ((System.Drawing.Size)(resources.GetObject("treeGroupCols.Size")));
			this.treeGroupCols.TabIndex = ((int)(resources.GetObject("treeGroupCols.TabIndex")));
			this.treeGroupCols.Text = resources.GetString("treeGroupCols.Text");
			this.treeGroupCols.Visible = ((bool)(resources.GetObject("treeGroupCols.Visible")));
			this.treeGroupCols.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeGroupCols_MouseDown);
			this.treeGroupCols.DragOver += new System.Windows.Forms.DragEventHandler(this.treeGroupCols_DragOver);
			this.treeGroupCols.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeGroupCols_AfterSelect);
			this.treeGroupCols.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeGroupCols_AfterLabelEdit);
			this.treeGroupCols.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeGroupCols_QueryContinueDrag);
			this.treeGroupCols.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeGroupCols_ItemDrag);
			this.treeGroupCols.DragLeave += new System.EventHandler(this.treeGroupCols_DragLeave);
			this.treeGroupCols.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeGroupCols_DragDrop);
			// 
			// contextMenuTree
			// 
			this.contextMenuTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAddGroup,
            this.menuItemAddLevel,
            this.menuItemAddColumn,
            this.menuItemSepRemove,
            this.menuItemRemove,
            this.menuItemRename,
            this.menuItemSepHidden,
            this.menuItemHidden});
			this.contextMenuTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuTree.RightToLeft")));
			this.contextMenuTree.Popup += new System.EventHandler(this.contextMenuTree_Popup);
			// 
			// menuItemAddGroup
			// 
			this.menuItemAddGroup.Enabled = ((bool)(resources.GetObject("menuItemAddGroup.Enabled")));
			this.menuItemAddGroup.Index = 0;
			this.menuItemAddGroup.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAddGroup.Shortcut")));
			this.menuItemAddGroup.ShowShortcut = ((bool)(resources.GetObject("menuItemAddGroup.ShowShortcut")));
			this.menuItemAddGroup.Text = resources.GetString("menuItemAddGroup.Text");
			this.menuItemAddGroup.Visible = ((bool)(resources.GetObject("menuItemAddGroup.Visible")));
			this.menuItemAddGroup.Click += new System.EventHandler(this.menuItemAddGroup_Click);
			// 
			// menuItemAddLevel
			// 
			this.menuItemAddLevel.Enabled = ((bool)(resources.GetObject("menuItemAddLevel.Enabled")));
			this.menuItemAddLevel.Index = 1;
			this.menuItemAddLevel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAddLevel.Shortcut")));
			this.menuItemAddLevel.ShowShortcut = ((bool)(resources.GetObject("menuItemAddLevel.ShowShortcut")));
			this.menuItemAddLevel.Text = resources.GetString("menuItemAddLevel.Text");
			this.menuItemAddLevel.Visible = ((bool)(resources.GetObject("menuItemAddLevel.Visible")));
			this.menuItemAddLevel.Click += new System.EventHandler(this.menuItemAddLevel_Click);
			// 
			// menuItemAddColumn
			// 
			this.menuItemAddColumn.Enabled = ((bool)(resources.GetObject("menuItemAddColumn.Enabled")));
			this.menuItemAddColumn.Index = 2;
			this.menuItemAddColumn.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAddColumn.Shortcut")));
			this.menuItemAddColumn.ShowShortcut = ((bool)(resources.GetObject("menuItemAddColumn.ShowShortcut")));
			this.menuItemAddColumn.Text = resources.GetString("menuItemAddColumn.Text");
			this.menuItemAddColumn.Visible = ((bool)(resources.GetObject("menuItemAddColumn.Visible")));
			this.menuItemAddColumn.Click += new System.EventHandler(this.menuItemAddColumn_Click);
			// 
			// menuItemSepRemove
			// 
			this.menuItemSepRemove.Enabled = ((bool)(resources.GetObject("menuItemSepRemove.Enabled")));
			this.menuItemSepRemove.Index = 3;
			this.menuItemSepRemove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSepRemove.Shortcut")));
			this.menuItemSepRemove.ShowShortcut = ((bool)(resources.GetObject("menuItemSepRemove.ShowShortcut")));
			this.menuItemSepRemove.Text = resources.GetString("menuItemSepRemove.Text");
			this.menuItemSepRemove.Visible = ((bool)(resources.GetObject("menuItemSepRemove.Visible")));
			// 
			// menuItemRemove
			// 
			this.menuItemRemove.Enabled = ((bool)(resources.GetObject("menuItemRemove.Enabled")));
			this.menuItemRemove.Index = 4;
			this.menuItemRemove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRemove.Shortcut")));
			this.menuItemRemove.ShowShortcut = ((bool)(resources.GetObject("menuItemRemove.ShowShortcut")));
			this.menuItemRemove.Text = resources.GetString("menuItemRemove.Text");
			this.menuItemRemove.Visible = ((bool)(resources.GetObject("menuItemRemove.Visible")));
			this.menuItemRemove.Click += new System.EventHandler(this.menuItemRemove_Click);
			// 
			// menuItemRename
			// 
			this.menuItemRename.Enabled = ((bool)(resources.GetObject("menuItemRename.Enabled")));
			this.menuItemRename.Index = 5;
			this.menuItemRename.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRename.Shortcut")));
			this.menuItemRename.ShowShortcut = ((bool)(resources.GetObject("menuItemRename.ShowShortcut")));
			this.menuItemRename.Text = resources.GetString("menuItemRename.Text");
			this.menuItemRename.Visible = ((bool)(resources.GetObject("menuItemRename.Visible")));
			this.menuItemRename.Click += new System.EventHandler(this.menuItemRename_Click);
			// 
			// menuItemSepHidden
			// 
			this.menuItemSepHidden.Enabled = ((bool)(resources.GetObject("menuItemSepHidden.Enabled")));
			this.menuItemSepHidden.Index = 6;
			this.menuItemSepHidden.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSepHidden.Shortcut")));
			this.menuItemSepHidden.ShowShortcut = ((bool)(resources.GetObject("menuItemSepHidden.ShowShortcut")));
			this.menuItemSepHidden.Text = resources.GetString("menuItemSepHidden.Text");
			this.menuItemSepHidden.Visible = ((bool)(resources.GetObject("menuItemSepHidden.Visible")));
			// 
			// menuItemHidden
			// 
			this.menuItemHidden.Enabled = ((bool)(resources.GetObject("menuItemHidden.Enabled")));
			this.menuItemHidden.Index = 7;
			this.menuItemHidden.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemHidden.Shortcut")));
			this.menuItemHidden.ShowShortcut = ((bool)(resources.GetObject("menuItemHidden.ShowShortcut")));
			this.menuItemHidden.Text = resources.GetString("menuItemHidden.Text");
			this.menuItemHidden.Visible = ((bool)(resources.GetObject("menuItemHidden.Visible")));
			this.menuItemHidden.Click += new System.EventHandler(this.menuItemHidden_Click);
			// 
			// ilGroupCols
			// 
            this.ilGroupCols.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilGroupCols.ImageSize = ((System.Drawing.Size)(resources.GetObject("ilGroupCols.ImageSize")));
			this.ilGroupCols.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilGroupCols.ImageStream")));
			this.ilGroupCols.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buttonAddGroup
			// 
			this.buttonAddGroup.AccessibleDescription = resources.GetString("buttonAddGroup.AccessibleDescription");
			this.buttonAddGroup.AccessibleName = resources.GetString("buttonAddGroup.AccessibleName");
			this.buttonAddGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonAddGroup.Anchor")));
			this.buttonAddGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAddGroup.BackgroundImage")));
			this.buttonAddGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonAddGroup.Dock")));
			this.buttonAddGroup.Enabled = ((bool)(resources.GetObject("buttonAddGroup.Enabled")));
			this.buttonAddGroup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonAddGroup.FlatStyle")));
			this.buttonAddGroup.Font = ((System.Drawing.Font)(resources.GetObject("buttonAddGroup.Font")));
			this.buttonAddGroup.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddGroup.Image")));
			this.buttonAddGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAddGroup.ImageAlign")));
			this.buttonAddGroup.ImageIndex = ((int)(resources.GetObject("buttonAddGroup.ImageIndex")));
			this.buttonAddGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonAddGroup.ImeMode")));
			this.buttonAddGroup.Location = ((System.Drawing.Point)(resources.GetObject("buttonAddGroup.Location")));
			this.buttonAddGroup.Name = "buttonAddGroup";
			this.buttonAddGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonAddGroup.RightToLeft")));
			this.buttonAddGroup.Size = ((System.Drawing.Size)(resources.GetObject("buttonAddGroup.Size")));
			this.buttonAddGroup.TabIndex = ((int)(resources.GetObject("buttonAddGroup.TabIndex")));
			this.buttonAddGroup.Text = resources.GetString("buttonAddGroup.Text");
			this.buttonAddGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAddGroup.TextAlign")));
			this.buttonAddGroup.Visible = ((bool)(resources.GetObject("buttonAddGroup.Visible")));
			this.buttonAddGroup.Click += new System.EventHandler(this.buttonAddGroup_Click);
			// 
			// buttonRemoveGroup
			// 
			this.buttonRemoveGroup.AccessibleDescription = resources.GetString("buttonRemoveGroup.AccessibleDescription");
			this.buttonRemoveGroup.AccessibleName = resources.GetString("buttonRemoveGroup.AccessibleName");
			this.buttonRemoveGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonRemoveGroup.Anchor")));
			this.buttonRemoveGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRemoveGroup.BackgroundImage")));
			this.buttonRemoveGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonRemoveGroup.Dock")));
			this.buttonRemoveGroup.Enabled = ((bool)(resources.GetObject("buttonRemoveGroup.Enabled")));
			this.buttonRemoveGroup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonRemoveGroup.FlatStyle")));
			this.buttonRemoveGroup.Font = ((System.Drawing.Font)(resources.GetObject("buttonRemoveGroup.Font")));
			this.buttonRemoveGroup.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveGroup.Image")));
			this.buttonRemoveGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRemoveGroup.ImageAlign")));
			this.buttonRemoveGroup.ImageIndex = ((int)(resources.GetObject("buttonRemoveGroup.ImageIndex")));
			this.buttonRemoveGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonRemoveGroup.ImeMode")));
			this.buttonRemoveGroup.Location = ((System.Drawing.Point)(resources.GetObject("buttonRemoveGroup.Location")));
			this.buttonRemoveGroup.Name = "buttonRemoveGroup";
			this.buttonRemoveGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonRemoveGroup.RightToLeft")));
			this.buttonRemoveGroup.Size = ((System.Drawing.Size)(resources.GetObject("buttonRemoveGroup.Size")));
			this.buttonRemoveGroup.TabIndex = ((int)(resources.GetObject("buttonRemoveGroup.TabIndex")));
			this.buttonRemoveGroup.Text = resources.GetString("buttonRemoveGroup.Text");
			this.buttonRemoveGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRemoveGroup.TextAlign")));
			this.buttonRemoveGroup.Visible = ((bool)(resources.GetObject("buttonRemoveGroup.Visible")));
			this.buttonRemoveGroup.Click += new System.EventHandler(this.buttonRemoveGroup_Click);
			// 
			// buttonRemoveLevel
			// 
			this.buttonRemoveLevel.AccessibleDescription = resources.GetString("buttonRemoveLevel.AccessibleDescription");
			this.buttonRemoveLevel.AccessibleName = resources.GetString("buttonRemoveLevel.AccessibleName");
			this.buttonRemoveLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonRemoveLevel.Anchor")));
			this.buttonRemoveLevel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRemoveLevel.BackgroundImage")));
			this.buttonRemoveLevel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonRemoveLevel.Dock")));
			this.buttonRemoveLevel.Enabled = ((bool)(resources.GetObject("buttonRemoveLevel.Enabled")));
			this.buttonRemoveLevel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonRemoveLevel.FlatStyle")));
			this.buttonRemoveLevel.Font = ((System.Drawing.Font)(resources.GetObject("buttonRemoveLevel.Font")));
			this.buttonRemoveLevel.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveLevel.Image")));
			this.buttonRemoveLevel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRemoveLevel.ImageAlign")));
			this.buttonRemoveLevel.ImageIndex = ((int)(resources.GetObject("buttonRemoveLevel.ImageIndex")));
			this.buttonRemoveLevel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonRemoveLevel.ImeMode")));
			this.buttonRemoveLevel.Location = ((System.Drawing.Point)(resources.GetObject("buttonRemoveLevel.Location")));
			this.buttonRemoveLevel.Name = "buttonRemoveLevel";
			this.buttonRemoveLevel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonRemoveLevel.RightToLeft")));
			this.buttonRemoveLevel.Size = ((System.Drawing.Size)(resources.GetObject("buttonRemoveLevel.Size")));
			this.buttonRemoveLevel.TabIndex = ((int)(resources.GetObject("buttonRemoveLevel.TabIndex")));
			this.buttonRemoveLevel.Text = resources.GetString("buttonRemoveLevel.Text");
			this.buttonRemoveLevel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRemoveLevel.TextAlign")));
			this.buttonRemoveLevel.Visible = ((bool)(resources.GetObject("buttonRemoveLevel.Visible")));
			this.buttonRemoveLevel.Click += new System.EventHandler(this.buttonRemoveLevel_Click);
			// 
			// buttonAddLevel
			// 
			this.buttonAddLevel.AccessibleDescription = resources.GetString("buttonAddLevel.AccessibleDescription");
			this.buttonAddLevel.AccessibleName = resources.GetString("buttonAddLevel.AccessibleName");
			this.buttonAddLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonAddLevel.Anchor")));
			this.buttonAddLevel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAddLevel.BackgroundImage")));
			this.buttonAddLevel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonAddLevel.Dock")));
			this.buttonAddLevel.Enabled = ((bool)(resources.GetObject("buttonAddLevel.Enabled")));
			this.buttonAddLevel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonAddLevel.FlatStyle")));
			this.buttonAddLevel.Font = ((System.Drawing.Font)(resources.GetObject("buttonAddLevel.Font")));
			this.buttonAddLevel.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddLevel.Image")));
			this.buttonAddLevel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAddLevel.ImageAlign")));
			this.buttonAddLevel.ImageIndex = ((int)(resources.GetObject("buttonAddLevel.ImageIndex")));
			this.buttonAddLevel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonAddLevel.ImeMode")));
			this.buttonAddLevel.Location = ((System.Drawing.Point)(resources.GetObject("buttonAddLevel.Location")));
			this.buttonAddLevel.Name = "buttonAddLevel";
			this.buttonAddLevel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonAddLevel.RightToLeft")));
			this.buttonAddLevel.Size = ((System.Drawing.Size)(resources.GetObject("buttonAddLevel.Size")));
			this.buttonAddLevel.TabIndex = ((int)(resources.GetObject("buttonAddLevel.TabIndex")));
			this.buttonAddLevel.Text = resources.GetString("buttonAddLevel.Text");
			this.buttonAddLevel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAddLevel.TextAlign")));
			this.buttonAddLevel.Visible = ((bool)(resources.GetObject("buttonAddLevel.Visible")));
			this.buttonAddLevel.Click += new System.EventHandler(this.buttonAddLevel_Click);
			// 
			// buttonRemoveColumn
			// 
			this.buttonRemoveColumn.AccessibleDescription = resources.GetString("buttonRemoveColumn.AccessibleDescription");
			this.buttonRemoveColumn.AccessibleName = resources.GetString("buttonRemoveColumn.AccessibleName");
			this.buttonRemoveColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonRemoveColumn.Anchor")));
			this.buttonRemoveColumn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRemoveColumn.BackgroundImage")));
			this.buttonRemoveColumn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonRemoveColumn.Dock")));
			this.buttonRemoveColumn.Enabled = ((bool)(resources.GetObject("buttonRemoveColumn.Enabled")));
			this.buttonRemoveColumn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonRemoveColumn.FlatStyle")));
			this.buttonRemoveColumn.Font = ((System.Drawing.Font)(resources.GetObject("buttonRemoveColumn.Font")));
			this.buttonRemoveColumn.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveColumn.Image")));
			this.buttonRemoveColumn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRemoveColumn.ImageAlign")));
			this.buttonRemoveColumn.ImageIndex = ((int)(resources.GetObject("buttonRemoveColumn.ImageIndex")));
			this.buttonRemoveColumn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonRemoveColumn.ImeMode")));
			this.buttonRemoveColumn.Location = ((System.Drawing.Point)(resources.GetObject("buttonRemoveColumn.Location")));
			this.buttonRemoveColumn.Name = "buttonRemoveColumn";
			this.buttonRemoveColumn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonRemoveColumn.RightToLeft")));
			this.buttonRemoveColumn.Size = ((System.Drawing.Size)(resources.GetObject("buttonRemoveColumn.Size")));
			this.buttonRemoveColumn.TabIndex = ((int)(resources.GetObject("buttonRemoveColumn.TabIndex")));
			this.buttonRemoveColumn.Text = resources.GetString("buttonRemoveColumn.Text");
			this.buttonRemoveColumn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRemoveColumn.TextAlign")));
			this.buttonRemoveColumn.Visible = ((bool)(resources.GetObject("buttonRemoveColumn.Visible")));
			this.buttonRemoveColumn.Click += new System.EventHandler(this.buttonRemoveColumn_Click);
			// 
			// buttonAddColumn
			// 
			this.buttonAddColumn.AccessibleDescription = resources.GetString("buttonAddColumn.AccessibleDescription");
			this.buttonAddColumn.AccessibleName = resources.GetString("buttonAddColumn.AccessibleName");
			this.buttonAddColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonAddColumn.Anchor")));
			this.buttonAddColumn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAddColumn.BackgroundImage")));
			this.buttonAddColumn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonAddColumn.Dock")));
			this.buttonAddColumn.Enabled = ((bool)(resources.GetObject("buttonAddColumn.Enabled")));
			this.buttonAddColumn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonAddColumn.FlatStyle")));
			this.buttonAddColumn.Font = ((System.Drawing.Font)(resources.GetObject("buttonAddColumn.Font")));
			this.buttonAddColumn.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddColumn.Image")));
			this.buttonAddColumn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAddColumn.ImageAlign")));
			this.buttonAddColumn.ImageIndex = ((int)(resources.GetObject("buttonAddColumn.ImageIndex")));
			this.buttonAddColumn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonAddColumn.ImeMode")));
			this.buttonAddColumn.Location = ((System.Drawing.Point)(resources.GetObject("buttonAddColumn.Location")));
			this.buttonAddColumn.Name = "buttonAddColumn";
			this.buttonAddColumn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonAddColumn.RightToLeft")));
			this.buttonAddColumn.Size = ((System.Drawing.Size)(resources.GetObject("buttonAddColumn.Size")));
			this.buttonAddColumn.TabIndex = ((int)(resources.GetObject("buttonAddColumn.TabIndex")));
			this.buttonAddColumn.Text = resources.GetString("buttonAddColumn.Text");
			this.buttonAddColumn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonAddColumn.TextAlign")));
			this.buttonAddColumn.Visible = ((bool)(resources.GetObject("buttonAddColumn.Visible")));
			this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
			// 
			// labelGroup
			// 
			this.labelGroup.AccessibleDescription = resources.GetString("labelGroup.AccessibleDescription");
			this.labelGroup.AccessibleName = resources.GetString("labelGroup.AccessibleName");
			this.labelGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelGroup.Anchor")));
			this.labelGroup.AutoSize = ((bool)(resources.GetObject("labelGroup.AutoSize")));
			this.labelGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelGroup.Dock")));
			this.labelGroup.Enabled = ((bool)(resources.GetObject("labelGroup.Enabled")));
			this.labelGroup.Font = ((System.Drawing.Font)(resources.GetObject("labelGroup.Font")));
			this.labelGroup.Image = ((System.Drawing.Image)(resources.GetObject("labelGroup.Image")));
			this.labelGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelGroup.ImageAlign")));
			this.labelGroup.ImageIndex = ((int)(resources.GetObject("labelGroup.ImageIndex")));
			this.labelGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelGroup.ImeMode")));
			this.labelGroup.Location = ((System.Drawing.Point)(resources.GetObject("labelGroup.Location")));
			this.labelGroup.Name = "labelGroup";
			this.labelGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelGroup.RightToLeft")));
			this.labelGroup.Size = ((System.Drawing.Size)(resources.GetObject("labelGroup.Size")));
			this.labelGroup.TabIndex = ((int)(resources.GetObject("labelGroup.TabIndex")));
			this.labelGroup.Text = resources.GetString("labelGroup.Text");
			this.labelGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelGroup.TextAlign")));
			this.labelGroup.Visible = ((bool)(resources.GetObject("labelGroup.Visible")));
			// 
			// labelLevel
			// 
			this.labelLevel.AccessibleDescription = resources.GetString("labelLevel.AccessibleDescription");
			this.labelLevel.AccessibleName = resources.GetString("labelLevel.AccessibleName");
			this.labelLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLevel.Anchor")));
			this.labelLevel.AutoSize = ((bool)(resources.GetObject("labelLevel.AutoSize")));
			this.labelLevel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLevel.Dock")));
			this.labelLevel.Enabled = ((bool)(resources.GetObject("labelLevel.Enabled")));
			this.labelLevel.Font = ((System.Drawing.Font)(resources.GetObject("labelLevel.Font")));
			this.labelLevel.Image = ((System.Drawing.Image)(resources.GetObject("labelLevel.Image")));
			this.labelLevel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLevel.ImageAlign")));
			this.labelLevel.ImageIndex = ((int)(resources.GetObject("labelLevel.ImageIndex")));
			this.labelLevel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLevel.ImeMode")));
			this.labelLevel.Location = ((System.Drawing.Point)(resources.GetObject("labelLevel.Location")));
			this.labelLevel.Name = "labelLevel";
			this.labelLevel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLevel.RightToLeft")));
			this.labelLevel.Size = ((System.Drawing.Size)(resources.GetObject("labelLevel.Size")));
			this.labelLevel.TabIndex = ((int)(resources.GetObject("labelLevel.TabIndex")));
			this.labelLevel.Text = resources.GetString("labelLevel.Text");
			this.labelLevel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLevel.TextAlign")));
			this.labelLevel.Visible = ((bool)(resources.GetObject("labelLevel.Visible")));
			// 
			// labelColumn
			// 
			this.labelColumn.AccessibleDescription = resources.GetString("labelColumn.AccessibleDescription");
			this.labelColumn.AccessibleName = resources.GetString("labelColumn.AccessibleName");
			this.labelColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelColumn.Anchor")));
			this.labelColumn.AutoSize = ((bool)(resources.GetObject("labelColumn.AutoSize")));
			this.labelColumn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelColumn.Dock")));
			this.labelColumn.Enabled = ((bool)(resources.GetObject("labelColumn.Enabled")));
			this.labelColumn.Font = ((System.Drawing.Font)(resources.GetObject("labelColumn.Font")));
			this.labelColumn.Image = ((System.Drawing.Image)(resources.GetObject("labelColumn.Image")));
			this.labelColumn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelColumn.ImageAlign")));
			this.labelColumn.ImageIndex = ((int)(resources.GetObject("labelColumn.ImageIndex")));
			this.labelColumn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelColumn.ImeMode")));
			this.labelColumn.Location = ((System.Drawing.Point)(resources.GetObject("labelColumn.Location")));
			this.labelColumn.Name = "labelColumn";
			this.labelColumn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelColumn.RightToLeft")));
			this.labelColumn.Size = ((System.Drawing.Size)(resources.GetObject("labelColumn.Size")));
			this.labelColumn.TabIndex = ((int)(resources.GetObject("labelColumn.TabIndex")));
			this.labelColumn.Text = resources.GetString("labelColumn.Text");
			this.labelColumn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelColumn.TextAlign")));
			this.labelColumn.Visible = ((bool)(resources.GetObject("labelColumn.Visible")));
			// 
			// labelInstruction
			// 
			this.labelInstruction.AccessibleDescription = resources.GetString("labelInstruction.AccessibleDescription");
			this.labelInstruction.AccessibleName = resources.GetString("labelInstruction.AccessibleName");
			this.labelInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelInstruction.Anchor")));
			this.labelInstruction.AutoSize = ((bool)(resources.GetObject("labelInstruction.AutoSize")));
			this.labelInstruction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelInstruction.Dock")));
			this.labelInstruction.Enabled = ((bool)(resources.GetObject("labelInstruction.Enabled")));
			this.labelInstruction.Font = ((System.Drawing.Font)(resources.GetObject("labelInstruction.Font")));
			this.labelInstruction.Image = ((System.Drawing.Image)(resources.GetObject("labelInstruction.Image")));
			this.labelInstruction.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInstruction.ImageAlign")));
			this.labelInstruction.ImageIndex = ((int)(resources.GetObject("labelInstruction.ImageIndex")));
			this.labelInstruction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelInstruction.ImeMode")));
			this.labelInstruction.Location = ((System.Drawing.Point)(resources.GetObject("labelInstruction.Location")));
			this.labelInstruction.Name = "labelInstruction";
			this.labelInstruction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelInstruction.RightToLeft")));
			this.labelInstruction.Size = ((System.Drawing.Size)(resources.GetObject("labelInstruction.Size")));
			this.labelInstruction.TabIndex = ((int)(resources.GetObject("labelInstruction.TabIndex")));
			this.labelInstruction.Text = resources.GetString("labelInstruction.Text");
			this.labelInstruction.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInstruction.TextAlign")));
			this.labelInstruction.Visible = ((bool)(resources.GetObject("labelInstruction.Visible")));
			// 
			// buttonShowHide
			// 
			this.buttonShowHide.AccessibleDescription = resources.GetString("buttonShowHide.AccessibleDescription");
			this.buttonShowHide.AccessibleName = resources.GetString("buttonShowHide.AccessibleName");
			this.buttonShowHide.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonShowHide.Anchor")));
			this.buttonShowHide.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonShowHide.BackgroundImage")));
			this.buttonShowHide.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonShowHide.Dock")));
			this.buttonShowHide.Enabled = ((bool)(resources.GetObject("buttonShowHide.Enabled")));
			this.buttonShowHide.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonShowHide.FlatStyle")));
			this.buttonShowHide.Font = ((System.Drawing.Font)(resources.GetObject("buttonShowHide.Font")));
			this.buttonShowHide.Image = ((System.Drawing.Image)(resources.GetObject("buttonShowHide.Image")));
			this.buttonShowHide.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonShowHide.ImageAlign")));
			this.buttonShowHide.ImageIndex = ((int)(resources.GetObject("buttonShowHide.ImageIndex")));
			this.buttonShowHide.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonShowHide.ImeMode")));
			this.buttonShowHide.Location = ((System.Drawing.Point)(resources.GetObject("buttonShowHide.Location")));
			this.buttonShowHide.Name = "buttonShowHide";
			this.buttonShowHide.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonShowHide.RightToLeft")));
			this.buttonShowHide.Size = ((System.Drawing.Size)(resources.GetObject("buttonShowHide.Size")));
			this.buttonShowHide.TabIndex = ((int)(resources.GetObject("buttonShowHide.TabIndex")));
			this.buttonShowHide.Text = resources.GetString("buttonShowHide.Text");
			this.buttonShowHide.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonShowHide.TextAlign")));
			this.buttonShowHide.Visible = ((bool)(resources.GetObject("buttonShowHide.Visible")));
			this.buttonShowHide.Click += new System.EventHandler(this.buttonShowHide_Click);
			// 
			// UltraGridGroupColumnsPropControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonShowHide,
            this.labelInstruction,
            this.labelColumn,
            this.labelLevel,
            this.labelGroup,
            this.buttonRemoveColumn,
            this.buttonAddColumn,
            this.buttonRemoveLevel,
            this.buttonAddLevel,
            this.buttonRemoveGroup,
            this.buttonAddGroup,
            this.treeGroupCols});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "UltraGridGroupColumnsPropControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Rebuilds the tree from the current layout or band between BeginUpdate and EndUpdate so
		/// it repaints once, then refreshes the buttons because the old selection is gone. Flags on
		/// the new nodes come from the grid as it now is, so earlier New and Deleted marks are
		/// dropped.
		/// </summary>
		private void InitializeTree()
		{
			this.treeGroupCols.BeginUpdate();
			this.treeGroupCols.Nodes.Clear();

			//Fill the tree
			this.LoadTreeNodes();

			this.treeGroupCols.EndUpdate();

			this.UpdateButtonEnabledStates();
		}

		/// <summary>
		/// Maps a node's type and current flags to its picture and is called after every flag
		/// change. For groups and unbound columns Hidden is tested first, then New, then Deleted;
		/// e.g. a group flagged Hidden and New shows GroupNewHidden, and one flagged Deleted alone
		/// shows GroupDeleted. Bands and bound columns only distinguish hidden, levels ignore
		/// hidden, and the root shows Grid.
		/// </summary>
		private void UpdateImageFromState(TreeNode node)
		{
			// A missing node or tag throws, while a tag of another type is silently ignored.
			if ( node == null || node.Tag == null )
				throw new ArgumentNullException();

			TreeNodeInfo tniNode = node.Tag as TreeNodeInfo;
			if ( tniNode == null )
				return;

			TreeImages	image;
			bool		hidden	= ((tniNode.CurrentState & ObjectState.Hidden) == ObjectState.Hidden);
			bool		isNew	= ((tniNode.CurrentState & ObjectState.New) == ObjectState.New);
			bool		deleted	= ((tniNode.CurrentState & ObjectState.Deleted) == ObjectState.Deleted);

			switch(tniNode.NodeType)
			{
				case NodeType.Control:
					image = TreeImages.Grid;
					break;
				case NodeType.Band:
					image = hidden ? TreeImages.BandHidden : TreeImages.Band;
					break;
				case NodeType.Group:
					image = hidden ? (isNew ? TreeImages.GroupNewHidden :
						(deleted ? TreeImages.GroupDeletedHidden : TreeImages.GroupHidden)) : (isNew ? TreeImages.GroupNew :
						(deleted ? TreeImages.GroupDeleted : TreeImages.Group));
					break;
				case NodeType.Level:
					image = isNew ? TreeImages.LevelNew : (deleted ? TreeImages.LevelDeleted : TreeImages.Level);
					break;
				case NodeType.Column:
					image = hidden ? TreeImages.ColumnHidden : TreeImages.Column;
					break;
				case NodeType.UnboundColumn:
					image = hidden ? (isNew ? TreeImages.UBColumnNewHidden : (deleted ? TreeImages.UBColumnDeletedHidden : TreeImages.UBColumnHidden)) :
						(isNew ? TreeImages.UBColumnNew : (deleted ? TreeImages.UBColumnDeleted : TreeImages.UBColumn));
					break;
				default:
					image = TreeImages.Grid;
					break;
			}

			node.ImageIndex = node.SelectedImageIndex = (int)image;
		}

		/// <summary>
		/// Populates the tree with the layout's pertinent band information
		/// </summary>
		private void LoadTreeNodes()
		{
			// With a whole layout the root is a grid node holding one node per band; with a single
			// band the band node itself is the root. ObjectState.New & ~ObjectState.New is simply
			// the value 0, meaning no flags set.
			if ( this.layout != null )
			{
				TreeNode tnGrid = new TreeNode(SR.GetString("GroupsAndColumnsControlNode"));
				this.treeGroupCols.Nodes.Add(tnGrid);
				tnGrid.Tag = new TreeNodeInfo(NodeType.Control, this.layout, null, ObjectState.New & ~ObjectState.New);
				this.UpdateImageFromState(tnGrid);

				foreach(UltraGridBand band in this.layout.Bands)
				{
					TreeNode tnBand = new TreeNode(band.Header.Caption);
					tnGrid.Nodes.Add(tnBand);
					// A band starts Hidden when the grid band is hidden, otherwise with no flags.
					tnBand.Tag = new TreeNodeInfo(NodeType.Band, band, null, band.Hidden ? ObjectState.Hidden : ObjectState.New & ~ObjectState.New);
					this.UpdateImageFromState(tnBand);

					this.LoadBandNodes(band, tnBand);
				}

				tnGrid.Expand();
			}
			else if ( this.band != null )
			{
				TreeNode tnBand = new TreeNode(this.band.Header.Caption);
				this.treeGroupCols.Nodes.Add(tnBand);
				tnBand.Tag = new TreeNodeInfo(NodeType.Band, this.band, null, this.band.Hidden ? ObjectState.Hidden : ObjectState.New & ~ObjectState.New);
				this.UpdateImageFromState(tnBand);

				this.LoadBandNodes(this.band, tnBand);

				tnBand.Expand();
			}
		}

		/// <summary>
		/// Populates a given TreeNode with the band's pertinent group and column info
		/// </summary>
		/// <param name="band"></param>
		/// <param name="parent"></param>
		private void LoadBandNodes(UltraGridBand band, TreeNode parent)
		{
			//Add the groups

			int iVisiblePosition;
			UltraGridGroup group;
			//The groups in visible order (their positions may have gaps or repeat)
			UltraGridGroup[] groups = band.Groups.Cast<UltraGridGroup>().OrderBy(g => g.Header.VisiblePosition).ToArray();

			// Groups are added first, in visible order: position p selects the group whose index
			// in the sorted array is p. OrderBy is stable, so groups sharing a VisiblePosition
			// keep their collection order, and gaps such as positions 0, 5, 9 still yield tree
			// order 0, 1, 2.
			for ( iVisiblePosition = 0 ; iVisiblePosition < band.Groups.Count ; iVisiblePosition++ )
			{
				group = null;
				for ( int i = 0 ; i < band.Groups.Count ; i++ )
				{
					if ( Array.IndexOf(groups, band.Groups[i]) == iVisiblePosition )
					{
						group = band.Groups[i];
						break;
					}
				}

				// Each group node receives its levels and their columns before the next group is
				// added.
				TreeNode tnGroup = new TreeNode(group.Header.Caption);
				parent.Nodes.Add(tnGroup);
				tnGroup.Tag = new TreeNodeInfo(NodeType.Group, group, null, group.Hidden ? ObjectState.Hidden : ObjectState.New & ~ObjectState.New);
				this.UpdateImageFromState(tnGroup);

				this.LoadGroupColumnsNodes(group, tnGroup);
			}

			//Add the columns

			iVisiblePosition = 0;
			UltraGridColumn column;

			// Ungrouped columns follow the groups. The scan looks for the ungrouped column at
			// position iVisiblePosition; when none is found the position advances and i is
			// decremented so the same slot is tried again. E.g. ungrouped columns at positions 0
			// and 2: the first pass finds position 0, the next finds nothing at 1, advances to 2,
			// and the retry finds the second column.
			for ( int i = 0 ; i < band.Columns.Count ; i++ )
			{
				column = null;
				for ( int j = 0 ; j < band.Columns.Count ; j++ )
				{
					if ( band.Columns[j].Group == null && band.Columns[j].Header.VisiblePosition == iVisiblePosition )
					{
						column = band.Columns[j];
						break;
					}
				}

				if ( column == null )
				{
					// Advancing stops once the position reaches the column count; the slot is then
					// passed over without a retry.
					if ( iVisiblePosition < band.Columns.Count )
					{
						iVisiblePosition++;
						i--;
					}

					continue;
				}

				if ( column.Group == null )
				{
					TreeNode tnColumn = new TreeNode(column.Header.Caption);
					parent.Nodes.Add(tnColumn);
					// Bound columns become Column nodes and unbound ones UnboundColumn nodes,
					// which are the only columns this page can add or remove.
					tnColumn.Tag = new TreeNodeInfo(column.IsBound ? NodeType.Column : NodeType.UnboundColumn, column, null, column.Hidden ? ObjectState.Hidden : ObjectState.New & ~ObjectState.New);
					this.UpdateImageFromState(tnColumn);
					iVisiblePosition++;
				}
			}
		}

		/// <summary>
		/// Populates a given TreeNode with the band's pertinent column info
		/// </summary>
		/// <param name="group"></param>
		/// <param name="parent"></param>
		private void LoadGroupColumnsNodes(UltraGridGroup group, TreeNode parent)
		{
			// Every group gets one level node per band level, because LevelCount belongs to the
			// band; each level's tag holds its number and the owning group.
			int iVisiblePosition;
			UltraGridColumn column;

			for ( int i = 0 ; i < group.Band.LevelCount ; i++ )
			{
				TreeNode tnLevel = new TreeNode(LevelNodeText + i.ToString());
				parent.Nodes.Add(tnLevel);
				tnLevel.Tag = new TreeNodeInfo(NodeType.Level, i, group, ObjectState.New & ~ObjectState.New);
				this.UpdateImageFromState(tnLevel);

				iVisiblePosition = 0;
				//The level's columns in visible order (their positions may have gaps)
				UltraGridColumn[] levelColumns = group.Band.Columns.Cast<UltraGridColumn>().Where(c => c.Group == group && c.Level == i).OrderBy(c => c.Header.VisiblePosition).ToArray();

				// The level's columns are taken in ascending VisiblePosition; the inner search
				// picks the one whose place in that order equals iVisiblePosition, so gaps between
				// positions do not stop the listing.
				for ( int j = 0 ; j < group.Columns.Count ; j++ )
				{
					column = null;

					for ( int k = 0 ; k < group.Columns.Count ; k++ )
					{
						if ( group.Columns[k].Level == i && Array.IndexOf(levelColumns, group.Columns[k]) == iVisiblePosition )
						{
							column = group.Columns[k];
							break;
						}
					}

					// The level is finished once no column holds the next place.
					if ( column == null || column.Level != i )
						break;

					TreeNode tnColumn = new TreeNode(column.Header.Caption);
					tnLevel.Nodes.Add(tnColumn);
					tnColumn.Tag = new TreeNodeInfo(column.IsBound ? NodeType.Column : NodeType.UnboundColumn, column, null, column.Hidden ? ObjectState.Hidden : ObjectState.New & ~ObjectState.New);
					this.UpdateImageFromState(tnColumn);

					iVisiblePosition++;
				}
			}
		}

		/// <summary>
		/// Targets the whole layout, with every band shown under a grid root node;
		/// InitializeControl calls this overload.
		/// </summary>
		private void InitializeWizard(UltraGridLayout layout)
		{
			if ( layout == null )
				throw new ArgumentNullException();

			this.layout = layout;
			this.band = null;

			this.InitializeTree();
		}

		/// <summary>
		/// Targets one band; the tree then starts at that band's node.
		/// </summary>
		private void InitializeWizard(UltraGridBand band)
		{
			if ( band == null )
				throw new ArgumentNullException();

			this.band = band;
			this.layout = null;

			this.InitializeTree();
		}

		#endregion

		#region Support Methods

		/// <summary>
		/// Decides whether ItemDrag may start a drag: groups and columns while not deleted, and
		/// levels while neither they nor their group are deleted. The root and bands never move.
		/// </summary>
		private bool CanDragObject(TreeNode node)
		{
			if ( node == null )
				return false;

			TreeNodeInfo tni = node.Tag as TreeNodeInfo;

			if ( tni == null )
				return false;

			switch(tni.NodeType)
			{
				case NodeType.Group:
				case NodeType.Column:
				case NodeType.UnboundColumn:
					return !((tni.CurrentState & ObjectState.Deleted) == ObjectState.Deleted);
				case NodeType.Level:
					//If level is deleted, return false
					if ( (tni.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
						return false;

					//Get the info of the parent of the level
					tni = node.Parent.Tag as TreeNodeInfo;

					//If any problem occurred, or parent is deleted, return false
					if ( tni == null || (tni.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
						return false;

					return true;
				case NodeType.Control:
				default:
					return false;
			}


		}

		/// <summary>
		/// With updateState false this only reports whether the node can be hidden, which drives
		/// buttonShowHide; with true it also toggles the Hidden flag by XOR and repaints. The root,
		/// levels and chaptered columns cannot be hidden; bands, groups and other columns can.
		/// </summary>
		private bool HideObject(TreeNode node, bool updateState)
		{
			if ( node == null )
				return false;

			TreeNodeInfo tni = node.Tag as TreeNodeInfo;

			if ( tni == null || tni.NodeType == NodeType.Control || tni.NodeType == NodeType.Level )
				return false;

			UltraGridColumn column = tni.AssociatedObject as UltraGridColumn;

			if ( column != null && column.IsChaptered )
				return false;

			if ( updateState )
			{
				tni.CurrentState ^= ObjectState.Hidden;
				this.UpdateImageFromState(node);
			}

			return true;
		}

		/// <summary>
		/// Refreshes every button from the selected node. During a drag the selection follows the
		/// pointer, so the node is treated as null and all buttons are disabled.
		/// </summary>
		private void UpdateButtonEnabledStates()
		{
			TreeNode node = this.treeGroupCols.SelectedNode;

			if ( this.inDrag )
				node = null;

			TreeNodeInfo tni = node == null ? null : node.Tag as TreeNodeInfo;

			this.UpdateColumnButtonEnabledStates(tni);

			this.UpdateGroupButtonEnabledStates(tni);

			this.UpdateLevelButtonEnabledStates(tni, node);

			// HideObject is used here only as a query, with no state change.
			this.buttonShowHide.Enabled = this.HideObject(node, false);
		}

		/// <summary>
		/// Add both creates and restores: on a band or level it creates an unbound column, and on a
		/// deleted non-chaptered column it undeletes. Remove is enabled for unbound columns that
		/// are not marked deleted, including ones created on the page whose AssociatedObject is
		/// still null. Bound columns can never be removed here.
		/// </summary>
		private void UpdateColumnButtonEnabledStates(TreeNodeInfo tni)
		{
			bool addEnabled = false,
				removeEnabled = false;

			if ( tni != null )
			{
				UltraGridColumn column = tni.AssociatedObject as UltraGridColumn;

				if ( ((column != null) && !column.IsChaptered) || (tni.NodeType == NodeType.Band || tni.NodeType == NodeType.Level) )
				{
					if ( column != null )
					{
						addEnabled = (tni.CurrentState & ObjectState.Deleted) == ObjectState.Deleted;
						if ( !column.IsBound )
							removeEnabled  = !addEnabled;
					}
					else
						addEnabled = true;
				}
				else if ( tni.NodeType == NodeType.UnboundColumn )
					removeEnabled = true;
			}

			this.buttonAddColumn.Enabled = addEnabled;
			this.buttonRemoveColumn.Enabled = removeEnabled;
		}

		/// <summary>
		/// On a group, Add and Remove alternate with its Deleted flag, so Add restores a deleted
		/// group; on a band only Add is enabled, and it creates a group.
		/// </summary>
		private void UpdateGroupButtonEnabledStates(TreeNodeInfo tni)
		{
			bool addEnabled = false,
				removeEnabled = false;

			if ( tni != null )
			{
				if ( tni.NodeType == NodeType.Group )
				{
					addEnabled = (tni.CurrentState & ObjectState.Deleted) == ObjectState.Deleted;
					removeEnabled = !addEnabled;
				}
				else if ( tni.NodeType == NodeType.Band )
					addEnabled = true;
			}

			this.buttonAddGroup.Enabled = addEnabled;
			this.buttonRemoveGroup.Enabled = removeEnabled;
		}

		/// <summary>
		/// Add is enabled on any group. Remove is enabled on a level only while its group keeps at
		/// least two levels not marked deleted, so a group never loses its last level; e.g. with
		/// Level0 and Level1 either can be removed, but after that the remaining one cannot.
		/// </summary>
		private void UpdateLevelButtonEnabledStates(TreeNodeInfo tni, TreeNode nd)
		{
			bool addEnabled = false,
				removeEnabled = false;

			if ( tni != null )
			{
				if ( tni.NodeType == NodeType.Group )
				{
					addEnabled = true;
				}
				else if ( tni.NodeType == NodeType.Level && nd != null )
				{
					TreeNode tnParent = nd.Parent;

					if ( tnParent != null && tnParent.Tag is TreeNodeInfo &&
						((TreeNodeInfo)tnParent.Tag).NodeType == NodeType.Group )
					{
						TreeNodeInfo	tniParent = (TreeNodeInfo)tnParent.Tag;

						int				iValidLevelCount = 0;
						TreeNodeInfo	tempTNI;

						foreach(TreeNode lvlNode in tnParent.Nodes)
						{
							tempTNI = lvlNode.Tag as TreeNodeInfo;

							if ( tempTNI == null )
								continue;

							if ( (tempTNI.CurrentState & ObjectState.Deleted) != ObjectState.Deleted )
								iValidLevelCount++;
						}

						if ( iValidLevelCount >= 2 )
							removeEnabled = true;
					}
				}
			}

			this.buttonAddLevel.Enabled = addEnabled;
			this.buttonRemoveLevel.Enabled = removeEnabled;
		}

		/// <summary>
		/// Shared by DragOver with moveNode false, where it only answers whether the drop is
		/// allowed and may expand the target, and by DragDrop with moveNode true, where it also
		/// moves the node and calls Dirty. Dropping a node onto itself counts as allowed and
		/// changes nothing. Targets must be undeleted and in the same band as the source, and a
		/// level target needs an undeleted group.
		/// </summary>
		private bool DropOnObject(TreeNode source, TreeNode target, bool moveNode)
		{
			if ( source == null || target == null )
				return false;

			TreeNodeInfo
				tniSource = source.Tag as TreeNodeInfo,
				tniTarget = target.Tag as TreeNodeInfo;

			if ( tniSource == null || tniTarget == null )
				return false;

			//The source and the target are the same node?
			if ( source == target )
				return true;

			//What if the target has been deleted? Disallow
			if ( (tniTarget.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
				return false;

			//If the source isn't in the same hierarchy as the target, bypass
			if ( !this.HasSameBand(source, target) )
				return false;

			//If the target is a level, its group must not be deleted
			if ( tniTarget.NodeType == NodeType.Level )
			{
				// A level node's parent is a group, so its tag tells whether the level's group is
				// deleted.
				TreeNodeInfo tniParent = target.Parent.Tag as TreeNodeInfo;

				//If parent is deleted, don't allow
				if ( tniParent == null || (tniParent.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
					return false;
			}

			//Any of the source node types...
			switch(tniSource.NodeType)
			{
					//Groups can only be dropped on another group or on their band
				case NodeType.Group:

					switch(tniTarget.NodeType)
					{
						case NodeType.Group:
							if ( moveNode )
							{
								// target.Index is read after the source is removed, so it reflects
								// the shortened list: with siblings A, B, C and A dropped on B,
								// removal leaves B, C, B.Index is 0 and A is inserted at 1, giving
								// B, A, C.
								source.Remove();
								target.Parent.Nodes.Insert(target.Index + 1, source);
								this.Dirty();
							}
							return true;
						case NodeType.Band:
							if ( moveNode )
							{
								source.Remove();
								// A group dropped on its band goes first, ahead of every other
								// group.
								target.Nodes.Insert(0, source);
								this.Dirty();
							}
							if ( !target.IsExpanded )
								target.Expand();
							return true;
						default:
							return false;
					}

					//Columns and unbounds can only be dragged to another valid object
				case NodeType.Column:
				case NodeType.UnboundColumn:

					switch(tniTarget.NodeType)
					{
							//Dropping on a group only expands it
						case NodeType.Group:
							// Columns cannot be dropped onto a group itself; hovering expands it
							// so one of its levels can be reached.
							if ( !target.IsExpanded )
								target.Expand();
							return false;
						case NodeType.Band:
							if ( moveNode )
							{
								//First, find the highest non-group object in the band to insert the column before it.
								int count = target.Nodes.Count;

								// Finds the first child that is not a group: e.g. children G0, G1,
								// C0 give index 2, placing the column at the head of the ungrouped
								// columns; if every child is a group the column is appended.
								for ( int i = 0 ; i < count ; i++ )
									if ( this.GetNodeType(target.Nodes[i]) != NodeType.Group )
									{
										count = i;
										break;
									}

								//Remove and insert where appropriate
								source.Remove();
								target.Nodes.Insert(count, source);
								this.Dirty();
							}
							if ( !target.IsExpanded )
								target.Expand();
							return true;
						case NodeType.Level:
							if ( moveNode )
							{
								source.Remove();
								// A column dropped on a level becomes that level's first column.
								target.Nodes.Insert(0, source);
								this.Dirty();
							}
							if ( !target.IsExpanded )
								target.Expand();
							return true;
						case NodeType.Column:
						case NodeType.UnboundColumn:
							if ( moveNode )
							{
								source.Remove();
								// Dropped on another column, the source lands right after it in
								// that column's parent, which may be a level or the band.
								target.Parent.Nodes.Insert(target.Index + 1, source);
								this.Dirty();
							}
							return true;
						default:
							return false;
					}

					//Only level sources available here
				case NodeType.Level:

					switch(tniTarget.NodeType)
					{
							//They can only be dropped on a group or a level in the same group
						case NodeType.Group:
							// A level moves only within its own group. Dropped on the group it
							// becomes the first level, and the group's levels are renumbered so
							// each name and stored number match the new index.
							if ( target == source.Parent )
							{
								if ( moveNode )
								{
									source.Remove();
									target.Nodes.Insert(0, source);
									this.UpdateLevelNames(target);
									this.Dirty();
								}
								if ( !target.IsExpanded )
									target.Expand();
								return true;
							}
							return false;
						case NodeType.Level:
							if ( target.Parent == source.Parent )
							{
								if ( moveNode )
								{
									source.Remove();
									target.Parent.Nodes.Insert(target.Index + 1, source);
									this.UpdateLevelNames(target.Parent);
									this.Dirty();
								}
								return true;
							}
							return false;
						default:
							return false;
					}

				default:
					return false;
			}
		}

		/// <summary>
		/// Renames the group's children Level0, Level1 and so on by position and stores the same
		/// number as each level's AssociatedObject, which ApplyChangesToBand later uses as the
		/// column's Level. It stops at the first child without a TreeNodeInfo.
		/// </summary>
		private void UpdateLevelNames(TreeNode groupNode)
		{
			if ( this.GetNodeType(groupNode) != NodeType.Group )
				return;

			TreeNode childNode;
			TreeNodeInfo tniNode;

			for ( int i = 0 ; i < groupNode.Nodes.Count ; i++ )
			{
				childNode = groupNode.Nodes[i];
				tniNode = childNode.Tag as TreeNodeInfo;

				if ( tniNode == null )
					return;

				childNode.Text = LevelNodeText + i.ToString();
				tniNode.AssociatedObject = i;
			}
		}

		/// <summary>
		/// Walks from the node up through its ancestors, the node itself included, and returns the
		/// first whose tag has the requested type, or null.
		/// </summary>
		private TreeNode FindNodeWithType(TreeNode startingNode, NodeType nodeType)
		{
			if ( startingNode == null )
				return null;

			TreeNodeInfo tni;

			for ( TreeNode node = startingNode ; node != null ; node = node.Parent )
			{
				tni = node.Tag as TreeNodeInfo;

				if ( tni != null && tni.NodeType == nodeType )
					return node;
			}

			return null;
		}

		/// <summary>
		/// Both nodes must resolve to a band node, and to the same one; nodes outside any band,
		/// such as the root, never match.
		/// </summary>
		private bool HasSameBand(TreeNode node1, TreeNode node2)
		{
			TreeNode
				band1 = this.GetBandNode(node1),
				band2 = this.GetBandNode(node2);

			if ( band1 == null || band2 == null )
				return false;

			return band1 == band2;
		}

		/// <summary>
		/// Like FindNodeWithType for bands, except that the walk stops at the first ancestor
		/// lacking a TreeNodeInfo.
		/// </summary>
		private TreeNode GetBandNode(TreeNode node)
		{
			TreeNodeInfo tni;

			for ( ; node != null ; node = node.Parent )
			{
				tni = node.Tag as TreeNodeInfo;

				if ( tni == null )
					break;

				if ( tni.NodeType == NodeType.Band )
					return node;
			}

			return null;
		}

		/// <summary>
		/// Null nodes and nodes without a TreeNodeInfo report Control, which callers never treat as
		/// a group, level, column or band.
		/// </summary>
		private NodeType GetNodeType(TreeNode node)
		{
			if ( node== null )
				return NodeType.Control;
			
			TreeNodeInfo tni	=	node.Tag as TreeNodeInfo;

			if ( tni == null )
				return NodeType.Control;

			return tni.NodeType;
		}

		/// <summary>
		/// Counts only the band's direct group children; AddGroup uses the count to number the
		/// default group name.
		/// </summary>
		private int CountBandGroups(TreeNode bandNode)
		{
			if ( this.GetNodeType(bandNode) != NodeType.Band )
				return 0;

			int result = 0;

			foreach(TreeNode node in bandNode.Nodes)
				if ( this.GetNodeType(node) == NodeType.Group )
					result++;

			return result;
		}

		
		/// <summary>
		/// Counts the band's column nodes for the default unbound column name. Direct column
		/// children count once each; for a group, all descendants minus its direct children leaves
		/// the columns under its levels. E.g. a group with two levels holding three and one columns
		/// gives 6 - 2 = 4.
		/// </summary>
		private int CountColumnNodes(TreeNode bandNode)
		{
			if ( this.GetNodeType(bandNode) != NodeType.Band )
				return 0;

			int result = 0;
			NodeType nt;

			foreach(TreeNode node in bandNode.Nodes)
				if ( (nt = this.GetNodeType(node)) == NodeType.Group )
					result += (node.GetNodeCount(true) - node.GetNodeCount(false));
				else if ( nt == NodeType.Column || nt == NodeType.UnboundColumn )
					result++;

			return result;
		}

		/// <summary>
		/// Toggles Hidden on the selection; if the node cannot be hidden, the button is disabled
		/// instead and nothing is marked dirty.
		/// </summary>
		private void ShowHide()
		{
			TreeNode node = this.treeGroupCols.SelectedNode;

			if ( node == null || !this.HideObject(node, true) )
				this.buttonShowHide.Enabled = false;
			else
				this.Dirty();
		}
		#endregion

		#region Event Handlers

		private void buttonShowHide_Click(object sender, System.EventArgs e)
		{
			this.ShowHide();
		}

		private void buttonAddGroup_Click(object sender, System.EventArgs e)
		{
			this.AddGroup();
		}

		/// <summary>
		/// On a band node this creates a group node. On any other node within a band it toggles the
		/// selected node's Deleted flag, which the buttons and menu offer only for deleted groups,
		/// so in practice it restores one.
		/// </summary>
		private void AddGroup()
		{
			if ( this.treeGroupCols.SelectedNode == null )
				return;

			//Get the parent band
			TreeNode parent = this.FindNodeWithType(this.treeGroupCols.SelectedNode, NodeType.Band);

			if ( parent == null )
				return;

			if ( parent == this.treeGroupCols.SelectedNode )
			{
				TreeNode tnNewGroup;

				//Add a group node to the grid!
				//Find where to insert the group.
				TreeNode tnFirstGroup = null;

				//Look for first group
				foreach(TreeNode tnChild in parent.Nodes)
					if ( this.GetNodeType(tnChild) == NodeType.Group )
					{
						tnFirstGroup = tnChild;
						break;
					}

				//Get the index where we need to insert the group
				int iInsertIndex = 0;

				// The new group goes after the run of group nodes at the head of the band, e.g.
				// children G0, G1, C0 give index 2; with no groups it goes first.
				if ( tnFirstGroup != null )
				{
					foreach(TreeNode tnChild in parent.Nodes)
					{
						if ( this.GetNodeType(tnChild) != NodeType.Group )
							break;
						else
							iInsertIndex++;
					}
				}

				//Add the group node
				int iCount = this.CountBandGroups(parent);
				// The default name is numbered with the current group count; when that name
				// already exists as a key, ApplyChangesToBand adds the group without a key and
				// uses the text only as its caption.
				tnNewGroup = new TreeNode(SR.GetString("GroupsAndColumnsNewGroupPrefix", iCount));
				parent.Nodes.Insert(iInsertIndex, tnNewGroup);
				// Marked New with no grid object; the group itself is created only when changes
				// are applied.
				tnNewGroup.Tag = new TreeNodeInfo(NodeType.Group, null, null, ObjectState.New);
				this.UpdateImageFromState(tnNewGroup);

				//If the tnFirstGroup is null, we create the band's level nodes under the group
				if ( tnFirstGroup == null )
				{
					#region Level Not Found
					// With no sibling group to copy, one level node per band level is created.
					TreeNodeInfo tni = parent.Tag as TreeNodeInfo;

					UltraGridBand band = tni.AssociatedObject as UltraGridBand;

					if ( band == null )
						tnNewGroup.Remove(); //This should NEVER happen!
					else
					{
						for ( int i = band.LevelCount, j = 0 ; j < i ;j ++ )
						{
							TreeNode newNode = new TreeNode(LevelNodeText + j.ToString());
							tnNewGroup.Nodes.Add(newNode);
							newNode.Tag = new TreeNodeInfo(NodeType.Level, j, null, ObjectState.New & ~ObjectState.New);
							UpdateImageFromState(newNode);
						}
					}
					#endregion //Level Not Found
				}
				else
				{
					#region Level Found
					// Otherwise the new group copies the first group's levels with their text and
					// flags, so all groups in the band keep the same level list.
					foreach(TreeNode tnLevel in tnFirstGroup.Nodes)
					{
						TreeNode newNode = new TreeNode(tnLevel.Text);
						tnNewGroup.Nodes.Add(newNode);
						TreeNodeInfo tniLevel = tnLevel.Tag as TreeNodeInfo;

						if ( tniLevel == null )
							tnNewGroup.Remove(); //This should NEVER happen!
						else
						{
							//Keeps the currentState of the last tnLevel
							TreeNodeInfo tniNew = new TreeNodeInfo(NodeType.Level, newNode.Index, null, tniLevel.OriginalState);

							tniNew.CurrentState = tniLevel.CurrentState;
							newNode.Tag = tniNew;
							this.UpdateImageFromState(newNode);
						}
					}
					#endregion //Level Found
				}

				this.treeGroupCols.SelectedNode = tnNewGroup;

				// Label editing is switched on only for this edit; AfterLabelEdit switches it off
				// again.
				this.treeGroupCols.LabelEdit = true;
				tnNewGroup.BeginEdit();
			}
			else
			{
				TreeNodeInfo tniGroup = this.treeGroupCols.SelectedNode.Tag as TreeNodeInfo;

				if ( tniGroup == null )
					return;

				//Re add it if its deleted, or undelete it.
				tniGroup.CurrentState ^= ObjectState.Deleted;

				this.UpdateImageFromState(this.treeGroupCols.SelectedNode);
			}

			this.UpdateButtonEnabledStates();
			this.Dirty();
		}

		private void buttonRemoveGroup_Click(object sender, System.EventArgs e)
		{
			this.RemoveGroup();
		}

		/// <summary>
		/// Moves every column out of the group's levels to the end of the band, leaving empty level
		/// nodes behind. A group that existed when loaded is then only flagged Deleted, so AddGroup
		/// can restore it; a group created on the page is taken out of the tree.
		/// </summary>
		private void RemoveGroup()
		{
			//Only valid for Groups
			if ( this.GetNodeType(this.treeGroupCols.SelectedNode) != NodeType.Group )
				return;

			TreeNode tnGroupToRemove = this.treeGroupCols.SelectedNode;

			foreach(TreeNode tnLevels in tnGroupToRemove.Nodes)
			{
				//Move the columns to the band
				if ( tnLevels.Nodes.Count != 0 )
				{
					// The children are copied to an array first because removing nodes would
					// otherwise change the live collection under the loop.
					TreeNode[] nodes = new TreeNode[tnLevels.Nodes.Count];
					tnLevels.Nodes.CopyTo(nodes, 0);

					foreach(TreeNode tempNode in nodes)
					{
						tempNode.Remove();
						//This appends the columns to the end of the band
						tnGroupToRemove.Parent.Nodes.Add(tempNode);
					}
				}
			}

			TreeNodeInfo tni = tnGroupToRemove.Tag as TreeNodeInfo;

			// An OriginalState without New means the group existed in the grid when the tree was
			// loaded.
			if ( tni != null && (tni.OriginalState & ObjectState.New) == 0 )
			{
				tni.CurrentState = tni.CurrentState ^ ObjectState.Deleted;
				this.UpdateImageFromState(tnGroupToRemove);
			}
			else
				tnGroupToRemove.Remove();

			this.UpdateButtonEnabledStates();
			this.Dirty();
		}

		private void buttonAddLevel_Click(object sender, System.EventArgs e)
		{
			this.AddLevel();
		}

		/// <summary>
		/// On a level this only undoes a deletion. On a group it appends a new level to every group
		/// in the band, at an index equal to the selected group's level count, since all groups
		/// share the band's level count; e.g. groups with two levels each gain Level2.
		/// </summary>
		private void AddLevel()
		{
			TreeNode tnNode = this.treeGroupCols.SelectedNode;

			NodeType nt = this.GetNodeType(tnNode);

			if ( nt == NodeType.Level )
			{
				TreeNodeInfo tni = tnNode.Tag as TreeNodeInfo;

				//Undo the deletion of the level
				if ( (tni.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
				{
					tni.CurrentState ^= ObjectState.Deleted;
					this.UpdateImageFromState(tnNode);
				}
			}
			else if ( nt == NodeType.Group )
			{
				int insertIndex = tnNode.Nodes.Count;
				TreeNodeInfo tniAssociated;
				TreeNode		newNode;

				foreach(TreeNode groupNode in tnNode.Parent.Nodes)
				{
					if ( this.GetNodeType(groupNode) == NodeType.Group )
					{
						tniAssociated = groupNode.Tag as TreeNodeInfo;

						newNode = new TreeNode(LevelNodeText + insertIndex.ToString());
						groupNode.Nodes.Insert(insertIndex, newNode);
						// The new level records its group's grid object, which is null for groups
						// not yet applied.
						newNode.Tag = new TreeNodeInfo(NodeType.Level, insertIndex, tniAssociated.AssociatedObject, ObjectState.New & ~ObjectState.New);
						this.UpdateImageFromState(newNode);
					}
				}

				if ( !tnNode.IsExpanded )
					tnNode.Expand();
			}

			this.UpdateButtonEnabledStates();
			this.Dirty();
		}

		private void buttonRemoveLevel_Click(object sender, System.EventArgs e)
		{
			this.RemoveLevel();
		}

		/// <summary>
		/// Removes the level with the selected level's number from every group in the band, not
		/// only the selected group, and appends that level's columns to the end of the band. The
		/// level nodes are deleted outright rather than flagged, and each group's levels are
		/// renumbered afterwards.
		/// </summary>
		private void RemoveLevel()
		{
			TreeNode tnSelected	= this.treeGroupCols.SelectedNode;

			//Valid only for levels
			if ( this.GetNodeType(tnSelected) != NodeType.Level )
				return;

			// E.g. the text Level2 gives index 2.
			int index = int.Parse(tnSelected.Text.Substring(LevelNodeText.Length));

			TreeNode tnParent = this.FindNodeWithType(tnSelected, NodeType.Band);

			if ( tnParent == null )
				return;

			//We need to reorganize level names once we remove this level
			foreach(TreeNode node in tnParent.Nodes)
				if ( this.GetNodeType(node) == NodeType.Group )
				{
					TreeNode aux;

					//Move the columns and groups where they go
					TreeNode[] children = new TreeNode[node.Nodes[index].Nodes.Count];
					node.Nodes[index].Nodes.CopyTo(children, 0);

					foreach(TreeNode child in children)
					{
						child.Remove();
						tnParent.Nodes.Add(child);
					}

					//Change the name of the levels after the selected level
					for ( int i = index + 1 ; i < node.Nodes.Count ; i++ )
					{
						aux = node.Nodes[i];
						aux.Text = LevelNodeText + (i-1).ToString();
					}

					//Remove the level
					node.Nodes[index].Remove();
					this.UpdateLevelNames(node);
				}

			this.UpdateButtonEnabledStates();
			this.Dirty();
		}

		private void buttonAddColumn_Click(object sender, System.EventArgs e)
		{
			this.AddColumn();
		}

		/// <summary>
		/// On a band or level this appends a new unbound column node, flagged New with no grid
		/// object, and starts renaming it; on an unbound column it toggles Deleted, restoring a
		/// removed one.
		/// </summary>
		private void AddColumn()
		{
			TreeNode tnNode = this.treeGroupCols.SelectedNode;

			NodeType nType = this.GetNodeType(tnNode);

			//Add one
			if ( nType == NodeType.Band || nType == NodeType.Level )
			{
				//We don't need to select anything in the band
				int iCount = this.CountColumnNodes(this.GetBandNode(tnNode));

				// Numbered with the band's current count of column nodes.
				TreeNode newNode = new TreeNode(SR.GetString("GroupsAndColumnsNewUnboundColumnPrefix", iCount));
				// Added as the last child, so on a band it lands after the ungrouped columns.
				tnNode.Nodes.Add(newNode);
				newNode.Tag = new TreeNodeInfo(NodeType.UnboundColumn, null, null, ObjectState.New);
				this.UpdateImageFromState(newNode);

				if ( !tnNode.IsExpanded )
					tnNode.Expand();

				this.treeGroupCols.SelectedNode = newNode;

				this.treeGroupCols.LabelEdit = true;
				newNode.BeginEdit();
			}
			else if ( nType == NodeType.UnboundColumn )
			{
				TreeNodeInfo tniNode = tnNode.Tag as TreeNodeInfo;

				if ( tniNode == null && (tniNode.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
					return;

				tniNode.CurrentState ^= ObjectState.Deleted;
				UpdateImageFromState(tnNode);
			}

			this.UpdateButtonEnabledStates();
			this.Dirty();
		}

		private void buttonRemoveColumn_Click(object sender, System.EventArgs e)
		{
			this.RemoveColumn();
		}

		/// <summary>
		/// Only unbound columns are handled. One created on the page and never applied has no grid
		/// object and is dropped from the tree; an existing one is flagged Deleted, so it can still
		/// be restored, and is removed from the band on apply.
		/// </summary>
		private void RemoveColumn()
		{
			//You can only remove unbounds
			TreeNode tnSelected = this.treeGroupCols.SelectedNode;

			if ( this.GetNodeType(tnSelected) != NodeType.UnboundColumn )
				return;

			TreeNodeInfo tni = tnSelected.Tag as TreeNodeInfo;

			if ( tni == null )
				return;

			if ( tni.AssociatedObject == null )
				tnSelected.Remove();
			else
			{
				//Remove it or re-add it
				tni.CurrentState ^= ObjectState.Deleted;
				this.UpdateImageFromState(tnSelected);
			}

			this.UpdateButtonEnabledStates();
			this.Dirty();
		}

		private void treeGroupCols_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.UpdateButtonEnabledStates();
		}

		/// <summary>
		/// Only left-button drags of nodes that CanDragObject accepts start a move. The source is
		/// selected and recorded as both originalNode and lastNode, and inDrag disables the
		/// buttons. DoDragDrop then runs until the drag ends while DragOver, DragDrop,
		/// QueryContinueDrag and DragLeave handle it.
		/// </summary>
		private void treeGroupCols_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			if ( e.Button != MouseButtons.Left )
				return;

			TreeNode tnItem = e.Item as TreeNode;

			if ( tnItem == null )
				return;

			if ( this.CanDragObject(tnItem) )
			{
				tnItem.TreeView.SelectedNode			= tnItem;
				this.lastNode		=
					this.originalNode	= tnItem;
				this.inDrag			= true;
				this.UpdateButtonEnabledStates();

				if ( !this.treeGroupCols.Focused )
					this.treeGroupCols.Focus();

				this.treeGroupCols.DoDragDrop(e.Item, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Asks DropOnObject, without moving anything, whether the node under the pointer accepts
		/// the source. A valid target is selected to highlight it and the Move effect is shown;
		/// otherwise the selection returns to the drag source and None is shown. Each node is
		/// evaluated only once while the pointer stays on it.
		/// </summary>
		private void treeGroupCols_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			//Get the point in treeview coordinates
			Point p = this.treeGroupCols.PointToClient(new Point(e.X, e.Y));
			
			//Get the node at treeview coordinates
			TreeNode	tnTarget	= this.treeGroupCols.GetNodeAt(p),
						tnSource	= e.Data.GetData(typeof(TreeNode)) as TreeNode;

			if ( tnTarget == null )
				return;

			if ( tnTarget == this.lastNode )
				return;

			this.lastNode = tnTarget;

			if ( this.DropOnObject(tnSource, tnTarget, false) )
			{
				if ( this.treeGroupCols.SelectedNode != tnTarget )
					this.treeGroupCols.SelectedNode = tnTarget;

				e.Effect = DragDropEffects.Move;
			}
			else
			{
				if ( this.treeGroupCols.SelectedNode != this.originalNode )
				{
					this.treeGroupCols.BeginUpdate();
					// The top node is saved so that restoring the selection does not leave the
					// view scrolled away from where it was.
					TreeNode	tnTop	= this.treeGroupCols.TopNode;

					this.treeGroupCols.SelectedNode = this.originalNode;

					if ( !tnTop.IsVisible )
						tnTop.EnsureVisible();

					this.treeGroupCols.EndUpdate();
				}

				e.Effect = DragDropEffects.None;
			}

			//Top Visible Node
			if ( tnTarget == tnTarget.TreeView.TopNode && tnTarget.PrevVisibleNode != null )
			{
				// Hovering over the top visible node scrolls up by revealing the node above it;
				// elsewhere the next node is revealed when hidden, so holding the pointer near
				// either edge scrolls the tree.
				tnTarget.TreeView.TopNode.PrevVisibleNode.EnsureVisible();
				return;
			}

			//Next Visible Node
			if ( tnTarget.NextVisibleNode != null && !tnTarget.NextVisibleNode.IsVisible )
				tnTarget.NextVisibleNode.EnsureVisible();
		}

		/// <summary>
		/// Performs the move for the node under the drop point; DropOnObject rejects null or
		/// invalid targets, so a drop on empty space changes nothing.
		/// </summary>
		private void treeGroupCols_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			//Get the point in treeview coordinates
			Point p = this.treeGroupCols.PointToClient(new Point(e.X, e.Y));
			
			//Get the node at treeview coordinates
			TreeNode	tnTarget	= this.treeGroupCols.GetNodeAt(p),
				tnSource	= e.Data.GetData(typeof(TreeNode)) as TreeNode;

			this.DropOnObject(tnSource, tnTarget, true);

			this.UpdateButtonEnabledStates();
		}

		/// <summary>
		/// Escape cancels the drag and puts the selection back on the source; a drop ends drag mode
		/// so the buttons follow the selection again.
		/// </summary>
		private void treeGroupCols_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if ( e.EscapePressed )
			{
				e.Action = DragAction.Cancel;
				this.inDrag = false;
				this.treeGroupCols.SelectedNode = this.originalNode;
				return;
			}

			if ( e.Action == DragAction.Drop )
			{
				this.inDrag = false;
				this.UpdateButtonEnabledStates();
			}
		}

		/// <summary>
		/// Leaving the tree forgets the last hovered node and restores the original selection
		/// without moving the scroll position.
		/// </summary>
		private void treeGroupCols_DragLeave(object sender, System.EventArgs e)
		{
			this.lastNode = null;

			if ( this.treeGroupCols.SelectedNode == this.originalNode )
				return;

			this.treeGroupCols.BeginUpdate();

			TreeNode	tnTop	= this.treeGroupCols.TopNode;

			this.treeGroupCols.SelectedNode = this.originalNode;

			if ( !tnTop.IsVisible )
				tnTop.EnsureVisible();

			this.treeGroupCols.EndUpdate();
		}

		/// <summary>
		/// Label editing is enabled for a single edit at a time by AddGroup, AddColumn or Rename,
		/// so it is switched off here. A confirmed new label marks the page dirty; on apply, the
		/// node text becomes the group or column name and caption.
		/// </summary>
		private void treeGroupCols_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			this.treeGroupCols.LabelEdit = false;

			if ( !e.CancelEdit && e.Node.Text != e.Label )
				this.Dirty();
		}

		#endregion

		#region Method Override Implementations
		
		/// <summary>
		/// Performs the actual assignment of the band layout back to code. A backup copy
		/// of the layout is made first and the changes are then applied to the targeted 
		/// instance. This way, if there's a problem, we can undo any changes made and reload
		/// the layout.
		/// </summary>
		private void InternalApplyChanges()
		{
			// A clone of the layout is taken before any change, and the grid's updates are
			// suspended. On any exception the live layout is reset and reloaded from the clone,
			// the tree is rebuilt, and the exception is rethrown so ApplyChanges does not call
			// Clean. The finally block ends the update and disposes the clone on every path.
			UltraGridLayout layoutBK = null;

			try
			{
				if ( this.layout != null )
				{	
					//We're working on the whole layout, so we'll do a clone first

					if ( this.layout.Grid != null )
						this.layout.Grid.BeginUpdate();

					layoutBK = this.layout.Clone();

					//Apply changes
					foreach(TreeNode node in this.treeGroupCols.Nodes[0].Nodes)
						this.ApplyChangesToBand(node);

				}
				else if ( this.band != null )
				{
					//The only node is the targeted band
					if ( this.band.Layout != null && this.band.Layout.Grid != null )
						this.band.Layout.Grid.BeginUpdate();

					layoutBK = this.band.Layout.Clone();

					// In band mode the root node is the band node itself, which GetBandNode
					// returns.
					TreeNode bandNode = this.GetBandNode(this.treeGroupCols.Nodes[0]);

					//Apply changes
					this.ApplyChangesToBand(bandNode);
				}
			}
			catch(Exception)
			{
				//If we had any backup, restore it
				if ( layoutBK != null )
				{
					if ( this.layout != null )
					{
						this.layout.Reset();
						this.layout.Load(layoutBK, PropertyCategories.All);
					}
					else
						if ( this.band != null )
					{
						this.band.Layout.Reset();
						this.band.Layout.Load(layoutBK, PropertyCategories.All);
					}

					//Reinitialize the control
					this.InitializeTree();
				}

				//The caller learns that the changes were not applied
				throw;
			}
			finally
			{
				if ( this.layout != null && this.layout.Grid != null )
					this.layout.Grid.EndUpdate();

				if ( this.band != null && this.band.Layout != null  && this.band.Layout.Grid != null )
					this.band.Layout.Grid.EndUpdate();

				if ( layoutBK != null )
					layoutBK.Dispose();
			}
		}

		/// <summary>
		/// Writes one band node's tree to the grid in three passes over the band's children. The
		/// first creates, removes or updates every column and group and sets the level count; the
		/// second gives the columns under each surviving group their group and level; the third
		/// numbers visible positions. The order matters because ApplyChangesToColumn resets every
		/// surviving column to no group and level 0, which the second pass then overrides. The tree
		/// is rebuilt from the updated grid at the end.
		/// </summary>
		private void ApplyChangesToBand(TreeNode bandNode)
		{
			if ( bandNode == null || !(bandNode.Tag is TreeNodeInfo) )
				return;

			TreeNodeInfo tniBand = bandNode.Tag as TreeNodeInfo;

			UltraGridBand band = tniBand.AssociatedObject as UltraGridBand;

			//To know the levelcount of the band
			int iMaxLevel = 0;
		
			//Go over the nodes
			foreach(TreeNode node in bandNode.Nodes)
			{
				TreeNodeInfo tniCurrent = node.Tag as TreeNodeInfo;

				if ( tniCurrent == null )
					continue;

				switch(this.GetNodeType(node))
				{
					case NodeType.Column:
					case NodeType.UnboundColumn:
						this.ApplyChangesToColumn(node, band, tniCurrent);
						break;
					case NodeType.Group:

						UltraGridGroup group = null;

						// The band's level count is taken from the first group node, deleted or
						// not; with no groups it stays 0 and Math.Max below makes it 1. E.g.
						// groups with three levels each give LevelCount 3.
						if ( iMaxLevel == 0 )
							iMaxLevel = node.Nodes.Count;

						//Iterate through the levels
						foreach(TreeNode nd in node.Nodes)
							//Iterate through the columns/unboundcolumns
							foreach(TreeNode aux in nd.Nodes)
								//Apply changes
								this.ApplyChangesToColumn(aux, band, aux.Tag as TreeNodeInfo);

						//Is this group new?
						if ( (tniCurrent.CurrentState & ObjectState.New) == ObjectState.New )
						{
							//If the band already has a group with that name, add one
							bool exists = band.Groups.Exists(node.Text);

							//Create a new group
							if ( exists )
								group = band.Groups.Add();
							else
								group = band.Groups.Add(node.Text);

							//Set the name that's displayed on the design-time tree
							group.Header.Caption = node.Text;

							//Update the associate object of the associated TreeNodeInfo
							tniCurrent.AssociatedObject = group;

							//Must be hidden too?
							group.Hidden = (tniCurrent.CurrentState & ObjectState.Hidden) == ObjectState.Hidden;
						}
						else
						{
							//This is an existing group
							group = tniCurrent.AssociatedObject as UltraGridGroup;

							//Is it deleted?
							if ( (tniCurrent.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
							{
								//Gotta remove it and dereference the TreeNodeInfo object
								band.Groups.Remove(group);
								tniCurrent.AssociatedObject = null;
							}
							else
							{
								// Hidden is assigned only when it differs from the flag, so an
								// unchanged group's property is left alone.
								if ( group.Hidden != ((tniCurrent.CurrentState & ObjectState.Hidden) == ObjectState.Hidden) )
									group.Hidden = !group.Hidden;
								
								//As always, make sure with the name
								group.Header.Caption = node.Text;
							}
						}

						break;
				}
			}

			//Give the band a levelcount
			band.LevelCount = Math.Max(1, iMaxLevel);

			//Assign groups levels and parents
			foreach(TreeNode node in bandNode.Nodes)
			{
				TreeNodeInfo tni = node.Tag as TreeNodeInfo;

				if ( tni == null )
					continue;

				switch(tni.NodeType)
				{
					//Hmm..., this iteration doesn't have anything to do w/ these
					case NodeType.Level:
					case NodeType.Column:
					case NodeType.UnboundColumn:
						break;
					case NodeType.Group:

						//By the way, we know the group is there
						UltraGridGroup group = tni.AssociatedObject as UltraGridGroup;

						//If the group is deleted, there is nothing to assign
						if ( (tni.CurrentState & ObjectState.Deleted) != ObjectState.Deleted )
						{
							//Assign columns parent and levels
							foreach(TreeNode level in node.Nodes)
							{
								TreeNodeInfo tniLevel = level.Tag as TreeNodeInfo;

								// The level number comes from the level node's stored index, which
								// UpdateLevelNames keeps in step with the tree; deleted columns
								// were removed from the band in the first pass and are skipped.
								int tmpLevel = (int)tniLevel.AssociatedObject;

								foreach(TreeNode tmpNode in level.Nodes)
								{
									TreeNodeInfo tniColumn = tmpNode.Tag as TreeNodeInfo;

									if ( (tniColumn.CurrentState & ObjectState.Deleted) != ObjectState.Deleted )
									{
										UltraGridColumn tmpColumn = tniColumn.AssociatedObject as UltraGridColumn;

										tmpColumn.Group	= group;
										tmpColumn.Level = tmpLevel;
									}
								}
							}
						}

						break;
					default:
						//This will (should) never happen
						break;
				}
			}

			//Dirty business: Assign visible positions to groups and columns
			int iGroupPosition = 0, iColumnPosition = 0;

			// Groups and ungrouped columns are numbered in tree order with separate counters, and
			// the columns of each level from 0 within that level; deleted items are skipped. E.g.
			// band children Ga, Gb (deleted), C1, C2 give Ga 0, C1 0 and C2 1.
			for ( int i = 0 ; i < bandNode.Nodes.Count ; i++ )
			{
				TreeNode child = bandNode.Nodes[i];
				TreeNodeInfo tniChild = child.Tag as TreeNodeInfo;

				if ( tniChild == null )
					continue;

				switch(tniChild.NodeType)
				{
					case NodeType.Column:
					case NodeType.UnboundColumn:
						if ( (tniChild.CurrentState & ObjectState.Deleted) != ObjectState.Deleted )
						{
							UltraGridColumn column = tniChild.AssociatedObject as UltraGridColumn;
			
							column.Header.VisiblePosition = iColumnPosition++;
						}
						break;
					case NodeType.Group:
						UltraGridGroup group = tniChild.AssociatedObject as UltraGridGroup;

						if ( (tniChild.CurrentState & ObjectState.Deleted) != ObjectState.Deleted )
						{
							group.Header.VisiblePosition = iGroupPosition++;

							foreach(TreeNode level in child.Nodes)
							{
								int iLevelVisPos = 0;

								for ( int j = 0 ; j < level.Nodes.Count ; j ++ )
								{
									TreeNode tmpChild = level.Nodes[j];
									TreeNodeInfo tmpChildInfo = tmpChild.Tag as TreeNodeInfo;

									if ( (tmpChildInfo.CurrentState & ObjectState.Deleted) != ObjectState.Deleted )
									{
										UltraGridColumn column = tmpChildInfo.AssociatedObject as UltraGridColumn;

										column.Header.VisiblePosition = iLevelVisPos++;
									}
								}
							}
							
						}

						break;
				}
			}

			//Hide the band if needed
			band.Hidden = (tniBand.CurrentState & ObjectState.Hidden) == ObjectState.Hidden;

			//As always, make sure with the name
			band.Header.Caption = bandNode.Text;

			//Restore the tree to the latest state
			this.InitializeTree();
		}

		/// <summary>
		/// A New column is added to the band with the node text as key and caption, or, when that
		/// key already exists, added through the parameterless Add with the text only as caption. A
		/// deleted existing column is removed from the band and its tag cleared. Any other column
		/// gets its hidden state and caption synced and is detached to no group and level 0,
		/// leaving regrouping to ApplyChangesToBand.
		/// </summary>
		private void ApplyChangesToColumn(TreeNode columnNode, UltraGridBand band, TreeNodeInfo tniColumn)
		{
			// All three arguments are required; a null one throws.
			if ( columnNode == null || band == null || tniColumn == null )
				throw new ArgumentNullException();

			//One backup reference
			UltraGridColumn column = null;

			//Is it new??? Yikes!
			if ( (tniColumn.CurrentState & ObjectState.New) == ObjectState.New )
			{
				//If the band already has a column with that name, add one
				bool exists = band.Columns.Exists(columnNode.Text);

				if ( exists )
				{
					column = band.Columns.Add();
					column.Header.Caption = columnNode.Text;
				}
				else
					column = band.Columns.Add(columnNode.Text, columnNode.Text);

				column.Hidden = (tniColumn.CurrentState & ObjectState.Hidden) == ObjectState.Hidden;
				tniColumn.AssociatedObject = column;
			}
			else
			{
				column = tniColumn.AssociatedObject as UltraGridColumn;

				if ( (tniColumn.CurrentState & ObjectState.Deleted) == ObjectState.Deleted )
				{
					band.Columns.Remove(column);
					tniColumn.AssociatedObject = null;
				}
				else
				{
					if ( column.Hidden != ((tniColumn.CurrentState & ObjectState.Hidden) == ObjectState.Hidden) )
						column.Hidden = !column.Hidden;
					
					column.Header.Caption = columnNode.Text;
					column.Level = 0;
					column.Group = null;
				}
			}
		}
		
		#endregion

		#region Support Event Handlers
		
		/// <summary>
		/// Updates the state of the menu items
		/// according to the state of the control
		/// </summary>
		private void UpdateMenuItemStatus()
		{
			// The Add and Hide items copy the enabled state of the matching buttons, so
			// UpdateButtonEnabledStates must run first, as the Popup handler does. Remove follows
			// the remove button for the selected type, Rename is offered for bands, groups and
			// columns but not for levels or the root, and the Hidden item is checked when the node
			// is flagged hidden.
			TreeNode node = this.treeGroupCols.SelectedNode;

			this.menuItemAddColumn.Enabled	=	this.buttonAddColumn.Enabled;
			this.menuItemAddGroup.Enabled	=	this.buttonAddGroup.Enabled;
			this.menuItemAddLevel.Enabled	=	this.buttonAddLevel.Enabled;
			this.menuItemHidden.Enabled		=	this.buttonShowHide.Enabled;

			this.menuItemRemove.Enabled		=	false;
			this.menuItemRename.Enabled		=	false;
			this.menuItemHidden.Checked		=	false;

			if ( node == null )
				return;

			TreeNodeInfo tni = node.Tag as TreeNodeInfo;

			if ( tni == null )
				return;

			this.menuItemHidden.Checked		=	(tni.CurrentState & ObjectState.Hidden) == ObjectState.Hidden;

			switch(tni.NodeType)
			{
					//Band can only be renamed here
				case NodeType.Band:
					this.menuItemRename.Enabled		=	true;
					break;
				case NodeType.Column:
				case NodeType.UnboundColumn:
					this.menuItemRemove.Enabled		=	this.buttonRemoveColumn.Enabled;
					this.menuItemRename.Enabled		=	true;
					break;
				case NodeType.Group:
					this.menuItemRemove.Enabled		=	this.buttonRemoveGroup.Enabled;
					this.menuItemRename.Enabled		=	true;
					break;
				case NodeType.Level:
					this.menuItemRemove.Enabled		=	this.buttonRemoveLevel.Enabled;
					break;
				default:	//Control Node
					break;
			}
					 
		}

		private void contextMenuTree_Popup(object sender, System.EventArgs e)
		{
			this.UpdateButtonEnabledStates();

			this.UpdateMenuItemStatus();
		}

		private void menuItemAddGroup_Click(object sender, System.EventArgs e)
		{
			this.AddGroup();
		}

		private void menuItemAddLevel_Click(object sender, System.EventArgs e)
		{
			this.AddLevel();
		}

		private void menuItemAddColumn_Click(object sender, System.EventArgs e)
		{
			this.AddColumn();
		}

		/// <summary>
		/// Dispatches to the remove routine for the selected node's type; each routine checks the
		/// type again itself.
		/// </summary>
		private void menuItemRemove_Click(object sender, System.EventArgs e)
		{
			TreeNode node = this.treeGroupCols.SelectedNode;

			if ( node == null )
				return;

			TreeNodeInfo	tni		=	node.Tag as TreeNodeInfo;

			if ( tni == null )
				return;

			switch(tni.NodeType)
			{
				case NodeType.Column:
				case NodeType.UnboundColumn:
					this.RemoveColumn();
					break;
				case NodeType.Group:
					this.RemoveGroup();
					break;
				case NodeType.Level:
					this.RemoveLevel();
					break;
				default:	//This statement isn't valid
					break;
			}
		}

		/// <summary>
		/// The Rename item is enabled only while a band, group or column is selected, so a selected
		/// node exists here; LabelEdit stays on until AfterLabelEdit.
		/// </summary>
		private void menuItemRename_Click(object sender, System.EventArgs e)
		{
			this.treeGroupCols.LabelEdit = true;
			this.treeGroupCols.SelectedNode.BeginEdit();
		}

		private void menuItemHidden_Click(object sender, System.EventArgs e)
		{
			this.ShowHide();
		}

		/// <summary>
		/// A right-click selects the node under the pointer before the context menu opens, so the
		/// menu acts on that node; clicking empty space clears the selection.
		/// </summary>
		private void treeGroupCols_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{ 
				// Get the TreeView to select the item at the coordinates of the click 
				TreeNode clickedNode = this.treeGroupCols.GetNodeAt(e.X, e.Y);
				this.treeGroupCols.SelectedNode = clickedNode;
			}
		}
		#endregion

		#region overrides
		/// <summary>
		/// Initializes the page from the grid being edited
		/// </summary>
		/// <param name="baseObject">The grid whose layout is edited</param>
		public override void InitializeControl(object baseObject)
		{
			// Objects other than an UltraGridBase are ignored. The whole DisplayLayout is loaded,
			// then Clean is called so that loading does not count as an edit.
			UltraGridBase ugBase = baseObject as UltraGridBase;

			if ( ugBase == null )
				return;

			this.InitializeWizard(ugBase.DisplayLayout);

			this.Clean();
		}

		/// <summary>
		/// Clean runs only when InternalApplyChanges returns normally; if it throws, Clean is
		/// skipped and the exception reaches the caller.
		/// </summary>
		public override void ApplyChanges()
		{
			this.InternalApplyChanges();
			this.Clean();
		}
		#endregion overrides
	}
}
