using System;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinCalcManager;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.CalcEngine;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Security;
using HInstance = System.IntPtr;
using HWnd = System.IntPtr;
namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder {
	/// <summary>
	/// Arguments passed when the Function is being initialized
	/// </summary>
	/// <seealso cref="OperandInitializingEventHandler"/>
	public delegate void FunctionInitializingEventHandler (object sender, FunctionInitializingEventArgs e) ;
    
	/// <summary>
	/// Event Handler for the OperandInitializing event.
	/// </summary>
	public delegate void OperandInitializingEventHandler (object sender, OperandInitializingEventArgs e) ;
}
namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder {
	/// <summary>
	/// Attaches to an operand tree so a single selected ReferenceTreeNode can be dragged out as
	/// text, and tracks whether a drag is in progress.
	/// </summary>
	class OperandTreeDragHelper
	{
		private UltraTree tree;
		internal bool isDragging = false;
		public OperandTreeDragHelper(UltraTree tree)
		{
			this.tree = tree;
			this.tree.SelectionDragStart += new EventHandler(this.operandsTree_SelectionDragStart);
			this.tree.BeforeSelect += new BeforeNodeSelectEventHandler(this.operandsTree_BeforeSelect);
			this.tree.QueryContinueDrag += new QueryContinueDragEventHandler(this.operandsTree_QueryContinueDrag);
			this.tree.Disposed += new EventHandler(this.operandsTree_Disposed);
		}
        
		private void operandsTree_SelectionDragStart (object sender, EventArgs e)
		{
			UltraTree tree = sender as UltraTree;
            
			if (tree.SelectedNodes.Count != 1)
				return;
			ReferenceTreeNode referenceTreeNode = tree.SelectedNodes[0] as ReferenceTreeNode;
            
			if (referenceTreeNode == null)
				return;

			// DoDragDrop blocks until the drop completes or is cancelled, so isDragging is true
			// only for the length of this call.
			this.isDragging = true;        
        
			// The dragged data is the node's relative name as a plain string, so a drop target
			// receives text rather than the node.
			tree.DoDragDrop(referenceTreeNode.RelativeName, System.Windows.Forms.DragDropEffects.All);

			this.isDragging = false;
		}
        
		private void operandsTree_BeforeSelect (object sender, BeforeSelectEventArgs e)
		{
			// Only the first new selection is checked. Cancelling keeps non-reference nodes from
			// becoming the single selected node that a drag starts from.
			if (e.NewSelections.Count > 0 && !(e.NewSelections[0] is ReferenceTreeNode))
				e.Cancel = true;
		}

		private void operandsTree_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if (e.EscapePressed == true)
			{
				e.Action = System.Windows.Forms.DragAction.Cancel;
				// The flag is cleared as soon as Escape cancels the drag, before DoDragDrop
				// returns.
				this.isDragging = false;
			}
		}

		private void operandsTree_Disposed(object sender, EventArgs e)
		{
			// Detaches the drag and selection handlers that the constructor attached.
			tree.SelectionDragStart -= new EventHandler(this.operandsTree_SelectionDragStart);
			tree.BeforeSelect -= new BeforeNodeSelectEventHandler(this.operandsTree_BeforeSelect);
			tree.QueryContinueDrag -= new QueryContinueDragEventHandler(this.operandsTree_QueryContinueDrag);
		}

	}

	/// <summary>
	/// Attaches to a function tree so a single selected node tagged with an UltraCalcFunction can
	/// be dragged out as a marker string.
	/// </summary>
	class FunctionTreeDragHelper
	{
		public static readonly string FunctionDragString = "This string indicates that a function is being dragged from the tree into the formula box.";
		private UltraTree tree;
		internal bool isDragging = false;
		public FunctionTreeDragHelper(UltraTree tree)
		{
			this.tree = tree;
			this.tree.SelectionDragStart += new EventHandler(this.functionsTree_SelectionDragStart);
			this.tree.BeforeSelect += new BeforeNodeSelectEventHandler(functionsTree_BeforeSelect);
			this.tree.QueryContinueDrag += new QueryContinueDragEventHandler(this.functionsTree_QueryContinueDrag);
			this.tree.Disposed += new EventHandler(functionsTree_Disposed);
		}

		private void functionsTree_SelectionDragStart (object sender, EventArgs e)
		{
			UltraTree tree = sender as UltraTree;
			if (tree.SelectedNodes.Count != 1)
				return;

			UltraTreeNode treeNode = tree.SelectedNodes[0];
			if (treeNode == null)
				return;
			
			UltraCalcFunction function = treeNode.Tag as UltraCalcFunction;
			if (function == null)
				return;

			this.isDragging = true;        
        
			// The data is this fixed marker string rather than the function, so a drop target can
			// recognise a function drag only by matching it.
			tree.DoDragDrop(FunctionTreeDragHelper.FunctionDragString, System.Windows.Forms.DragDropEffects.All);

			this.isDragging = false;
		}
        
		private void functionsTree_BeforeSelect (object sender, BeforeSelectEventArgs e)
		{
			// Nodes whose Tag is not an UltraCalcFunction cannot be selected, and so cannot be
			// dragged.
			if (e.NewSelections.Count > 0 && !(e.NewSelections[0].Tag is UltraCalcFunction))
				e.Cancel = true;
		}

		private void functionsTree_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if (e.EscapePressed == true)
				e.Action = System.Windows.Forms.DragAction.Cancel;
		}

		private void functionsTree_Disposed(object sender, EventArgs e)
		{
			tree.SelectionDragStart -= new EventHandler(this.functionsTree_SelectionDragStart);
			tree.BeforeSelect -= new BeforeNodeSelectEventHandler(functionsTree_BeforeSelect);
			tree.QueryContinueDrag -= new QueryContinueDragEventHandler(this.functionsTree_QueryContinueDrag);
		}

	}

	// ----------------------------------------------------------------
	// Class: ReferenceTreeNode
	// ----------------------------------------------------------------
	//
	// Description: UltraTreeNode derived class containing the 
	// IUltraCalcReference data associated with that node.
	//
	internal class ReferenceTreeNode : UltraTreeNode
	{
		private IUltraCalcReference reference = null;
		private string			relativeName = null;
		private bool			isBaseReference = false;

		/// <summary>
		/// The node is created with a null key and the given display text. IsBaseReference starts
		/// false.
		/// </summary>
		public ReferenceTreeNode(string text, IUltraCalcReference reference, string relativeName ) 
				: base(null, text)
		{
			this.reference		= reference;
			this.relativeName	= relativeName;
		}
        
		public IUltraCalcReference Reference
		{
			get{return this.reference;}
			set{this.reference = value;}
		}
        
		public string RelativeName
		{
			get{return this.relativeName;}
			set{this.relativeName = value;}
		}
        
		public bool IsBaseReference
		{
			get{return this.isBaseReference;}
			set{this.isBaseReference = value;}
		}
	}


	// ----------------------------------------------------------------
	// Class: TreeStateManager
	// ----------------------------------------------------------------
	//
	// Description: Helper class used to store/restore the expanded 
	// state of a particular tree.
	//
	internal class TreeStateManager
	{
		private System.Collections.ArrayList expandedNodeList;

		public TreeStateManager()
		{
		}

		public System.Collections.ArrayList ExpandedNodeList 
		{
			get
			{
				if (this.expandedNodeList == null)
					this.expandedNodeList = new System.Collections.ArrayList();

				return expandedNodeList;
			}
		}
        
		public void Store(UltraTree tree)
		{
			// The one-argument overload starts a fresh list, while the two-argument overload
			// appends to whatever is already stored.
			if (this.expandedNodeList != null)
				this.expandedNodeList.Clear();

			this.Store(tree, tree.Nodes);
		}
        
		public void Store(UltraTree tree, TreeNodesCollection nodes)
		{
			foreach(UltraTreeNode node in nodes)
			{
				if (node.Expanded == true)
				{					
					this.ExpandedNodeList.Add(node.FullPath);

					// Recursion descends only into expanded nodes, so expanded nodes under a
					// collapsed parent are not recorded. Paths are added parent first, so ReStore
					// expands parents before their children.
					this.Store(tree, node.Nodes);
				}
			}
		}
        
		public void ReStore(UltraTree tree)
		{			
			UltraTreeNode node = null;

			// Nothing is restored if Store was never called and ExpandedNodeList was never read.
			if (this.expandedNodeList == null)
				return;
			
			// Any non-string entry added through ExpandedNodeList makes this conversion throw
			// InvalidCastException.
			string[] expandedNodeList = (string[])this.ExpandedNodeList.ToArray(typeof(string));

			foreach(string path in expandedNodeList)
			{
				node = this.GetNodeFromFullPath(tree, path);

				// Paths whose nodes were renamed or removed since Store are skipped silently.
				if (node != null)
					node.Expanded = true;
			}
		}
        
		UltraTreeNode GetNodeFromFullPath(UltraTree tree, string fullPath)
		{
			// Split the full nath into the nodes that make up the path
			string[] nodeText = fullPath.Split(tree.PathSeparator.ToCharArray());
			
			// Use the first level nodes
			TreeNodesCollection nodes = tree.Nodes;

			// Use this to hold the result
			UltraTreeNode result = null;
			
			// Navigate through each level of the tree looking for the correct node
			foreach(string text in nodeText)
			{
				// A path with more levels than the tree has yields null, not the deepest match.
				if (nodes.Count == 0)
					return null;

				// Try to get the node based on the text
				UltraTreeNode node = this.GetNodeFromText(text, nodes);
				
				if(node == null)
					return null;

				// Save the node as we descend the tree
				result = node;

				// Update the TreeNodesCollection we should search
				// through.
				nodes = node.Nodes;
			}

			// Will be null if the node wasn't found
			return result;
		}

		UltraTreeNode GetNodeFromText(string Text, TreeNodesCollection nodes)
		{
			foreach(UltraTreeNode node in nodes)
			{
				// Matching is by exact text, so among siblings with the same text the first one is
				// always chosen.
				if (node.Text == Text)
				{
					return node;
				}
			}

			return null;
		}
	}


	// ----------------------------------------------------------------
	// Class: AliasManager
	// ----------------------------------------------------------------
	//
	// Description: Used by the FormulaBuilderControl to keep track 
	// of the different aliases that have been created for references
	// and functions
	//
	internal class AliasManager
	{
		private Hashtable referenceExcludeTable;
		private Hashtable functionExcludeTable;
		internal ReferenceNode[] refTree;

		internal AliasManager(ReferenceNode[] refTree)
		{
			this.refTree = refTree;
		}
        
		internal Hashtable ReferenceExcludeTable		
		{
			get
			{
				if (this.referenceExcludeTable == null)
					this.referenceExcludeTable = new Hashtable();
	
				return this.referenceExcludeTable;
			}
            
		}
		internal Hashtable FunctionExcludeTable
		{
			get 
			{
				if (this.functionExcludeTable == null)
					this.functionExcludeTable = new Hashtable();
	
				return this.functionExcludeTable;
            
			}
		}
    
		internal void AddExclude(ReferenceNode refNode)
		{
			// Hashtable is used as a set. Adding the same node twice throws ArgumentException.
			ReferenceExcludeTable.Add(refNode, null);
		}
    
		internal void AddExclude(UltraCalcFunction function)
		{
			// Adding the same function twice throws ArgumentException.
			FunctionExcludeTable.Add(function, null);        
		}
    
		internal bool IsExcluded(ReferenceNode refNode)
		{
			return ReferenceExcludeTable.ContainsKey(refNode);
		}
    
		internal bool IsExcluded(UltraCalcFunction function)
		{
			return FunctionExcludeTable.ContainsKey(function);        
		}
    
		/// <summary>
		/// Returns true only when every function is excluded. An empty array returns true.
		/// </summary>
		internal bool AreExcluded(UltraCalcFunction[] functions)
		{
			foreach(UltraCalcFunction function in functions)
			{
				if (this.IsExcluded(function) == false)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true only when every node is excluded. An empty array returns true.
		/// </summary>
		internal bool AreExcluded(ReferenceNode[] refNodes)
		{
			foreach(ReferenceNode node in refNodes)
			{
				if (this.IsExcluded(node) == false)
					return false;
			}

			return true;
		}
	}
}

#region RichTextBoxUtil
namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder {
	[
		 SuppressUnmanagedCodeSecurity,
		 ComVisible( false )
	]
	internal class NativeWindowMethods   
	{
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
		private struct GETTEXTEX
		{
			public int    cb;
			public int    flags;
			public int    codepage;
			public IntPtr lpDefaultChar;
			public IntPtr lpUsedDefChar;
		}

		[StructLayout( LayoutKind.Sequential )]
		private struct GETTEXTLENGTHEX
		{
			public int flags;
			public int codepage;
		}

		private const int WM_USER           = 0x400;
		private const int EM_GETTEXTEX      = ( WM_USER + 94 );
		private const int EM_GETTEXTLENGTHEX= ( WM_USER + 95 );
        
		private const int GT_DEFAULT       = 0x00;
		private const int GT_USECRLF       = 0x01;
		private const int GT_SELECTION     = 0x02;
        
		private const int CP_ACP           = 0;		// default to codepage 0
		private const int CP_WINUNICODE    = 1200;
        
        
		private const int E_INVALIDARG     = unchecked((int)0x80070057);
        
		private const int GTL_DEFAULT      = 0x00;
		private const int GTL_USECRLF      = 0x01;
		private const int GTL_PRECISE      = 0x02;
		private const int GTL_CLOSE        = 0x04;
		private const int GTL_NUMCHARS     = 0x08;
		private const int GTL_NUMBYTES     = 0x10;

		[ DllImport( "user32" ) ]
		private static extern IntPtr SendMessage( IntPtr hwnd,
			int wMsg,
			ref GETTEXTLENGTHEX wParam,
			IntPtr lParam );


		[ DllImport( "user32", CharSet = CharSet.Auto ) ]
		private static extern IntPtr SendMessage( IntPtr hwnd, 
			int wMsg, 
			ref GETTEXTEX wParam, 
			StringBuilder lParam );


		internal static string GetText( RichTextBox rtf )
		{
			if( rtf == null )
				return null;

			// The native message is used only when the control has a window handle on an NT
			// platform. Otherwise, or if the permission check throws SecurityException, the
			// managed Text property is returned.
			if( rtf.IsHandleCreated && Environment.OSVersion.Platform == PlatformID.Win32NT )
			{
				try
				{
					return GetTextUnsafe( rtf );
				}
				catch( SecurityException ) 
				{
				}
			}
			return rtf.Text;
		}


		internal static int GetTextLength( RichTextBox rtf )
		{
			// A null box gives -1 here, while GetText gives null for the same input.
			if ( rtf == null )
				return -1;

			if( rtf.IsHandleCreated )
			{
				try
				{
					SecurityPermission securityPermission = 
						new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

					// Asserting UnmanagedCode lets the SendMessage call through when callers lack
					// that permission. If the assert throws SecurityException, the managed
					// TextLength is used instead.
					securityPermission.Assert();
	
					return GetTextLengthUnsafe( rtf );
				}
				catch( SecurityException ) 
				{
				}
			}
			return rtf.TextLength;
		}


		private static int GetTextLengthUnsafe( RichTextBox rtf )
		{
			GETTEXTLENGTHEX gtlParam = new GETTEXTLENGTHEX();

			gtlParam.flags = GTL_DEFAULT;

			// The codepage must match the character size the process marshals strings with, or the
			// length would be counted in a different encoding from the one GetTextUnsafe asks for.
			gtlParam.codepage = 
				( Marshal.SystemDefaultCharSize == 1 )	? 
				CP_ACP	:
				CP_WINUNICODE;

			return (int) SendMessage( rtf.Handle, 
				EM_GETTEXTLENGTHEX, 
				ref gtlParam, 
				IntPtr.Zero );
		}


		private static string GetTextUnsafe( RichTextBox rtf )
		{
			int length = GetTextLengthUnsafe( rtf );
			// A length equal to E_INVALIDARG means the message rejected the parameters, and null
			// is returned instead of reading text.
			if( length == E_INVALIDARG )
				return null;

			// One extra character is reserved for the terminating null that EM_GETTEXTEX writes,
			// so a length of 10 gives a buffer of 11 characters.
			length ++;

			StringBuilder text = new StringBuilder( length );
            
			GETTEXTEX gtParam = new GETTEXTEX();
            
			// The cb field is the buffer size in bytes, not characters. With 2-byte characters, 11
			// characters gives 22.
			gtParam.cb        = length * Marshal.SystemDefaultCharSize;
			gtParam.flags     = GT_DEFAULT;

			gtParam.codepage  = 
				( Marshal.SystemDefaultCharSize == 1 )	? 
				CP_ACP	:
				CP_WINUNICODE;

			gtParam.lpDefaultChar  = 
				(IntPtr) 0;

			gtParam.lpUsedDefChar  = 
				(IntPtr) 0;
            
			int ret = (int) SendMessage( rtf.Handle, 
				EM_GETTEXTEX, 
				ref gtParam, 
				text );

			return text.ToString();
		}
	}
}
#endregion //RichTextBoxUtil

#region Strings

#region ResourceCustomizer

internal class ResourceCustomizerLocator
{
	public ResourceCustomizerLocator()
	{
	}

	/// <summary>
	/// One customizer instance is shared by every caller of Resources.Customizer.
	/// </summary>
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}

#endregion //ResourceCustomizer

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
		public class Resources
		{
			// This class should be static (when we're allowed to do that)
			private Resources() {}

			// This is the customizer object which users can use to replace any of the default
			// string resources in our controls.
			//
			/// <summary>
			/// Returns an object derived from <see cref="ResourceCustomizer"/> which can be used
			/// to replace any default strings used by Infragistics controls.
			/// </summary>
			/// <seealso cref="ResourceCustomizer.SetCustomizedString"/>
			public static ResourceCustomizer Customizer
			{
				get
				{
					return ResourceCustomizerLocator.Customizer;
				}
			}
            
			/// <summary>
			/// Returns a formatted string from the Infragistics string Resources.
			/// </summary>
			/// <param name="name">The resource name</param> 
			/// <param name="args">Formatting arguments</param>
			/// <returns>A formatted string</returns>
			public static string GetString(string name, params object[] args)
			{
				return SR.GetString(name, args);
			}
    

			/// <summary>
			/// Returns a string from the Infragistics string Resources.
			/// </summary>
			/// <param name="name">The resource name</param> 
			/// <returns>A string</returns>
			public static string GetString(string name)
			{
				return SR.GetString(name);
			}
    
			/// <summary>
			/// Returns an object from the Infragistics Resources
			/// </summary>
			/// <param name="name">The resource name</param> 
			/// <returns>An object</returns>
			public static object GetObject(string name)
			{
				return SR.GetObject(name);
			}
		}
}


