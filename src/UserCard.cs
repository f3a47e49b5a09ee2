/*
 * Hosts a card surface on which text boxes, images and shapes are added, selected, restacked,
 * duplicated, deleted, saved to a binary file and reopened. Every card control added takes the
 * next IndexOnCard from m_maxIndex and is wired to Picker. Unless a file is being opened, the
 * control is also selected and reported through OnChildControlSelect. Save flattens the controls
 * into a SerializedCard, recursing into images and shapes that hold children. Open rebuilds the
 * controls, sorts them, re-adds them and replays their stacking.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using KCards.Properties;

namespace KCards
{
    public partial class UserCard : UserControl
    {
        public delegate void Handler_OnChildControlSelect(Control theControl);
    
        //Event Declarations
        public event Handler_OnChildControlSelect OnChildControlSelect; //Event

        //Controls & Variables
        private int m_TextCount;
        /// <summary>
        /// The current value is used in the name before it is incremented, so images are named from
        /// Image0, while text boxes increment first and start at txt1.
        /// </summary>
        private int m_ImageCount;
        private int m_ShapeCount;
        private TextProps m_TextProperties;
        private ShapeProps m_ShapeProperties;
        /// <summary>
        /// Set when a selection is reported to a subscriber, and cleared after Save or after a
        /// successful Open.
        /// </summary>
        private bool m_NeedSave;
        /// <summary>
        /// Each added or restacked card control takes the next value, so a larger IndexOnCard means
        /// the control was added or moved later.
        /// </summary>
        private int m_maxIndex; //maximum index for controls on this card.
        /// <summary>
        /// True while Open re-adds loaded controls, so that ControlAdded numbers and wires them but
        /// neither selects them nor raises the selection event.
        /// </summary>
        private bool m_Opening;
        private PictureProps m_PictureBoxProperties;  
        
       
        public UserCard()
        { 
            InitializeComponent();
            // The Selectable style lets the card itself receive focus.
            SetStyle(ControlStyles.Selectable, true);
            m_TextCount = 0;
        }
        /// <summary>
        /// Gives the card fresh property holders and restarts index numbering; controls already on
        /// the card stay in place.
        /// </summary>
        public void New()
        {
            m_TextProperties = new TextProps();
            m_PictureBoxProperties = new PictureProps();
            m_ShapeProperties = new ShapeProps();
            m_maxIndex = 0;      //make it zero when new card construction starts.
        }
        public TextProps TextProperties
        {
            get { return m_TextProperties; }
            set { m_TextProperties = value; }
        }
        public PictureProps PictureBoxProperties
        {
            get { return m_PictureBoxProperties; }
            set { m_PictureBoxProperties = value; }
        }
        
        public ShapeProps ShapeProperties
        {
            get { return m_ShapeProperties; }
            set { m_ShapeProperties = value; }
        }
        public Control GetSelectedControl() { return Picker.SelectedControl; }

        public bool NeedSave { get { return m_NeedSave; } set { m_NeedSave = value; } }

        /// <summary>
        /// Every card control added is wired to this object, and the class reads the current
        /// selection from its SelectedControl.
        /// </summary>
        private GroupBox Picker = new GroupBox();
        /// <summary>
        /// Only ICardControl children are numbered and wired; any other control added to the card
        /// is ignored. The counter is incremented before it is assigned, so after New the first
        /// control gets index 1.
        /// </summary>
        private void UserCard_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is ICardControl)
            {
                m_maxIndex++;
                (e.Control as ICardControl).IndexOnCard = m_maxIndex;
                Picker.WireControl(e.Control);
                if (!m_Opening)
                {
                    Picker.SelectControl(e.Control, null);                    
                    ChildControl_Click(e.Control, null);
                }
            }
        }

        /// <summary>
        /// The width allows about 7 pixels per character, so "Hello" gives 35 and empty text gives
        /// 0; a null Text throws. The box starts at the top-left corner and is brought to the
        /// front.
        /// </summary>
        public KCardTextBox AddTextBox(string Text)
        { 
            KCardTextBox _t = new KCardTextBox();
            _t.Text = Text;
            m_TextCount++;
            _t.Name = "txt" + m_TextCount.ToString();            
            _t.Width = Text.Length * 7;
            _t.Height = 20;
            _t.Left = 0;
            _t.Top = 0;
            _t.Visible = true;
            _t.BorderStyle = BorderStyle.None;
            _t.Transparent = true;
            _t = FinalAddTextBox(_t);
            _t.BringToFront();
            return _t;
        }
        /// <summary>
        /// Shared last step for text boxes. Controls.Add fires UserCard_ControlAdded, which numbers
        /// the box and may select it before the menu and click handler are attached here.
        /// </summary>
        private KCardTextBox FinalAddTextBox(KCardTextBox t)
        {
            this.Controls.Add(t);
            t.ContextMenuStrip = this.cMenu;
            t.Click += new EventHandler(ChildControl_Click);
            return t;
        }
        #region Public AddTextBox(KCardTextBox t)
        /// <summary>
        /// Used for duplicated and restored boxes: the box keeps its own name, size and position,
        /// and m_TextCount is left unchanged.
        /// </summary>
        public KCardTextBox AddTextBox(KCardTextBox t)
        {
            t = FinalAddTextBox(t);
            return t;
        }
        #endregion
        /// <summary>
        /// The selection is read before Picker.Remove runs and is then passed back to
        /// Picker.SelectControl.
        /// </summary>
        public void RefreshControl()
        {
            Control _t;
            _t = GetSelectedControl();
            Picker.Remove();
            Picker.SelectControl(_t, null);
        }
        /// <summary>
        /// The file is loaded into a bitmap first, so a missing or unreadable image throws before
        /// anything is added to the card. The path is kept in ImageLocation.
        /// </summary>
        public KCardImage AddPictureBox(string ImageFileName)
        {                    
            KCardImage p = new KCardImage(); 
            
            // The second argument asks the bitmap to apply embedded color management data.
            p.Image = new Bitmap(ImageFileName, true);
            
            p.ImageLocation = ImageFileName;
            p.BackgroundImageLayout = ImageLayout.Center;
            p.Left = 10;
            p.Top = 10;
            p.Visible = true;
            p.Name = "Image" + m_ImageCount;
            m_ImageCount++;
            p.BorderStyle = BorderStyle.None;    
            p = FinalAddPictureBox(p);
            p.BringToFront();
            return p;
        }
        /// <summary>
        /// Adds an existing image as it is; duplication and Open use this path.
        /// </summary>
        public KCardImage AddPictureBox(KCardImage p)
        {
            return FinalAddPictureBox(p);
        }
        public KCardImage FinalAddPictureBox(KCardImage p)
        {
            this.Controls.Add(p);
            p.ContextMenuStrip = this.cMenu;
            p.Click += new EventHandler(ChildControl_Click);
            return p;
        }
        public KCardShape FinalAddShape(KCardShape s)
        {     
            this.Controls.Add(s);
            s.ContextMenuStrip = this.cMenu;
            s.Click += new EventHandler(ChildControl_Click);         
            return s;
        }
        public KCardShape AddShape(KCardShape p)
        {  
            return FinalAddShape(p);
        }
        /// <summary>
        /// New shapes are 50 by 50 at (10,10), named from Shape0, and brought to the front.
        /// </summary>
        public KCardShape AddShape(KCards.GraphicalControls.KShape.ShapeType atype)
        {            
            KCardShape p = new KCardShape();           
            p.Shape = atype;
            p.Left = 10;
            p.Top = 10;
            p.Width = 50;
            p.Height = 50;
            p.Visible = true;
            p.Name = "Shape" + m_ShapeCount;
            m_ShapeCount++;           
            p =FinalAddShape(p);
            p.BringToFront();
            return p;
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removing the control from Controls detaches it without disposing it.
            this.Controls.Remove(Picker.SelectedControl);
            Picker.Remove();
        }
        /// <summary>
        /// Only text boxes and images can be duplicated; a shape or an empty selection does
        /// nothing. Only the listed properties are copied, so the copy sits at its default
        /// position. Through ControlAdded it takes the next index and becomes the selection.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {       
            if (Picker.SelectedControl is KCardTextBox)
            {
                KCardTextBox t = (KCardTextBox)Picker.SelectedControl;
                KCardTextBox newt = new KCardTextBox();
                newt.Text = t.Text;
                newt.Width = t.Width;
                newt.Height = t.Height;
                newt.Font = t.Font;
                newt.ForeColor = t.ForeColor;
                newt.Transparent = t.Transparent;
                this.AddTextBox(newt);
            }
            else if (Picker.SelectedControl is KCardImage)
            {
                KCardImage p = (KCardImage)Picker.SelectedControl;
                KCardImage newP = new KCardImage();
                newP.BackgroundImage = p.BackgroundImage;
                newP.Height = p.Height;
                newP.Width = p.Width;
                this.AddPictureBox(newP);
            }
        }
        #region AddSubImages(KCardImage img, SerializedCard sc)
        /// <summary>
        /// Writes the image first and then each child it holds, depth-first, so nested images and
        /// shapes reach the flat lists of the SerializedCard. Text boxes have no children searched.
        /// </summary>
        private void AddSubImages(KCardImage img, SerializedCard sc)
        {
            sc.AddPictureBox(img);
            foreach (Control con in img.Controls)
            {
                if (con is KCardTextBox)
                {
                    sc.AddTextBox((KCardTextBox)con);
                }
                else if (con is KCardShape)
                {
                    AddSubShapes((KCardShape)con, sc);
                }
                else if (con is KCardImage)
                {
                    AddSubImages((KCardImage)con, sc);
                }
            }
        }
        #endregion
        #region AddSubShapes( KCardShape s, SerializedCard sc)
        /// <summary>
        /// The shape counterpart of AddSubImages: the shape is written and then its children are
        /// walked recursively.
        /// </summary>
        private void AddSubShapes(KCardShape s, SerializedCard sc)
        {
            sc.AddShapeBox(s);
            foreach (Control con in s.Controls)
            {
                if (con is KCardTextBox)
                {
                    sc.AddTextBox((KCardTextBox)con);
                }
                else if (con is KCardImage)
                {
                    AddSubImages((KCardImage)con, sc);
                }
                else if (con is KCardShape)
                {
                    AddSubShapes((KCardShape)con, sc);
                }
            }
        }
        #endregion
        /// <summary>
        /// Records the card's size and color, then walks the top-level controls in Controls order.
        /// FileMode.Create overwrites an existing file. NeedSave is cleared only if serialization
        /// finishes, because an exception leaves the method before that line.
        /// </summary>
        public void Save(string FileName)
        {            
            SerializedCard sCard = new SerializedCard();
            BinaryFormatter formatter = new BinaryFormatter();
            sCard.CardWidth = this.Width;
            sCard.CardHeight = this.Height;
            sCard.BackColor = this.BackColor;
            foreach(Control con in this.Controls)
            {
                if (con is KCardTextBox)
                {
                    sCard.AddTextBox((KCardTextBox)con);
                }
                else if (con is KCardImage)
                {                                        
                    AddSubImages((KCardImage)con, sCard);
                }
                else if (con is KCardShape)
                {
                    AddSubShapes((KCardShape)con, sCard);
                }
            }
            using (Stream stream = new FileStream(FileName,FileMode.Create, FileAccess.Write, FileShare.None))
                formatter.Serialize(stream, sCard);
            NeedSave = false;
          }
        /// <summary>
        /// Loaded controls are added alongside any already on the card. Failures are shown in a
        /// message box instead of being thrown, NeedSave stays as it was, and finally always clears
        /// m_Opening.
        /// </summary>
        public void Open(string FileName)
        {
            try
            {
                m_Opening = true;
                ArrayList controlsArrayList = new ArrayList();
                BinaryFormatter formatter = new BinaryFormatter();
                // Types named in the stream are resolved through SerializedCardBinder during
                // deserialization.
                formatter.Binder = new SerializedCardBinder();
                SerializedCard sCard;
                using (Stream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    sCard = (SerializedCard)formatter.Deserialize(stream);
                this.Width = sCard.CardWidth;
                this.Height = sCard.CardHeight;
                this.BackColor = sCard.BackColor;
                KCardImage kp;
                foreach (PictureProps p in sCard.ImagesArray)
                {
                    kp = new KCardImage();
                    p.CopyTo(kp);
                    controlsArrayList.Add(kp);
                }
                KCardShape ks;
                foreach (ShapeProps s in sCard.ShapesArray)
                {
                    ks = new KCardShape();
                    s.CopyTo(ks);
                    controlsArrayList.Add(ks);
                }
                KCardTextBox kt;
                foreach (TextProps t in sCard.TextBoxesArray)
                {
                    kt = new KCardTextBox();
                    t.CopyTo(kt);                   
                    controlsArrayList.Add(kt);
                }
                // The lists are merged and sorted with KCompareUsingIndexOnCard before anything is
                // added, so the order of re-adding follows that comparer rather than the type
                // order of the lists.
                controlsArrayList.Sort(new KCompareUsingIndexOnCard());
                foreach (Object obj in controlsArrayList)
                {
                    // ControlAdded increments m_maxIndex once more before assigning it, so a
                    // control saved with index 3 comes back with 4. Relative order is kept.
                    m_maxIndex = (obj as ICardControl).IndexOnCard; //// Important. For setting maxIndex with the last object just added.
                    if (obj is KCardImage) this.AddPictureBox((KCardImage)obj);
                    else if (obj is KCardShape) this.AddShape((KCardShape)obj);
                    else if (obj is KCardTextBox) this.AddTextBox((KCardTextBox)obj);
                    else throw new Exception("Object not supported.");

                    Control con = (Control)obj;
                    
                    // Each restored control gets the arrow cursor, whatever cursor it carried
                    // before.
                    con.Cursor = System.Windows.Forms.Cursors.Arrow;
                    // Stacking is replayed one control at a time in sorted order, so a control
                    // sent to back later ends up beneath those sent to back earlier.
                    if ((con as ICardControl).NeedSendToBack) con.SendToBack();
                    else con.BringToFront();
                }
                controlsArrayList.Clear();
                NeedSave = false;
                m_Opening = false;
            }
            catch (SerializationException)
            {
                // A file that the formatter cannot read as a SerializedCard gets a specific
                // message; any other error shows its own message.
                MessageBox.Show("Invalid or Unsupported file format. " + FileName, "Unable to read file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception Exce)
            {
                MessageBox.Show(Exce.Message);
            }
            finally
            {
                m_Opening = false;
            }
        }
        private void TextBox_LostFocus(object sender, EventArgs e)
        {
        }
       
        /// <summary>
        /// The sender is ignored and the control reported is Picker's selection. NeedSave is set
        /// only when the event has a subscriber.
        /// </summary>
        private void ChildControl_Click(object sender, EventArgs e)
        {
            if (OnChildControlSelect != null)
            {
                OnChildControlSelect(Picker.SelectedControl);
                NeedSave = true;
            }
        }
        /// <summary>
        /// Bringing a control to front also gives it the next index, so after saving and reopening
        /// it is re-added after the others and brought to front again.
        /// </summary>
        private void bringToFrontToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Control con = Picker.SelectedControl;
            if (con != null)
            {
                con.BringToFront();   //bring to front.

                (con as ICardControl).NeedSendToBack = false;
                m_maxIndex++;
                
                (con as ICardControl).IndexOnCard = m_maxIndex;
                ChildControl_Click(con, null);                
            }
        }

        /// <summary>
        /// The control also takes the highest index, so on reopening it is re-added after the
        /// others and then sent beneath all of them.
        /// </summary>
        private void sendToBackToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Control con = Picker.SelectedControl;

            if (con != null)
            {
                con.SendToBack();   //send to back.

                (con as ICardControl).NeedSendToBack = true; //just for saving, so can resload in similar manner.               
                //// Changing the index.
                m_maxIndex++;//// Send to Bottom, just index. No Position Changing. 
                (con as ICardControl).IndexOnCard = m_maxIndex;               
                // Reports the selection again, which also marks the card as needing a save when a
                // subscriber exists.
                ChildControl_Click(con, null);               
            }
        }

        
        /// <summary>
        /// A click on an empty area of the card calls Picker.Remove.
        /// </summary>
        private void UserCard_Click(object sender, System.EventArgs e)
        {
            Picker.Remove();
        }

        private void UserCard_Load(object sender, System.EventArgs e)
        {

        }
    }
}
