/*
 * PropertyBox is a panel of editors for one card control on a card. Setting SelectedControl stores
 * the control and, if it is not null, copies its colours, bounds and type-specific values into the
 * editors through UpdateGui. Each change handler writes one editor's value back to the stored
 * control, after checking that a control is stored and, for type-specific editors, that it is of
 * the right type. KCompareUsingIndexOnCard orders card controls by IndexOnCard.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Windows.Forms;

namespace KCards
{
	public partial class PropertyBox : System.Windows.Forms.UserControl
	{
		public PropertyBox()
		{
			// The combo boxes filled below must already exist, so this call comes first.
			this.InitializeComponent();
			
			//Add Items to Text and Image Properties.
			cboSize.Items.Add("8");
			// Sizes are kept as strings, and UpdateGui matches them against the text of Font.Size.
			cboSize.Items.Add("9");
			cboSize.Items.Add("10");
			cboSize.Items.Add("11");
			cboSize.Items.Add("12");
			cboSize.Items.Add("14");
			cboSize.Items.Add("16");
			cboSize.Items.Add("18");
			cboSize.Items.Add("20");
			cboSize.Items.Add("22");
			cboSize.Items.Add("24");
			cboSize.Items.Add("26");
			cboSize.Items.Add("30");
			cboSize.Items.Add("32");
			cboSize.Items.Add("34");
			cboSize.Items.Add("36");
			
			cboAlign.Items.Add("Left");
			cboAlign.Items.Add("Right");
			cboAlign.Items.Add("Center");
			cboAlign.SelectedIndex = 0;

			// Only names are stored; cboFont_SelectedIndexChanged builds a Font from the chosen
			// name.
			System.Drawing.Text.InstalledFontCollection iFont = new InstalledFontCollection() ; 
			int Count = iFont.Families.Length;
			for(int i = 0 ; i < Count ; i ++)
			{
				this.cboFont.Items.Add(iFont.Families[i].Name);
			}

			// The enum names are listed so that cboImageLayout_SelectedIndexChanged can parse the
			// chosen text back into an ImageLayout.
			foreach(string s in Enum.GetNames(typeof(ImageLayout)))
			{
				cboImageLayout.Items.Add(s);
			}
			cboImageLayout.SelectedIndex = 0;
		}

		/// <summary>
		/// The field is set before UpdateGui runs, so it keeps the new control even if UpdateGui
		/// throws. Setting null leaves the editors unchanged.
		/// </summary>
		public ICardControl SelectedControl
		{
			get
			{
				return m_SelectedControl;
			}
			set
			{
				m_SelectedControl = value;
				if(m_SelectedControl != null)UpdateGui();
			}
			
		}

			//Sets Appropiates Values in the Gui.
			private void UpdateGui()
			{
				// Every ICardControl handed in must also be a Control, or this cast throws
				// InvalidCastException.
				Control c = (Control) m_SelectedControl; //Cast to control.

				// If the colour is not in the list, the selection stays on the previous item and
				// the check below sees a mismatch. Color equality also compares names, so an
				// unnamed colour with the same ARGB as a named one is not matched and is inserted
				// at index 0.
				ColorPalBack.SelectedItem = c.BackColor; //Set SelectedItem.
				if((Color) ColorPalBack.SelectedItem != c.BackColor)
				{
					ColorPalBack.Items.Insert(0,c.BackColor);
					ColorPalBack.SelectedItem = c.BackColor;
				}

				ColorPalFore.SelectedItem = c.ForeColor;
				if((Color) ColorPalFore.SelectedItem != c.ForeColor)
				{
					ColorPalFore.Items.Insert(0,c.ForeColor);
					ColorPalFore.SelectedItem = c.ForeColor;
				}

				// NumericUpDown throws ArgumentOutOfRangeException if a value lies outside its
				// Minimum and Maximum.
				this.UpDownWidth.Value = c.Width;
				this.UpDownHeight.Value = c.Height;	
				this.UpDownX.Value =  c.Left;
				this.UpDownY.Value = c.Top;
		
				if(c is KCardTextBox)	//If it's a Textbox.
				{
					cboFont.SelectedItem = c.Font.Name;
					if(cboFont.SelectedItem.ToString() != c.Font.Name)
					{
						cboFont.Items.Add(c.Font.Name);
						cboFont.SelectedItem = c.Font.Name;
					}

					// A size missing from the list, such as 8.25 giving "8.25", may not take; it
					// is then added and set again.
					cboSize.Text = c.Font.Size.ToString();
					if(cboSize.Text != c.Font.Size.ToString())
					{
						cboSize.Items.Add(c.Font.Size.ToString());
						cboSize.Text = c.Font.Size.ToString();
					}

					chkBold.Checked = c.Font.Bold;
					chkItalic.Checked = c.Font.Italic;
					chkUnderline.Checked = c.Font.Underline;
					txtText.Text = c.Text;
					// HorizontalAlignment names are Left, Right and Center, matching the items
					// added in the constructor.
					cboAlign.Text = ((KCardTextBox) c).Align.ToString();
				}
				else if(c is KCardShape)
				{
					UpDownLineWidth.Value = ((KCardShape) c).LineWidth; //Retrive linewidth
				}
				else if(c is KCardImage)
				{
					if(m_SelectedControl is KCardImage)
					{
						cboImageLayout.Text = ((KCardImage) m_SelectedControl).ImageLayout.ToString();
						txtImage.Text = ((KCardImage) m_SelectedControl).ImageLocation;
					}
				}
				else 
				{
					// The exception is thrown after the field has been set.
					throw new Exception("Object Not Supprort Yet.");
				}
			}

		//Events Happened For ColorPalette.
		private void ColorPalBack_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl != null)
			{
				//have to convert first
				((Control) m_SelectedControl).BackColor = (Color) ColorPalBack.SelectedItem;
			}			
		}
	
		private void ColorPalFore_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl != null)
			{
				//have to convert first
				((Control) m_SelectedControl).ForeColor = (Color) ColorPalFore.SelectedItem;
			}		
		}

		//Events Happen For Shapes
		private void UpDownLineWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardShape)
			{
				((KCardShape) m_SelectedControl).LineWidth = Convert.ToInt32(UpDownLineWidth.Value) ;
			}
		}

		//Events Happen For common size & location
		private void UpDownWidth_ValueChanged(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 on a decimal rounds half to even, so 2.5 becomes 2.
			if(m_SelectedControl != null)
			{
				((Control) m_SelectedControl).Width = Convert.ToInt32(UpDownWidth.Value);
			}
		}

		private void UpDownHeight_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl != null)
			{
				((Control) m_SelectedControl).Height = Convert.ToInt32(UpDownHeight.Value);
			}		
		}
		private void UpDownX_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl != null)
			{
				((Control) m_SelectedControl).Left = Convert.ToInt32(UpDownX.Value);
			}
		}
		private void UpDownY_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl != null)
			{
				((Control) m_SelectedControl).Top = Convert.ToInt32(UpDownY.Value);
			}

		}
		private void cboFont_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardTextBox )
			{
				Font f = new Font(cboFont.Text ,((KCardTextBox) m_SelectedControl).Font.Size , ((KCardTextBox)m_SelectedControl).Font.Style);
				((KCardTextBox) m_SelectedControl).Font = f;
			}

		}

		private void cboSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardTextBox )
			{
				// The text is parsed with the current culture; empty or non-numeric text throws
				// FormatException.
				float size = (float) Convert.ToDouble(cboSize.Text);
				Font  f = new Font(((Control) m_SelectedControl).Font.FontFamily ,size, ((Control)m_SelectedControl).Font.Style);
				((KCardTextBox) m_SelectedControl).Font = f;
			}
		}

		private void chkBold_CheckedChanged(object sender, System.EventArgs e)
		{
			// Bold and underline reuse the italic handler, which rebuilds the whole style from all
			// three boxes and ignores its arguments.
			chkItalic_CheckedChanged(null,null);	
		}

		private void chkItalic_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardTextBox )
			{
				// Regular is zero, so with Bold and Underline checked the style is Bold |
				// Underline.
				FontStyle newFStyle = FontStyle.Regular;

				if(chkItalic.Checked == true) newFStyle |= FontStyle.Italic;
				if(chkBold.Checked == true) newFStyle |= FontStyle.Bold;
				if(chkUnderline.Checked == true) newFStyle |= FontStyle.Underline;		
				Font  f = new Font(((KCardTextBox)m_SelectedControl).Font.Name ,((KCardTextBox)m_SelectedControl).Font.Size, newFStyle );
				((KCardTextBox) m_SelectedControl).Font = f;			
			}
		}

		private void chkUnderline_CheckedChanged(object sender, System.EventArgs e)
		{
			chkItalic_CheckedChanged(null,null);		
		}

		private void txtText_TextChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardTextBox )
			{
				((Control)m_SelectedControl).Text = txtText.Text;
			}
		}

		private void cboAlign_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardTextBox )
			{
				// The index order matches the order of the names added in the constructor. Index
				// -1 leaves the alignment unchanged.
				switch(cboAlign.SelectedIndex)
				{
					case 0:{ ((KCardTextBox) m_SelectedControl).Align = HorizontalAlignment.Left ; break;}
					case 1:{ ((KCardTextBox) m_SelectedControl).Align = HorizontalAlignment.Right ; break;}
					case 2:{ ((KCardTextBox) m_SelectedControl).Align = HorizontalAlignment.Center ; break;}
					default : return;
				}
			}
		}

		private void cboImageLayout_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_SelectedControl is KCardImage) 
			{
				((KCardImage) m_SelectedControl).ImageLayout = (ImageLayout) Enum.Parse(typeof(ImageLayout),cboImageLayout.Text);
			}
		}

		private void btnBrowseImage_Click(object sender, System.EventArgs e)
		{
			//launch the open file dialog box
			//this will open a given picture
			//only for the image objects

			if(m_SelectedControl is KCardImage ) //Only Select Image In A Pictures.
			using(OpenFileDialog fd = new OpenFileDialog())
			{
				// FilterIndex is 1-based, so 1 picks the image types.
				fd.Filter ="Supported Image Files|*.jpg;*.gif;*.bmp;*.jpeg|All Files|*.*" ;
				fd.FilterIndex=1;

				//Start in the application folder.
				fd.InitialDirectory=Application.StartupPath ;

			
				DialogResult result = fd.ShowDialog(this.FindForm());
				if(result == DialogResult.OK)
				{
					// The path is stored in txtImage and ImageLocation before the Bitmap is built,
					// so a file that fails to load still leaves them set. The catch rethrows with
					// the message only.
					try 
					{
						//Store the location and load the image.
						txtImage.Text = fd.FileName;
						((KCardImage) m_SelectedControl).ImageLocation = fd.FileName ;
						((KCardImage) m_SelectedControl).Image = new Bitmap(fd.FileName , true);
					}
					catch( Exception ex)
					{
						throw new Exception(ex.Message);
					}
				}
			}
		}
	}

	#region KCompareUsingIndexOnCard class
	/// <summary>
	/// Sorts in ascending IndexOnCard order. An argument that is not an ICardControl makes the
	/// as-cast give null and throws NullReferenceException.
	/// </summary>
	public class KCompareUsingIndexOnCard:IComparer
	{
		int IComparer.Compare( Object x, Object y )
		{
			if( (x as ICardControl).IndexOnCard <  (y as ICardControl).IndexOnCard )
				return (-1);
			else if( (x as ICardControl).IndexOnCard >  (y as ICardControl).IndexOnCard )
				return 1;
			else
				return 0;

		}
	}
	#endregion
}