#endregion //Strings

#region Attributes

#region LocalizedCategoryAttribute
namespace Infragistics.Shared
{
	using System;
    using System.ComponentModel;

	/// <summary>
	/// <see cref="CategoryAttribute"/> specifies the category in which the property should be placed.
	/// </summary>
	/// <remarks>
	/// When you apply this attribute to a property in a class, a designer such as Visual Basic or
	/// Visual C++ uses the attribute to determine where to display the property when the designer is
	/// sorted by category.
	/// </remarks>
    [AttributeUsage(
		    AttributeTargets.All, 
		    AllowMultiple = false,
		    Inherited = true )]
    internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        /// <summary>
        /// Creates a LocalizedCategoryAttribute.
        /// </summary>
        /// <param name="category">The Category name</param>
        public LocalizedCategoryAttribute(string category)
            : base(category)
        {
        }
        
        /// <summary>
        /// Allows subclasses to change how strings are retrieved.
        /// </summary>
        /// <param name="value">The value to be localized.</param>
        /// <returns>A localized version of the value.</returns>
        protected override string GetLocalizedString(string value)
        {
			// The uncustomized lookup is used, so strings replaced through Resources.Customizer do
			// not affect category names.
			return SR.GetUncustomizedString( null, value );
        }
        
    }
}
#endregion //LocalizedCategoryAttribute

