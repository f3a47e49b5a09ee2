using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;

namespace KCards 
{
	#region  HSB_ColorComparer
    /// <summary>
    /// Orders colours by alpha first, then hue, then saturation and brightness. It folds the
    /// differences into one weighted number whose sign is the result.
    /// </summary>
    internal class HSB_ColorComparer : IComparer
    {
        public int Compare(Color c1, Color c2)
        {
            int alpha = c1.A - c2.A;

            float hue = c1.GetHue() - c2.GetHue();

            float saturation = c1.GetSaturation() - c2.GetSaturation();
					
            float brightness = c1.GetBrightness() - c2.GetBrightness();
			
            // With equal alpha, one degree of hue weighs 255 * 255 = 65025, and a full saturation
            // step of 1.0 weighs the same as one degree. Brightness weighs at most 255. For
            // example, hue 240 against hue 0 gives 240 * 65025 = 15606000, so the first colour
            // sorts after the second. The cast truncates, so a total below one unit counts as
            // equal; it is to a long, since an alpha step of 255 weighs more than an int holds.
            return Math.Sign((long)(((alpha * 360 + hue + saturation) * 255f + brightness) * 255f));
        }



        /// <summary>
        /// ArrayList.Sort calls this entry point. Every item must be a Color, or the cast fails.
        /// </summary>
        int IComparer.Compare(Object obj1, Object obj2)
        {
            return this.Compare((Color)obj1, (Color)obj2);
        }
    }
	#endregion

	//A ComboBox that contains all the named colors, sorted.
	#region  KColorPicker
	internal class KColorPicker : ComboBox
	{
		/// <summary>
		/// Fills the list once from every public static Color property, sorted by hue.
		/// </summary>
		public KColorPicker()
		{
			//Set the appearance of ColorPicker comboBox.

			DrawMode   = DrawMode.OwnerDrawFixed;
			// Only listed colours can be chosen; free text cannot be typed.
			DropDownStyle = ComboBoxStyle.DropDownList;

			//Now the arraylist is sorted so we need o add the items to the ComboBox. 
			Items.AddRange(NamedColors().ToArray());

			//Remove the first color.
			Items.RemoveAt(0);

			// At least two items must remain after the removal, or this throws.
			this.SelectedIndex = 1;
		}

		/// <summary>
		/// Every public static Color property, sorted by hue.
		/// </summary>
		internal static ArrayList NamedColors()
		{
			//accecss the Color object.
			Type colorType=typeof(System.Drawing.Color);
      
			//Collect all the public static properties of the Color type by reflection.
			System.Reflection.PropertyInfo[] Fields=colorType.GetProperties
				(BindingFlags.Static | BindingFlags.Public);

			//Create an arraylist that will contain all and only the colors fromthe color object
			ArrayList a = new ArrayList();
        
			//Add all and only the elements now in the color object.
			Color c;
			foreach (PropertyInfo fi in Fields)
			{
				// Skips static properties of other types.
				if (fi.PropertyType.Equals(typeof(Color)))
				{
					// The property is static, so the target argument is not used.
					c = (Color)fi.GetValue(colorType, null);
					a.Add(c);
				}
			}

			//Now we have the complete list of colors so sorted them.
			a.Sort(new HSB_ColorComparer());
			return a;
		}

		//Fill every item but the first with its color.
		protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index 0 is passed to the base handler. So is -1, which is passed when there is no
            // item to draw.
            if (e.Index > 0)
            {
                using (Brush filler= new SolidBrush((Color)Items[e.Index]))
                    e.Graphics.FillRectangle(filler,e.Bounds);
            }
			else
				base.OnDrawItem(e);
        }
	}
	#endregion
}
