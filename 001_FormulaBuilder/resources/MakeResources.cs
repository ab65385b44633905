// Run with Mono from this folder: mcs MakeResources.cs -r:System.Windows.Forms -r:System.Drawing && mono MakeResources.exe . ../../002_UltraWinCalcManagerSupportDialog/resources ../../005_Design/resources
// Writes the two dialogs' form resources: blank 16x16 placeholder images, and image-list streams of one blank image;
// with a second folder, also the legend image lists of the two conditional-formatting dialogs (002) there; with a
// third, the column set designer's image list, column list images and a blank cursor (005; also the tree stand-in's
// span cursors), and the images of 005's data source and list view designer forms.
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
		MemoryStream plain = new MemoryStream();
		BinaryWriter w = new BinaryWriter(plain);
		w.Write((ushort)0x4C49);   // "IL"
		w.Write((ushort)0x101);    // version
		w.Write((ushort)1);        // images
		w.Write((ushort)4);        // capacity
		w.Write((ushort)4);        // grow
		w.Write((ushort)16);       // cx
		w.Write((ushort)16);       // cy
		w.Write(0xFFFFFFFF);       // no background colour
		w.Write((ushort)0x18);     // 24-bit colour, no mask
		for (int i = 0; i < 4; i++) w.Write((short)-1);
		Bitmap strip = new Bitmap(64, 16, PixelFormat.Format24bppRgb);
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
		}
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