#region LocalizedDescriptionAttribute
namespace Infragistics.Shared
{
	using System;
    using System.ComponentModel;

	/// <summary>
	/// <see cref="DescriptionAttribute"/> is a simple attribute that lets you specify a
	/// text description for a property or event.  A visual designer, such as Microsoft Visual
	/// Studio .NET, may use this description to provide helpful information about a component
	/// property or event in the property browser window. 
	/// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
		private bool loaded = false;

        /// <summary>
        /// Creates a new LocalizedDescriptionAttribute from the given description.
        /// </summary>
        /// <param name="description">The description.</param>
        public LocalizedDescriptionAttribute(string description)
            : base(description)
        {
        }
        
        /// <summary>
        /// Retrieves the description for this object.
        /// </summary>
        public override string Description 
        {
            get 
            {
				// The resource lookup runs once. After it, DescriptionValue holds the looked-up
				// string, so later calls return it directly through base.Description.
				if( loaded == false )
				{
					loaded = true;
					DescriptionValue = SR.GetUncustomizedString( null, base.Description );
				}
				return base.Description;
			}
        }
    }
}
#endregion //LocalizedDescriptionAttribute

#region LocalizedUltraPropertyPageAttribute
namespace Infragistics.Shared
{
    using Infragistics.Win;
	using System;

	/// <summary>
	/// LocalizedUltraPropertyPageAttribute used to localize the Supported properties pages in the UltraControlDesigner.
	/// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		/// <summary>
		/// Constructor takes in a type as a parameter
		/// </summary>
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
		{                      
		}

		/// <summary>
		/// Constructor takes in a string as a parameter
		/// </summary>     
		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
		{                      
		}

        /// <summary>
        /// Returns a localized Caption for the TabPage.
        /// </summary>
        public override string TabCaption
        {
            get
            {
				// The caption is looked up on every read and is not cached, unlike the
				// description.
				return SR.GetUncustomizedString( null, base.TabCaption );
            }
        }
	}
}
#endregion //LocalizedUltraPropertyPageAttribute

#endregion //Attributes
