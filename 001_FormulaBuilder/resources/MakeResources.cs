// Run with Mono from this folder: mcs MakeResources.cs -r:System.Windows.Forms -r:System.Drawing && mono MakeResources.exe . ../../002_UltraWinCalcManagerSupportDialog/resources ../../005_Design/resources
// Writes the two dialogs' form resources: blank 16x16 placeholder images, and image-list streams of one blank image;
// with a second folder, also the legend image lists of the two conditional-formatting dialogs (002) there; with a
// third, the column set designer's image list, column list images and a blank cursor (005; also the tree stand-in's
// span cursors), the images of 005's data source and list view designer forms, and the grid group-columns page's layout and texts.
// Mono cannot serialize an ImageListStreamer, so its "MSFt" payload (run-length coded header + bitmap) is written here.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

[Serializable]
class Streamer : ISerializable
{
	byte[] data;
	public Streamer(byte[] data) { this.data = data; }
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.SetType(typeof(ImageListStreamer));
		info.AddValue("Data", data);
	}
}

static class MakeResources
{
	static Bitmap Blank()
	{
		Bitmap b = new Bitmap(16, 16, PixelFormat.Format24bppRgb);
		using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.White);
		return b;
	}

	static byte[] ImageStream()
	{
		return ImageStream(1);
	}

	// count blank images, in a strip of four per row.
	static byte[] ImageStream(int count)
	{
		int capacity = (count + 3) / 4 * 4;
		MemoryStream plain = new MemoryStream();
		BinaryWriter w = new BinaryWriter(plain);
		w.Write((ushort)0x4C49);   // "IL"
		w.Write((ushort)0x101);    // version
		w.Write((ushort)count);    // images
		w.Write((ushort)capacity); // capacity
		w.Write((ushort)4);        // grow
		w.Write((ushort)16);       // cx
		w.Write((ushort)16);       // cy
		w.Write(0xFFFFFFFF);       // no background colour
		w.Write((ushort)0x18);     // 24-bit colour, no mask
		for (int i = 0; i < 4; i++) w.Write((short)-1);
		Bitmap strip = new Bitmap(64, 16 * (capacity / 4), PixelFormat.Format24bppRgb);
		using (Graphics g = Graphics.FromImage(strip)) g.Clear(Color.White);
		strip.Save(plain, ImageFormat.Bmp);
		byte[] bytes = plain.ToArray();
		MemoryStream coded = new MemoryStream();
		coded.Write(new byte[] { (byte)'M', (byte)'S', (byte)'F', (byte)'t' }, 0, 4);
		for (int i = 0; i < bytes.Length; )
		{
			int n = 1;
			while (i + n < bytes.Length && n < 255 && bytes[i + n] == bytes[i]) n++;
			coded.WriteByte((byte)n);
			coded.WriteByte(bytes[i]);
			i += n;
		}
		MemoryStream serialized = new MemoryStream();
		new BinaryFormatter().Serialize(serialized, new Streamer(coded.ToArray()));
		return serialized.ToArray();
	}

	static void Main(string[] args)
	{
		string type = typeof(ImageListStreamer).AssemblyQualifiedName;
		using (ResourceWriter w = new ResourceWriter(Path.Combine(args[0], "FormulaBuilderDialog.resources")))
		{
			w.AddResourceData("OperandsImageList.ImageStream", type, ImageStream());
			w.AddResourceData("FunctionsImageList.ImageStream", type, ImageStream());
			for (int i = 1; i <= 7; i++)
				w.AddResource("appearance" + i + ".Image", Blank());
		}
		using (ResourceWriter w = new ResourceWriter(Path.Combine(args[0], "FunctionBuilderDialog.resources")))
		{
			w.AddResourceData("OperandsImageList.ImageStream", type, ImageStream());
			w.AddResourceData("ArgsImageList.ImageStream", type, ImageStream());
		}
		if (args.Length > 1)
			foreach (string form in new[] { "ConditionGroupForm", "ConditionValueAppearanceForm" })
				using (ResourceWriter w = new ResourceWriter(Path.Combine(args[1], form + ".resources")))
					w.AddResourceData("ilLegend.ImageStream", type, ImageStream());
		if (args.Length > 2)
		{
			using (ResourceWriter w = new ResourceWriter(Path.Combine(args[2], "ColumnSetLayoutDesigner.resources")))
				w.AddResourceData("ilTreeImages.ImageStream", type, ImageStream());
			using (ResourceWriter w = new ResourceWriter(Path.Combine(args[2], "ColumnSetColumnList.resources")))
				for (int i = 1; i <= 3; i++)
					w.AddResource("appearance" + i + ".Image", Blank());
			File.WriteAllBytes(Path.Combine(args[2], "Blank.cur"), BlankCursor());
			using (ResourceWriter w = new ResourceWriter(Path.Combine(args[2], "UltraDataSourceDesignerForm.resources")))
				w.AddResource("appearance1.Image", Blank());
			using (ResourceWriter w = new ResourceWriter(Path.Combine(args[2], "UltraListViewDesignerForm.resources")))
			{
				foreach (string image in new[] { "pictureBox30.Image", "appearance8.Image", "appearance9.Image" })
					w.AddResource(image, Blank());
				w.AddResourceData("imageListToolbars.ImageStream", type, ImageStream());
			}
			using (ResourceWriter w = new ResourceWriter(Path.Combine(args[2], "UltraGridGroupColumnsPropControl.resources")))
				GroupColumnsPage(w, type);
		}
	}

	// The localizable properties of the grid's group-columns property page, laid out as a tree on the left and, on
	// the right, the group, level and column buttons under their labels.
	static void GroupColumnsPage(ResourceWriter w, string imageStreamType)
	{
		AnchorStyles all = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, topRight = AnchorStyles.Top | AnchorStyles.Right;
		Control("$this", w, 0, new Rectangle(0, 0, 480, 330), null, AnchorStyles.Top | AnchorStyles.Left);
		w.AddResource("$this.AutoScroll", false);
		w.AddResource("$this.AutoScrollMargin", Size.Empty);
		w.AddResource("$this.AutoScrollMinSize", Size.Empty);
		Control("labelInstruction", w, 0, new Rectangle(8, 4, 464, 32), "Drag columns onto groups and levels, or between them; add, remove, rename or hide groups, levels and unbound columns.", AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		w.AddResource("labelInstruction.AutoSize", false);
		w.AddResource("labelInstruction.TextAlign", ContentAlignment.TopLeft);
		w.AddResource("labelInstruction.ImageAlign", ContentAlignment.MiddleCenter);
		w.AddResource("labelInstruction.ImageIndex", -1);
		Control("treeGroupCols", w, 1, new Rectangle(8, 40, 300, 282), "", all);
		w.AddResource("treeGroupCols.Indent", 19);
		w.AddResource("treeGroupCols.ItemHeight", 18);
		w.AddResource("treeGroupCols.ImageIndex", 0);
		w.AddResource("treeGroupCols.SelectedImageIndex", 0);
		string[] names = { "labelGroup", "buttonAddGroup", "buttonRemoveGroup", "labelLevel", "buttonAddLevel", "buttonRemoveLevel", "labelColumn", "buttonAddColumn", "buttonRemoveColumn", "buttonShowHide" };
		string[] texts = { "Groups", "Add Group", "Remove Group", "Levels", "Add Level", "Remove Level", "Unbound Columns", "Add Column", "Remove Column", "Hide/Show" };
		for (int i = 0, y = 40; i < names.Length; i++, y += names[i - 1].StartsWith("label") ? 18 : 30)
		{
			Control(names[i], w, i + 2, new Rectangle(320, y + (names[i] == "buttonShowHide" ? 10 : 0), 150, names[i].StartsWith("label") ? 16 : 24), texts[i], topRight);
			w.AddResource(names[i] + ".TextAlign", names[i].StartsWith("label") ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter);
			w.AddResource(names[i] + ".ImageAlign", ContentAlignment.MiddleCenter);
			w.AddResource(names[i] + ".ImageIndex", -1);
			if (names[i].StartsWith("label"))
				w.AddResource(names[i] + ".AutoSize", false);
			else
				w.AddResource(names[i] + ".FlatStyle", FlatStyle.Standard);
		}
		w.AddResource("ilGroupCols.ImageSize", new Size(16, 16));
		w.AddResourceData("ilGroupCols.ImageStream", imageStreamType, ImageStream(19));
		w.AddResource("contextMenuTree.RightToLeft", RightToLeft.No);
		string[] items = { "menuItemAddGroup", "Add Group", "menuItemAddLevel", "Add Level", "menuItemAddColumn", "Add Column", "menuItemSepRemove", "-", "menuItemRemove", "Remove", "menuItemRename", "Rename", "menuItemSepHidden", "-", "menuItemHidden", "Hidden" };
		for (int i = 0; i < items.Length; i += 2)
		{
			w.AddResource(items[i] + ".Enabled", true);
			w.AddResource(items[i] + ".Visible", true);
			w.AddResource(items[i] + ".Shortcut", Shortcut.None);
			w.AddResource(items[i] + ".ShowShortcut", true);
			w.AddResource(items[i] + ".Text", items[i + 1]);
		}
	}

	// The properties every control of the page reads (those left out read as null: no image, font or name).
	static void Control(string name, ResourceWriter w, int tabIndex, Rectangle bounds, string text, AnchorStyles anchor)
	{
		w.AddResource(name + ".Anchor", anchor);
		w.AddResource(name + ".Dock", DockStyle.None);
		w.AddResource(name + ".Enabled", true);
		w.AddResource(name + ".Visible", true);
		w.AddResource(name + ".ImeMode", ImeMode.NoControl);
		w.AddResource(name + ".RightToLeft", RightToLeft.No);
		w.AddResource(name + ".TabIndex", tabIndex);
		w.AddResource(name + ".Location", bounds.Location);
		w.AddResource(name + ".Size", bounds.Size);
		if (text != null)
			w.AddResource(name + ".Text", text);
	}

	// A 32x32 monochrome cursor whose AND mask leaves every pixel transparent.
	static byte[] BlankCursor()
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		w.Write((ushort)0); w.Write((ushort)2); w.Write((ushort)1);
		w.Write((byte)32); w.Write((byte)32); w.Write((byte)2); w.Write((byte)0);
		w.Write((ushort)0); w.Write((ushort)0); w.Write(40 + 8 + 128 + 128); w.Write(22);
		w.Write(40); w.Write(32); w.Write(64); w.Write((ushort)1); w.Write((ushort)1);
		w.Write(0); w.Write(0); w.Write(0); w.Write(0); w.Write(2); w.Write(0);
		w.Write(0); w.Write(0x00FFFFFF);
		w.Write(new byte[128]);
		for (int i = 0; i < 128; i++) w.Write((byte)0xFF);
		return m.ToArray();
	}
}
