using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using KCards.GraphicalControls;

namespace KCards
{
	/// <summary>
	/// Every field must be serializable for the card to save, including the records held in the
	/// lists.
	/// </summary>
	[Serializable()]
	internal class SerializedCard
	{
		//Constructor.
		public SerializedCard()
		{
			// The lists are created here so the Add methods can append at once; they are never
			// null after construction.
			ImagesArray = new ArrayList();
			TextBoxesArray = new ArrayList();
			ShapesArray = new ArrayList();
		}

		//Version for format.
		public const string Version = "1.0"; 

		//Memnber Variables of Card.
		public int CardWidth;
		public int CardHeight;
		public Color BackColor;

		//Member Variables For Collecting information of Conatins Contorl in Card.
		public ArrayList ImagesArray;
		/// <summary>
		/// Each list holds only one record type: TextProps, PictureProps or ShapeProps, filled by
		/// the matching Add method.
		/// </summary>
		public ArrayList TextBoxesArray;
		public ArrayList ShapesArray;

		//Add tP,PP,And SHProp To Corrsponding ArrayList.
		public void AddTextBox(KCardTextBox t)
		{
			// The record takes the control's values at the time of the call; later edits to the
			// control are not seen.
			TextProps T = new TextProps();
			T.CopyFrom(t);
			TextBoxesArray.Add(T);
		}

		public void AddPictureBox(KCardImage p)
		{
			PictureProps Pictures = new PictureProps();
			Pictures.CopyFrom(p);
			ImagesArray.Add(Pictures);
		}

		public void AddShapeBox(KCardShape s)
		{
			ShapeProps shape = new ShapeProps();
			shape.CopyFrom(s);
			ShapesArray.Add(shape);
		}
	}

	/// <summary>
	/// Lets a card file name only the types that a saved card holds, so opening a file from
	/// elsewhere cannot make the formatter build any other object.
	/// </summary>
	internal class SerializedCardBinder : System.Runtime.Serialization.SerializationBinder
	{
		private static readonly Type[] CardTypes = { typeof(SerializedCard), typeof(TextProps), typeof(PictureProps),
			typeof(ShapeProps), typeof(ArrayList), typeof(Color), typeof(Font), typeof(FontStyle), typeof(GraphicsUnit),
			typeof(Size), typeof(Point), typeof(HorizontalAlignment), typeof(BorderStyle), typeof(ImageLayout),
			typeof(KShape.ShapeType), typeof(Bitmap) };

		public override Type BindToType(string assemblyName, string typeName)
		{
			foreach (Type type in CardTypes)
				if (type.FullName == typeName)
					return type;
			throw new System.Runtime.Serialization.SerializationException(typeName);
		}
	}

	//Serializable copy of the properties of a KCardTextBox.
	#region TextProps Class
	[Serializable()]
	public class TextProps
	{
		private Color m_ForeColor; //Text Color.
		private string m_Text;  //Text.
		private string m_Name;  //Name.
		private int m_Order; //Order of tab.

		private Font m_Font;
		private Size m_Size;
		private Point m_Location;
		private HorizontalAlignment m_Align;
		private BorderStyle m_BorderStyle;
		private bool m_Transparent;
		/// <summary>
		/// KCompareUsingIndexOnCard sorts controls by this value.
		/// </summary>
		private int m_IndexOnCard ; //Card Z-Index
		private bool m_NeedSendToBack;


		//Copys all eroperty from KCardTextBox Class Member variable to this Class.
		public void CopyFrom(KCardTextBox t)
		{		
			// Copies by name: for each public property of this record, it reads the same-named
			// property on the control. Each one must exist there with a getter and an assignable
			// type, or GetProperty returns null or SetValue throws. If the control type has more
			// than one property of that name, an AmbiguousMatchException is thrown.
			System.Type type1 = this.GetType();
			System.Reflection.PropertyInfo[] pi1 = type1.GetProperties();

			System.Type type2 = t.GetType();
			for(int i = 0; i < pi1.Length; i ++)
			{
				System.Reflection.PropertyInfo pi2 =  type2.GetProperty( pi1[i].Name);
				pi1[i].SetValue(this, pi2.GetValue(t,null),null);//Copy All Property Infotmation  
			}			
		}

