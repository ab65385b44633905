/*
 * Builds the operand and function pickers of a formula-building dialog, both as trees and as popup
 * menus, and hosts that dialog as a modal design-time property editor. Operand pickers walk the
 * alias manager's refTree recursively, skip excluded nodes, and store each data reference's path
 * relative to the edited provider on the node or tool. Function pickers group functions under an
 * All entry, an Unassigned entry and one entry per category. The static nextToolKey counter is
 * shared by both menu builders; PopulateOperandsMenu resets it and PopulateFunctionsMenu continues
 * from its current value. EditValue checks the edited instance, shows the dialog through the
 * editor service, and returns the new formula on OK or the prior formula otherwise.
 */
#region Using directives

using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;
using System.Drawing.Design;

#endregion

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	/// <summary>
	/// Defines the UITypeEditor that allows the values to be edited in the Formula property.
	/// </summary>
	public class FormulaUITypeEditor : UITypeEditor
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public FormulaUITypeEditor()
		{
		}
		#endregion // Constructor

		#region Private Vars

		/// <summary>
		/// Set by EditValue from the provider's CalcManager cast to IFormulaBuilderInfo; null until
		/// EditValue has run.
		/// </summary>
		internal IFormulaBuilderInfo designInfo;

        /// <summary>
        /// The instance being edited, taken from context.Instance in EditValue.
        /// </summary>
        internal Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider;

		/// <summary>
		/// A new dialog is created on each EditValue call and disposed once it closes, so after
		/// EditValue returns this field refers to a disposed dialog.
		/// </summary>
		internal FormulaBuilderDialog formulaBuilder;

		internal static readonly string DESIGNER_REG_KEY = @"Software\Infragistics\UltraWinCalcManager\DesignerDialog";
        
        /// <summary>
        /// Static fields, so all editor instances in the process share them; they start out null.
        /// </summary>
        internal static TreeStateManager formulaBuilderOperandsTreeStateManager = null;
        internal static TreeStateManager formulaBuilderFunctionTreeStateManager = null;
        internal static TreeStateManager functionBuilderOperandsTreeStateManager = null;

        /// <summary>
        /// Read once from resources when the class is initialised. The function builders compare
        /// category keys against these captions so the All and Unassigned groups are not listed a
        /// second time as ordinary categories.
        /// </summary>
        internal static readonly string FunctionAllCategoryName = SR.GetString("FunctionCategories_All");
        internal static readonly string FunctionUnassignedCategoryName = SR.GetString("FunctionCategories_Unassigned");

        /// <summary>
        /// Static counter appended to menu tool keys so that two tools with the same caption still
        /// get distinct keys. It is reset only by PopulateOperandsMenu.
        /// </summary>
        internal static int nextToolKey = 0;

		#endregion // Private Vars

        #region Common

        #region PopulateOperandsTree

        /// <summary>
        /// Clears the tree and then adds the provider's extra dialog node, if any, before each root
        /// of refTree. Level 0 gets its own descending sort, while the tree-wide override asks for
        /// no sorting below it.
        /// </summary>
        internal static void PopulateOperandsTree(UltraTree tree, IFormulaBuilderInfo designInfo, Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider, AliasManager aliasManager)
        {
            ReferenceNode[] refTree = aliasManager.refTree;
            tree.NodeLevelOverrides[0].Sort = SortType.Descending;
            tree.Override.Sort = SortType.None;
            tree.Override.SelectionType = SelectType.SingleAutoDrag;
            tree.Nodes.Clear();

            // Only providers that implement IFormulaProviderEx can supply this extra node, and it
            // is skipped when they return null.
            if (formulaProvider is Infragistics.Win.CalcEngine.IFormulaProviderEx)
            {
                Infragistics.Win.CalcEngine.ReferenceNode referenceNode = ((Infragistics.Win.CalcEngine.IFormulaProviderEx) formulaProvider).FormulaDialogReferenceNode;
                if	( referenceNode != null )
                    FormulaUITypeEditor.AddOperandNode( tree, referenceNode, formulaProvider, aliasManager );
            }

            foreach (ReferenceNode refNode in refTree)
            {
                AddOperandNode(tree, refNode, formulaProvider, aliasManager);
            }
        }

        #endregion // PopulateOperandsTree

        #region AddOperandNode (tree)

        /// <summary>
        /// Adds one root node and recurses into its children through the UltraTreeNode overload. A
        /// data reference other than the edited provider's own becomes a ReferenceTreeNode that
        /// carries its relative name. Any other node becomes a plain node, and only when it has a
        /// reference or at least one child that is not excluded. The provider's own reference is
        /// greyed when it has children and disabled when it is a leaf.
        /// </summary>
        internal static void AddOperandNode(UltraTree tree, ReferenceNode refNode, Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider, AliasManager aliasManager)
        {
			if ( aliasManager.IsExcluded( refNode ) )
				return;

            UltraTreeNode node = null;

            string displayName = GetReferenceDisplayName(refNode, aliasManager);

            if (refNode.IsDataReference && refNode.Reference != formulaProvider.Reference)
            {
                string relativeReferenceName = GetRelativeReferenceName(formulaProvider.Reference, refNode.Reference);
                node = new ReferenceTreeNode(displayName, refNode.Reference, relativeReferenceName);
                tree.Nodes.Add(node);

            }
            else
            {
				// A container with no reference whose children are all excluded gets no node, so
				// no empty branch appears.
				if (refNode.Reference != null ||
					(false == aliasManager.AreExcluded( refNode.ChildReferences )))
					node = tree.Nodes.Add("", displayName);
            }

            if (node == null)
                return;

            // Bold marks nodes that hold an actual data reference, as opposed to grouping nodes.
            if (refNode.IsDataReference && refNode.Reference != null)
                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

            node.Override.NodeAppearance.Image = GetOperandNodeImage(refNode);

            ReferenceNode[] childReferences = refNode.ChildReferences;
            if (childReferences != null && childReferences.Length > 0)
            {
                // Greying rather than disabling keeps the children of the edited reference
                // reachable, while a leaf for it cannot be picked at all.
                if (refNode.Reference == formulaProvider.Reference)
                {
                    node.Override.NodeAppearance.ForeColor = SystemColors.GrayText;
                }

                foreach (ReferenceNode childRefNode in childReferences)
                {
                    AddOperandNode(node, childRefNode, formulaProvider, aliasManager);
                }
            }
            else
            {
                if (refNode.Reference == formulaProvider.Reference)
                    node.Enabled = false;
            }
        }

        #endregion // AddOperandNode (tree)

        #region AddOperandNode(child)

        /// <summary>
        /// Same rules as the tree overload, except that the new node is added under parentNode.
        /// </summary>
        internal static void AddOperandNode(UltraTreeNode parentNode, ReferenceNode refNode, Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider, AliasManager aliasManager)
        {
			if ( aliasManager.IsExcluded( refNode ) )
				return;

            UltraTreeNode node = null;

            string displayName = GetReferenceDisplayName(refNode, aliasManager);

            if (refNode.IsDataReference && refNode.Reference != formulaProvider.Reference)
            {
                string relativeReferenceName = GetRelativeReferenceName(formulaProvider.Reference, refNode.Reference);
                node = new ReferenceTreeNode(displayName, refNode.Reference, relativeReferenceName);
                parentNode.Nodes.Add(node);

            }
            else
            {
				if (refNode.Reference != null ||
					(false == aliasManager.AreExcluded( refNode.ChildReferences )))
					node = parentNode.Nodes.Add("", displayName);
            }

            if (node == null)
                return;

            if (refNode.IsDataReference && refNode.Reference != null)
                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;

            node.Override.NodeAppearance.Image = GetOperandNodeImage(refNode);

            ReferenceNode[] childReferences = refNode.ChildReferences;
            if (childReferences != null && childReferences.Length > 0)
            {
                if (refNode.Reference == formulaProvider.Reference)
                {
                    node.Override.NodeAppearance.ForeColor = SystemColors.GrayText;
                }

                foreach (ReferenceNode childRefNode in childReferences)
                {
                    AddOperandNode(node, childRefNode, formulaProvider, aliasManager);
                }
            }
            else
            {
                if (refNode.Reference == formulaProvider.Reference)
                    node.Enabled = false;
            }
        }
		#endregion // AddOperandNode(child)

        #region GetReferenceDisplayName

        /// <summary>
        /// Returns the node's resolved display name; the aliasManager argument is not consulted.
        /// </summary>
        internal static string GetReferenceDisplayName(Infragistics.Win.CalcEngine.ReferenceNode refNode, AliasManager aliasManager)
        {
            return refNode.DisplayNameResolved;
        }

        #endregion // GetReferenceDisplayName

        #region PopulateOperandsMenu

        /// <summary>
        /// Resetting nextToolKey here makes the operand keys restart at Operand:0 on each call. As
        /// in the tree, the provider's extra node goes first and is followed by each root of
        /// refTree.
        /// </summary>
        internal static void PopulateOperandsMenu(UltraWinToolbars.PopupMenuTool menu, IFormulaBuilderInfo designInfo, Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider, AliasManager aliasManager)
        {
            nextToolKey = 0;

            ReferenceNode[] refTree = aliasManager.refTree;
            menu.Tools.Clear();

            if (formulaProvider is Infragistics.Win.CalcEngine.IFormulaProviderEx)
            {
                Infragistics.Win.CalcEngine.ReferenceNode referenceNode = ((Infragistics.Win.CalcEngine.IFormulaProviderEx) formulaProvider).FormulaDialogReferenceNode;
                if	( referenceNode != null )
                    FormulaUITypeEditor.AddOperandMenuItem( menu, referenceNode, formulaProvider, aliasManager );
            }

            foreach (ReferenceNode refNode in refTree)
            {
                AddOperandMenuItem(menu, refNode, formulaProvider, aliasManager);
            }
        }

        #endregion // PopulateOperandsMenu

        #region AddOperandMenuItem

        /// <summary>
        /// The counter is bumped before the leaf check, so a non-data leaf that is then dropped
        /// still uses up a number. For example, if the first leaf is not a data reference it takes
        /// Operand:0 and adds nothing, and the next tool gets Operand:1.
        /// </summary>
        internal static void AddOperandMenuItem(PopupMenuTool parentMenu, Infragistics.Win.CalcEngine.ReferenceNode refNode, Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider, AliasManager aliasManager)
        {
			if ( aliasManager.IsExcluded( refNode ) )
				return;

            ToolBase tool = null;

            // Use the non-localized nextToolKey (instead of the display name) to avoid duplicate
            // tools with the same key if the display name from 2 different branches are the same
            string key = "Operand:" + nextToolKey.ToString();
            nextToolKey++;
            
            // Nodes with children become submenus. A leaf becomes a button only if it is a data
            // reference.
            if (refNode.ChildReferences != null && refNode.ChildReferences.Length > 0)
            {
                tool = new PopupMenuTool(key);
            }
            else
            {
                if (!refNode.IsDataReference)
                    return;

                tool = new ButtonTool(key);
            }

            // The tool is first registered in the toolbars manager's Tools collection and only
            // then placed in the parent menu by key. The caption is set on SharedProps, which
            // holds the tool's shared properties.
            parentMenu.ToolbarsManager.Tools.Add(tool);
            tool.SharedProps.Caption = refNode.DisplayNameResolved;
            parentMenu.Tools.AddTool(key);

            // Only data tools with a reference get a Tag; it holds the path relative to the edited
            // provider.
            if (refNode.IsDataReference && refNode.Reference != null)
            {
                tool.SharedProps.AppearancesSmall.Appearance.FontData.Bold = DefaultableBoolean.True;
                string relativeReferenceName = GetRelativeReferenceName(formulaProvider.Reference, refNode.Reference);
                tool.SharedProps.Tag = relativeReferenceName;
            }

            tool.SharedProps.AppearancesSmall.Appearance.Image = GetOperandNodeImage(refNode);

            // As in the tree, a submenu for the edited reference is greyed so its children stay
            // reachable, while a button for it is disabled.
            if (refNode.Reference == formulaProvider.Reference)
            {
                if (tool is PopupMenuTool)
                    tool.SharedProps.AppearancesSmall.Appearance.ForeColor = SystemColors.GrayText;
                else
                    tool.SharedProps.Enabled = false;
            }

            ReferenceNode[] childReferences = refNode.ChildReferences;
            if (childReferences != null && childReferences.Length > 0)
            {
                foreach (ReferenceNode childRefNode in childReferences)
                {
                    // The cast holds because a tool is created as a PopupMenuTool exactly when
                    // ChildReferences is non-empty, the same test made above.
                    AddOperandMenuItem((PopupMenuTool)tool, childRefNode, formulaProvider, aliasManager);
                }
            }
        }

        #endregion // AddOperandMenuItem

        #region GetOperandNodeImage

        /// <summary>
        /// Returns either an Image or an int that Appearance.Image resolves as an image index.
        /// GroupByRow uses the toolbox bitmap of the reference's context type, or null when there
        /// is no reference or context. Types not listed get null.
        /// </summary>
        private static object GetOperandNodeImage(Infragistics.Win.CalcEngine.ReferenceNode refNode)
        {
            switch (refNode.ReferenceNodeType)
            {
                case ReferenceNodeType.GroupByRow:
                    if (refNode.Reference == null || refNode.Reference.Context == null)
                        return null;
                    return FormulaUITypeEditor.GetToolboxBitmap(refNode.Reference.Context.GetType());

                case ReferenceNodeType.GroupBy:
                    return 1;

                case ReferenceNodeType.BaseColumn:
                    return 3;

                case ReferenceNodeType.SummaryColumn:
                    return 0;

                case ReferenceNodeType.DataSourceRelation:
                    return 2;

                case ReferenceNodeType.GroupByColumn:
                    return 5;

                case ReferenceNodeType.None:
                    return 4;

                default:
                    return null;
            }
        }

        #endregion // GetOperandNodeImage

        #region IsReferenceSimple

        /// <summary>
        /// True only for NamedReference or CalcSettings providers.
        /// </summary>
        private static bool IsReferenceSimple(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider)
        {
            return (formulaProvider is NamedReference || formulaProvider is CalcSettings);
        }

        #endregion //IsReferenceSimple

        #region GetRelativeReferenceName

        /// <summary>
        /// Builds the path from baseReference to relativeReference. The same reference gives its
        /// ElementName. Siblings at depth two or more also give just the ElementName. With no
        /// common leading tuple the absolute name is returned as is. Otherwise the common prefix is
        /// stripped and one "../" is added per remaining base tuple. Comparisons use lower-cased
        /// names, so the prefix match ignores case.
        /// </summary>
        private static string GetRelativeReferenceName(IUltraCalcReference baseReference, IUltraCalcReference relativeReference)
        {
            if (baseReference == relativeReference)
                return baseReference.ElementName;

            string baseFullName = baseReference.AbsoluteName.ToLower();
            RefParser baseRef = new RefParser(baseFullName);
            string relativeFullName = relativeReference.AbsoluteName.ToLower();
            RefParser relativeRef = new RefParser(relativeFullName);

            // If both the base ref and relative ref are two levels or deeper and they
            // and both the same distance from the root level then return just the 
            // relative ref's element name
            if (baseRef.TupleCount > 1 && relativeRef.TupleCount > 1 &&
                baseReference.Parent == relativeReference.Parent)
            {
                return relativeReference.ElementName;
            }

            // Finds the last index at which both paths have equal tuple names. For example, for
            // //grid/orders/total and //grid/customers/name this stops at index 0.
            int minTupleCount = Math.Min(baseRef.TupleCount, relativeRef.TupleCount);
            int maxCommonTuple = -1;
            int n;
            for (n = 0; n < minTupleCount; n++)
            {
                if (baseRef[n].Name != relativeRef[n].Name)
                    break;
                maxCommonTuple = n;
            }

            // If there is no common element, then there's no way to do the relative path, just return as is
            if (maxCommonTuple == -1)
                return relativeReference.AbsoluteName;

            // The common prefix is rebuilt with "//" before the first tuple and "/" before each
            // later one. If the first tuple prints as grid, commonStr becomes //grid.
            StringBuilder sbCommon = new StringBuilder();
            for (n = 0; n <= maxCommonTuple; n++)
            {
                if (n == 0)
                    sbCommon.Append(@"//");
                else
                    sbCommon.Append(@"/");

                sbCommon.Append(baseRef[n]);
            }

            String commonStr = sbCommon.ToString().ToLower();

            // Continuing the example, the base becomes orders/total and the relative path becomes
            // customers/name once the leading "/" is trimmed.
            baseFullName = baseFullName.Replace(commonStr, string.Empty);
            if (baseFullName.StartsWith(@"/"))
                baseFullName = baseFullName.Substring(1);

            relativeFullName = relativeFullName.Replace(commonStr, string.Empty);
            if (relativeFullName.StartsWith(@"/"))
                relativeFullName = relativeFullName.Substring(1);

            // The builder is emptied and reused for the result. If the base has no remaining path,
            // the result is just the stripped relative path.
            sbCommon.Length = 0;
            if (baseFullName.Length > 0)
            {   // differs between the two from her on;variable portion now
                baseRef = new RefParser(baseFullName);
                for (int i = 0; i < baseRef.TupleCount; i++)
                    sbCommon.Append("../");
            }
            sbCommon.Append(relativeFullName);

            return sbCommon.ToString();
        }

        #endregion // GetRelativeReferenceName

        #region GetToolboxBitmap

        /// <summary>
        /// Looks for a ToolboxBitmapAttribute on the type or its ancestors; if several are found,
        /// the last one read wins because the loop overwrites retImage. Without the attribute it
        /// loads an embedded resource named after the type's full name plus ".bmp". It returns null
        /// when neither source yields an image.
        /// </summary>
        internal static Image GetToolboxBitmap(Type type)
        {
            Image retImage = null;

            //
            // First, check if the type has a ToolboxBitmapAttribute
            //
            object[] attrs = type.GetCustomAttributes(typeof(ToolboxBitmapAttribute), true);
            if (attrs != null && attrs.Length > 0)
            {
                foreach (ToolboxBitmapAttribute attr in attrs)
                {
                    retImage = attr.GetImage(type);
                }
            }
            else
            {
                //
                // Attempt to get the bitmap via embedded resource
                //
                string imageFullName = type.FullName + ".bmp";

                Stream s = type.Assembly.GetManifestResourceStream(imageFullName);

                if (null != s)
                {
                    retImage = Image.FromStream(s);
                }
            }


            if (retImage == null)
                return null;

            // Only Bitmap results get transparency applied; other Image kinds are returned
            // unchanged.
            if (retImage is Bitmap)
                (retImage as Bitmap).MakeTransparent();

            return retImage;
        }

        #endregion // GetToolboxBitmap

        #endregion // Common

        #region FormulaBuilder

        #region PopulateFunctionsTree

        /// <summary>
        /// Clears the tree and adds three kinds of group: All when not every function is excluded,
        /// Unassigned when the list is non-empty and not entirely excluded, and one group per
        /// category. Group keys are "BIF:" plus the category, so they are distinct from the
        /// null-keyed function nodes.
        /// </summary>
        internal static void PopulateFunctionsTree(UltraTree tree, IFormulaBuilderInfo designInfo, AliasManager aliasManager)
        {
            UltraTreeNode node = null;
            tree.Override.SelectionType = SelectType.SingleAutoDrag;
            tree.Override.Sort = SortType.None;
            tree.Nodes.Clear();

			UltraCalcFunction[] functions = designInfo.GetAllFunctions();
			if	( false == aliasManager.AreExcluded( functions ) )
			{
				UltraTreeNode allFunctions = tree.Nodes.Add("BIF:All", FunctionAllCategoryName);
				allFunctions.Override.NodeAppearance.Image = 0;
				FormulaUITypeEditor.AddFunctionNodes(allFunctions, functions, aliasManager);
			}


			UltraCalcFunction[] unassigned = designInfo.GetUnassignedFunctions();
			if (unassigned.Length > 0 && false == aliasManager.AreExcluded( unassigned ))
			{
				UltraTreeNode unassignedNode = tree.Nodes.Add("BIF:Unassigned", FunctionUnassignedCategoryName);
				unassignedNode.Override.NodeAppearance.Image = 3;
				FormulaUITypeEditor.AddFunctionNodes(unassignedNode, unassigned, aliasManager);
			}


            String[] categories = designInfo.GetUniqueFunctionCategories();
            foreach (String categoryKey in categories)
            {
                // Skips categories whose names equal the All or Unassigned captions, because those
                // groups have already been built above.
                if (categoryKey == FunctionAllCategoryName || categoryKey == FunctionUnassignedCategoryName)
                    continue;

				functions = designInfo.GetFunctions( categoryKey );
				if ( false == aliasManager.AreExcluded( functions ) )
				{
					node = tree.Nodes.Add("BIF:" + categoryKey, categoryKey);
					node.Override.NodeAppearance.Image = 2;
					FormulaUITypeEditor.AddFunctionNodes(node, functions, aliasManager);
				}
            }
        }

        #endregion // PopulateFunctionsTree

        #region AddFunctionNodes

        /// <summary>
        /// Adds one node per non-excluded function and stores the function object in Tag. Functions
        /// from the UltraCalcManager assembly get one image index and all other functions get
        /// another.
        /// </summary>
        internal static void AddFunctionNodes(UltraTreeNode categoryNode, UltraCalcFunction[] functions, AliasManager aliasManager)
        {
            UltraTreeNode node;
            foreach (UltraCalcFunction function in functions)
            {
				if ( aliasManager.IsExcluded( function ) )
					continue;

				// Use the key mechanism in UltraTreeNode by specifying the key as null
				// so that the key will be the NodeText. This way we will always get a unique
				// key since the two Alias functions are unique.
                node            = categoryNode.Nodes.Add( null, function.Name );

                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
                if (function.GetType().Assembly == typeof(UltraCalcManager).Assembly)
                    node.Override.NodeAppearance.Image = 1;
                else
                    node.Override.NodeAppearance.Image = 4;

                // CheckOnExpand shows an expansion indicator until the node is first expanded, and
                // double-clicking toggles expansion.
                node.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                node.Override.NodeDoubleClickAction = NodeDoubleClickAction.ToggleExpansion;
                node.Tag = function;
            }
        }

        #endregion // AddFunctionNodes

        #region PopulateFunctionsMenu

        /// <summary>
        /// Unlike the tree version, the All menu is added without an exclusion check, and
        /// Unassigned is checked only for being non-empty. nextToolKey is not reset here, so after
        /// an operands menu that used Operand:0 to Operand:4, the first function key is Function:5.
        /// Category menus use fixed "BIF:" keys.
        /// </summary>
        internal static void PopulateFunctionsMenu(PopupMenuTool menu, IFormulaBuilderInfo designInfo, AliasManager aliasManager)
        {
            PopupMenuTool categoryMenu = null;
            menu.Tools.Clear();

            PopupMenuTool allFunctionsMenu = new PopupMenuTool("BIF:All");
            allFunctionsMenu.SharedProps.Caption = FunctionAllCategoryName;
            allFunctionsMenu.SharedProps.AppearancesSmall.Appearance.Image = 0;
            menu.ToolbarsManager.Tools.Add(allFunctionsMenu);
			menu.Tools.AddTool( allFunctionsMenu.Key );
            AddFunctionMenus(allFunctionsMenu, designInfo.GetAllFunctions(), aliasManager);


            UltraCalcFunction[] unassigned = designInfo.GetUnassignedFunctions();
            if (unassigned.Length > 0)
            {
                PopupMenuTool unassignedMenu = new PopupMenuTool("BIF:Unassigned");
                unassignedMenu.SharedProps.Caption = FunctionUnassignedCategoryName;
                unassignedMenu.SharedProps.AppearancesSmall.Appearance.Image = 3;
                menu.ToolbarsManager.Tools.Add(unassignedMenu);
				menu.Tools.AddTool( unassignedMenu.Key );
                AddFunctionMenus(unassignedMenu, unassigned, aliasManager);
            }


            String[] categories = designInfo.GetUniqueFunctionCategories();
            foreach (String categoryKey in categories)
            {
                if (categoryKey == FunctionAllCategoryName || categoryKey == FunctionUnassignedCategoryName)
                    continue;

                categoryMenu = new PopupMenuTool("BIF:" + categoryKey);
                categoryMenu.SharedProps.Caption = categoryKey;
                categoryMenu.SharedProps.AppearancesSmall.Appearance.Image = 2;
                menu.ToolbarsManager.Tools.Add(categoryMenu);
				menu.Tools.AddTool( categoryMenu.Key );
                AddFunctionMenus(categoryMenu, designInfo.GetFunctions(categoryKey), aliasManager);
            }
        }

        #endregion // PopulateFunctionsMenu

        #region AddFunctionMenus

        /// <summary>
        /// Adds a button for each function that is not excluded. Its key draws on the shared
        /// counter, and the function object is stored in SharedProps.Tag.
        /// </summary>
        internal static void AddFunctionMenus(PopupMenuTool categoryMenu, UltraCalcFunction[] functions, AliasManager aliasManager)
        {
            foreach (UltraCalcFunction function in functions)
            {
                if (aliasManager.IsExcluded(function))
                    continue;

                // Use a nextToolKey (instead of the display name) to avoid duplicate
                // tools with the same key if the display name from 2 different branches are the same
                string key = "Function:" + nextToolKey.ToString();
                nextToolKey++;

                ButtonTool functionTool = new ButtonTool(key);
                functionTool.SharedProps.Caption = function.Name;
                functionTool.SharedProps.AppearancesSmall.Appearance.FontData.Bold = DefaultableBoolean.True;
                if (function.GetType().Assembly == typeof(UltraCalcManager).Assembly)
                    functionTool.SharedProps.AppearancesSmall.Appearance.Image = 1;
                else
                    functionTool.SharedProps.AppearancesSmall.Appearance.Image = 4;

                categoryMenu.ToolbarsManager.Tools.Add(functionTool);
				categoryMenu.Tools.AddTool( functionTool.Key );

                functionTool.SharedProps.Tag = function;
            }
        }

        #endregion // AddFunctionMenus

        #endregion // FormulaBuilder

        #region UITypeEditor members

        /// <summary>
		/// Returns what style the UITypeBuilder is going to be, which is Modal.
		/// </summary>
		/// <param name="context">The context information about a component.</param>
		/// <returns>Returns what style the UITypeBuilder is going to be, which is Modal.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button that calls EditValue.
			return UITypeEditorEditStyle.Modal;
		}
		
		/// <summary>
		/// Edits the specified object's value using the editor style indicated by the GetEditStyle method. 
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a context or instance there is nothing to edit, so null is returned.
			if (context == null || context.Instance == null)
				return null;

            // Each requirement that fails throws NotSupportedException with a resource message:
            // the instance must be a formula provider, it must have a CalcManager, and that
            // manager must implement IFormulaBuilderInfo.
            this.formulaProvider = context.Instance as Infragistics.Win.CalcEngine.IFormulaProvider;
			if (this.formulaProvider == null)
				throw new NotSupportedException(SR.GetString("LE_Exception_1"));

            if (this.formulaProvider.CalcManager == null)
				throw new NotSupportedException(SR.GetString("LE_Exception_2"));

            this.designInfo = this.formulaProvider.CalcManager as IFormulaBuilderInfo;
            if (this.designInfo == null)
				throw new NotSupportedException(SR.GetString("LE_Exception_3"));

            // Captured before the dialog opens so that a cancelled edit can restore it.
            string oldFormula = this.formulaProvider.Formula;
            // The dialog is built before the editor service is looked up. When the service is
            // missing, the incoming value is returned unchanged.
            this.formulaBuilder = new FormulaBuilderDialog(this.formulaProvider, false);
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            // The formula is read before Dispose so it is still available afterwards.
            DialogResult result = edSvc.ShowDialog(this.formulaBuilder);
            string formula = this.formulaBuilder.Formula;
            this.formulaBuilder.Dispose();

			// Any result other than OK returns the provider's formula as it was before the dialog,
			// not the value argument.
			if (result == DialogResult.OK)
				return formula;

			// Cache off the initial instance value and just return it if we cancel
			return oldFormula;
		}

		#endregion // UITypeEditor members
    }
}
