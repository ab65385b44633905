// Stands in for the sizes of Infragistics.Win.Misc.UltraLabel: the size its image is drawn at and the padding
// around its contents (a width and a height, as the product gives it), held as set.
using System.Drawing;

namespace Infragistics.Win.Misc
{
	public partial class UltraLabel
	{
		public Size ImageSize { get; set; }
		public new Size Padding { get; set; }
	}
}