		//copy all property from TextProperty to KCardTextControl.
		public void CopyTo(KCardTextBox t)
		{		
			// The reverse of CopyFrom: every property here needs a public setter on the control.
			// GetProperties returns properties in no set order, so the control's setters must not
			// depend on being applied in a particular order.
			System.Type type1 = this.GetType();
			System.Reflection.PropertyInfo[] pi1 = type1.GetProperties();

			System.Type type2 = t.GetType();

			for(int i = 0; i < pi1.Length; i ++)
			{
				System.Reflection.PropertyInfo pi2 =  type2.GetProperty( pi1[i].Name);
				pi2.SetValue(t, pi1[i].GetValue(this, null),null);//Copy All Property Infotmation  
			}
		}

		//Accessor
		public Color ForeColor
		{
			get { return m_ForeColor ;}
			set { m_ForeColor = value ;}
		}

		public string Text
		{
			get { return m_Text ;}
			set { m_Text = value ;}
		}

		public string Name
		{
			get { return m_Name ;}
			set { m_Name = value ;}
		}

		public int Order
		{
			get { return m_Order ;}
			set { m_Order = value ;}
		}

		public Font Font
		{
			get { return m_Font ;}
			set { m_Font = value ;}
		}

		public Size Size
		{
			get { return m_Size ;}
			set { m_Size = value ;}
		}

		public Point Location
		{
			get { return m_Location ;}
			set { m_Location = value ;}
		}

		public HorizontalAlignment Align
		{
			get { return m_Align ;}
			set { m_Align = value ;}
		}

		public BorderStyle BorderStyle
		{
			get { return m_BorderStyle ;}
			set { m_BorderStyle = value ;}
		}

		public bool Transparent
		{
			get { return m_Transparent ;}
			set { m_Transparent = value ;}
		}

		public int IndexOnCard
		{
			get { return m_IndexOnCard ;}
			set { m_IndexOnCard = value ;}
		}

		public bool NeedSendToBack
		{
			get { return m_NeedSendToBack ;}
			set { m_NeedSendToBack = value ;}
		}

	}
	#endregion

	#region PictureProps Class
	/// <summary>
	/// Class for holding the information of the Picture box.
	/// </summary>
	[Serializable()]
	public class PictureProps
	{
		private string m_Name;  //Name.
		private int m_Order; //Order of tab.
		private Color  m_BackColor;

		/// <summary>
		/// The image itself is saved with the record, alongside its ImageLocation.
		/// </summary>
		private Image  m_Image;

		//Control containts a picture information.
		private BorderStyle m_BorderStyle;
		private Size m_Size;
		private Point m_Location;
		private ImageLayout m_ImageLayout;
		private string m_ImageLocation;

		//Card Variable
		private int m_IndexOnCard ;
		private bool m_NeedSendToBack;

		//copy the property from KCardPicture Class Member variable to this Class.
		public void CopyFrom(KCardImage p)
		{		
			// The same by-name copy as TextProps.CopyFrom. Adding a property here requires a
			// matching one on KCardImage.
			System.Type type1 = this.GetType();
			System.Reflection.PropertyInfo[] pi1 = type1.GetProperties();

			System.Type type2 = p.GetType();
			for(int i = 0; i < pi1.Length; i ++)
			{
				System.Reflection.PropertyInfo pi2 =  type2.GetProperty( pi1[i].Name);
				pi1[i].SetValue(this, pi2.GetValue(p,null),null);//Copy All Property Infotmation  
			}	
		}

		//copy from this object's to card
		public void CopyTo(KCardImage p)
		{		
			// As in TextProps.CopyTo, the order of the writes is not fixed.
			System.Type type1 = this.GetType();
			System.Reflection.PropertyInfo[] pi1 = type1.GetProperties();

			System.Type type2 =p.GetType();
			for(int i = 0; i < pi1.Length; i ++)
			{
				System.Reflection.PropertyInfo pi2 =  type2.GetProperty( pi1[i].Name);
				pi2.SetValue(p, pi1[i].GetValue(this, null),null);//Copy All Property Infotmation  
			}
		}

		//Accessor
		public string Name
		{
			get { return m_Name ;}
			set { m_Name = value ;}
		}

		public int Order
		{
			get { return m_Order ;}
			set { m_Order = value ;}
		}

		public Color BackColor
		{
			get { return m_BackColor ;}
			set { m_BackColor = value ;}
		}

		public Image Image
		{
			get { return m_Image ;}
			set { m_Image = value ;}
		}

		public BorderStyle BorderStyle
		{
			get { return m_BorderStyle ;}
			set { m_BorderStyle = value ;}
		}

		public Size Size
		{
			get { return m_Size ;}
			set { m_Size = value ;}
		}

		public Point Location
		{
			get { return m_Location ;}
			set { m_Location = value ;}
		}

		public System.Windows.Forms.ImageLayout ImageLayout
		{
			get { return m_ImageLayout ;}
			set { m_ImageLayout = value ;}
		}

		public string ImageLocation
		{
			get { return m_ImageLocation ;}
			set { m_ImageLocation = value ;}
		}

		public int IndexOnCard
		{
			get { return m_IndexOnCard ;}
			set { m_IndexOnCard = value ;}
		}
		
		public bool NeedSendToBack
		{
			get { return m_NeedSendToBack ;}
			set { m_NeedSendToBack = value ;}
		}
	}
	#endregion 

	#region ShapeProps Class

	/// <summary>
	/// A serializable record of a KCardShape's properties, filled and applied by name.
	/// </summary>
	[Serializable()]
	public class ShapeProps
	{		private string m_Name;  //Name.
		private int m_Order; //Order of tab.
		private Color m_FillColor;

		//Control Shape Properties.
		private KShape.ShapeType m_Shape;
		private int m_LineWidth;
		private bool m_Transparent;
		private Size m_Size;
		private Point m_Location;

		//Card
		private int m_IndexOnCard ;
		private bool m_NeedSendToBack;

		//copy the property from KCardShape Class Member variable to this Class.
		public void CopyFrom(KCardShape p)
		{		
			// The same by-name copy; each property here must also exist on KCardShape.
			System.Type type1 = this.GetType();
			System.Reflection.PropertyInfo[] pi1 = type1.GetProperties();

			System.Type type2 = p.GetType();
			for(int i = 0; i < pi1.Length; i ++)
			{
				System.Reflection.PropertyInfo pi2 =  type2.GetProperty( pi1[i].Name);
				pi1[i].SetValue(this, pi2.GetValue(p,null),null);//Copy All Property Infotmation  
			}	
		}

		//copy from this to KCardShape
		public void CopyTo(KCardShape p)
		{		
			// The order of the writes is not fixed, so the setters on KCardShape must work in any
			// order.
			System.Type type1 = this.GetType();
			System.Reflection.PropertyInfo[] pi1 = type1.GetProperties();

			System.Type type2 =p.GetType();
			for(int i = 0; i < pi1.Length; i ++)
			{
				System.Reflection.PropertyInfo pi2 =  type2.GetProperty( pi1[i].Name);
				pi2.SetValue(p, pi1[i].GetValue(this, null),null);//Copy All Property Infotmation  
			}
		}

	//Accessor
		public string Name
		{
			get { return m_Name ;}
			set { m_Name = value ;}
		}

		public int Order
		{
			get { return m_Order ;}
			set { m_Order = value ;}
		}

		public Color FillColor
		{
			get { return m_FillColor ;}
			set { m_FillColor = value ;}
		}

		public KShape.ShapeType Shape
		{
			get { return m_Shape ;}
			set { m_Shape = value ;}
		}

		public int LineWidth
		{
			get { return m_LineWidth ;}
			set { m_LineWidth = value ;}
		}

		public bool Transparent
		{
			get { return m_Transparent ;}
			set { m_Transparent = value ;}
		}

		public Size Size
		{
			get { return m_Size ;}
			set { m_Size = value ;}
		}

		public Point Location
		{
			get { return m_Location ;}
			set { m_Location = value ;}
		}

		public int IndexOnCard
		{
			get { return m_IndexOnCard ;}
			set { m_IndexOnCard = value ;}
		}
		
		public bool NeedSendToBack
		{
			get { return m_NeedSendToBack ;}
			set { m_NeedSendToBack = value ;}
		}
	}
	#endregion
}
