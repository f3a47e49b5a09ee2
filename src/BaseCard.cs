/*
 * Hosts a card design surface (userCard1) in a scrolling area, with a toolbar on top and a
 * property box (propBox) docked on the right. The toolbar buttons add text, image and shape items
 * to the card. When the card reports a selected child, that child is passed to propBox. Saving and
 * the prompt on closing both go through the card's Save and NeedSave members, and the window title
 * serves as the file name. A static counter gives each new window its own default title.
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Drawing.Printing;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using KCards.GraphicalControls;

namespace KCards { 
public class BaseCard : System.Windows.Forms.Form {
	private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ScrollableControl scrollCard;
	public  KCards.UserCard userCard1;
	private System.Windows.Forms.Panel pnlProp;
	private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStrip toolbar;
    private System.Windows.Forms.ToolStripLabel lblToolBox;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton btnInsertText;
    private System.Windows.Forms.ToolStripButton btnInsertImage;
    private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
    private System.Windows.Forms.ToolStripButton btnInsertRectangle;
    private System.Windows.Forms.ToolStripButton btnInsertEllipse;
    private System.Windows.Forms.ToolStripButton btnInsertHorLine;
    private System.Windows.Forms.ToolStripButton btnInsertVertLine;
    private System.Windows.Forms.ToolStripButton btnInsertTopBottomLine;
    private System.Windows.Forms.ToolStripButton btnInsertLeftRightLine;
	private KCards.PropertyBox propBox;
	/// <summary>
	/// Shared by every BaseCard and only ever incremented, so each constructed form gets a distinct
	/// default title; for example, the third form created is titled "Untitled3.Kds".
	/// </summary>
	private static int InstanceCount=0;
	public BaseCard() {
		InitializeComponent();
		InstanceCount++;
		// The title is also the file name that Save looks for on disk and proposes in the save
		// dialog.
		this.Text = "Untitled"+InstanceCount+".Kds";
	}

	#region File Management
	/// <summary>
	/// Runs on Load and sets the card to 600 by 300, replacing the designer's 342 by 189, before
	/// the card is handed to a new MoverOnly through WireControl.
	/// </summary>
	void BaseCard_Load(Object sender, System.EventArgs e) {
		userCard1.Width = 600;
		userCard1.Height = 300;
		this.WindowState = FormWindowState.Maximized;
		MoverOnly m = new MoverOnly();
		m.WireControl(userCard1);
	}
	#endregion File Management

	/// <summary>
	/// Only controls that implement ICardControl reach the property box; any other control leaves
	/// the previous selection displayed there.
	/// </summary>
	private void userCard1_OnChildControlSelect(System.Windows.Forms.Control theControl) {
		if (theControl is KCards.ICardControl)
			propBox.SelectedControl = (ICardControl)theControl;
	}

	private void scrollCard_Resize(object sender, System.EventArgs e) {
	}

	/// <summary>
	/// Copies the card's stored property set that matches the selected control's type onto that
	/// control; if the selection is none of the three types, nothing is copied but RefreshControl
	/// still runs.
	/// </summary>
	private void btnApplyProp_Click(object sender, System.EventArgs e) {
		System.Windows.Forms.Control c = userCard1.GetSelectedControl();
		if (c is KCardTextBox) {
			userCard1.TextProperties.CopyTo((KCardTextBox)c);
		}
		else if (c is KCardImage) {
			userCard1.PictureBoxProperties.CopyTo((KCardImage)c);
		}
		else if (c is KCardShape) {
			userCard1.ShapeProperties.CopyTo((KCardShape)c);
		}
		userCard1.RefreshControl();
	}


	public void InsertNewText(string Text) {
		userCard1.AddTextBox(Text);
	}

	private void btnInsertText_Click(object sender, System.EventArgs e) {
		// New text items start with this placeholder text.
		InsertNewText("Click to Change Text");
	}

	private void InsertNewImage() {
		//OpenFileDialog - Open File Dialog Control
		System.Windows.Forms.OpenFileDialog BrowseForImage= new OpenFileDialog();
		// The pattern after the bar is *.*, so the dialog lists every file whatever the label
		// says.
		BrowseForImage.Filter ="Image Files(*.jpg,*.gif,*.bmp,*.jpeg)|*.*";
		BrowseForImage.InitialDirectory = Application.StartupPath;
		//RestoreDirectory-Restores the current directory before closing
		BrowseForImage.RestoreDirectory = true;
		//open file dialog box
		if(BrowseForImage.ShowDialog(this) == DialogResult.OK) {
			//Get back the selected file path
			try {
				// Any exception raised while adding the picture is shown in a message box rather
				// than propagated.
				userCard1.AddPictureBox(BrowseForImage.FileName);
			}
			catch(Exception ex) {MessageBox.Show(ex.Message);}
		}
	}

	private void btnInsertImage_Click(object sender, System.EventArgs e) {
		InsertNewImage();
	}
	#region File Management

	/// <summary>
	/// Answering No lets the window close without saving; Cancel keeps it open.
	/// </summary>
	private void BaseCard_FormClosing(Object sender, FormClosingEventArgs e) {
		if (this.userCard1.NeedSave) {
			DialogResult result = MessageBox.Show("Contents of " + this.Text + " file has been changed.\n Do you want to save changes?",Application.ProductName+" "+ this.Text,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes) {
				// Save(false) writes straight to the file named in the title when that file
				// already exists; otherwise the save dialog is shown. If that dialog is cancelled
				// or the save fails, the changes are still unsaved and the window stays open.
				this.Save(false);
				e.Cancel = this.userCard1.NeedSave;
			}
			else if (result == DialogResult.Cancel) {
				e.Cancel = true;
			}
		}
	}

	/// <summary>
	/// SaveAs true always shows the dialog. Save(false) skips the dialog only when a file with the
	/// title's name already exists.
	/// </summary>
	public void Save(Boolean SaveAs) {
		System.Windows.Forms.SaveFileDialog SaveFile = new SaveFileDialog();
		try {
			this.Cursor = Cursors.WaitCursor;
			SaveFile.Filter = "Card Design File|*.kds";
			SaveFile.FilterIndex = 1;
			SaveFile.DefaultExt = "kds";
			SaveFile.InitialDirectory = Application.StartupPath;
			SaveFile.FileName =this.Text;
			// A bare title such as "Untitled1.Kds" is resolved against the current working
			// directory.
			System.IO.FileInfo FileInfo= new System.IO.FileInfo(this.Text);
			if (FileInfo.Exists  && !SaveAs) {
				userCard1.Save(this.Text);
			}
			else {
				if (SaveFile.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
					userCard1.Save(SaveFile.FileName);
					// After a dialog save, the title holds the chosen path, so the next
					// Save(false) writes straight to that file.
					this.Text = SaveFile.FileName;
				}
			}
		}
		catch(Exception ex) {
			// Failures from the dialog or from the card's Save are reported and not rethrown.
			System.Windows.Forms.MessageBox.Show(ex.Message);
		}
		finally{this.Cursor = Cursors.Default; SaveFile.Dispose();}
	}
	#endregion File Management

	/// <summary>
	/// The six shape buttons differ only in the ShapeType value they pass to AddShape.
	/// </summary>
	private void btnInsertRectangle_Click(object sender, System.EventArgs e) {
		userCard1.AddShape(KCards.GraphicalControls.KShape.ShapeType.Rectangle);
	}

	private void btnInsertEllipse_Click(object sender, System.EventArgs e) {
		userCard1.AddShape(KCards.GraphicalControls.KShape.ShapeType.Ellipse);
	}

	private void btnInsertHorLine_Click(object sender, System.EventArgs e) {
		userCard1.AddShape(KCards.GraphicalControls.KShape.ShapeType.HorizontalLine);
	}

	private void btnInsertVertLine_Click(object sender, System.EventArgs e) {
		userCard1.AddShape(KCards.GraphicalControls.KShape.ShapeType.VerticalLine);
	}

	private void btnInsertTopBottomLine_Click(object sender, System.EventArgs e) {
		userCard1.AddShape(KCards.GraphicalControls.KShape.ShapeType.TopBottomBox);
	}

	private void btnInsertLeftRightLine_Click(object sender, System.EventArgs e) {
		userCard1.AddShape(KCards.GraphicalControls.KShape.ShapeType.LeftRightBox);
	}
	/// <summary>
	/// Disposes the designer container, then lets Form dispose its child controls.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The Fill-docked scrollCard is added first, so docking places pnlProp, splitter1 and toolbar
	/// at their edges and scrollCard takes the space that is left.
	/// </summary>
	private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseCard));
			this.scrollCard = new System.Windows.Forms.ScrollableControl();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.pnlProp = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.lblToolBox = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnInsertText = new System.Windows.Forms.ToolStripButton();
			this.btnInsertImage = new System.Windows.Forms.ToolStripButton();
			this.btnInsertRectangle = new System.Windows.Forms.ToolStripButton();
			this.btnInsertEllipse = new System.Windows.Forms.ToolStripButton();
			this.btnInsertHorLine = new System.Windows.Forms.ToolStripButton();
			this.btnInsertVertLine = new System.Windows.Forms.ToolStripButton();
			this.btnInsertTopBottomLine = new System.Windows.Forms.ToolStripButton();
			this.btnInsertLeftRightLine = new System.Windows.Forms.ToolStripButton();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.userCard1 = new KCards.UserCard();
			this.propBox = new KCards.PropertyBox();
			this.scrollCard.SuspendLayout();
			this.pnlProp.SuspendLayout();
			this.toolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// scrollCard
			// 
			this.scrollCard.AutoScroll = true;
			this.scrollCard.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.scrollCard.AutoScrollMinSize = new System.Drawing.Size(10, 10);
			this.scrollCard.BackColor = System.Drawing.Color.White;
			this.scrollCard.Controls.Add(this.statusStrip1);
			this.scrollCard.Controls.Add(this.userCard1);
			this.scrollCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollCard.Location = new System.Drawing.Point(0, 23);
			this.scrollCard.Margin = new System.Windows.Forms.Padding(10);
			this.scrollCard.Name = "scrollCard";
			this.scrollCard.Size = new System.Drawing.Size(410, 354);
			this.scrollCard.TabIndex = 5;
			this.scrollCard.Text = "scrollableControl1";
			this.scrollCard.Resize += new System.EventHandler(this.scrollCard_Resize);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Location = new System.Drawing.Point(0, 332);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(410, 22);
			this.statusStrip1.TabIndex = 12;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// pnlProp
			// 
			this.pnlProp.Controls.Add(this.propBox);
			this.pnlProp.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlProp.Location = new System.Drawing.Point(415, 0);
			this.pnlProp.Name = "pnlProp";
			this.pnlProp.Size = new System.Drawing.Size(339, 377);
			this.pnlProp.TabIndex = 6;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.Control;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(410, 0);
			this.splitter1.MinExtra = 15;
			this.splitter1.MinSize = 5;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 377);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// toolbar
			// 
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblToolBox,
            this.toolStripSeparator1,
            this.btnInsertText,
            this.btnInsertImage,
            this.btnInsertRectangle,
            this.btnInsertEllipse,
            this.btnInsertHorLine,
            this.btnInsertVertLine,
            this.btnInsertTopBottomLine,
            this.btnInsertLeftRightLine});
			this.toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.Size = new System.Drawing.Size(410, 23);
			this.toolbar.TabIndex = 14;
			this.toolbar.Text = "toolStrip1";
			// 
			// lblToolBox
			// 
			this.lblToolBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblToolBox.Name = "lblToolBox";
			this.lblToolBox.Size = new System.Drawing.Size(32, 13);
			this.lblToolBox.Text = "Tools";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// btnInsertText
			// 
			this.btnInsertText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertText.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertText.Image")));
			this.btnInsertText.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnInsertText.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertText.Name = "btnInsertText";
			this.btnInsertText.Size = new System.Drawing.Size(23, 17);
			this.btnInsertText.Text = "&Text";
			this.btnInsertText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnInsertText.Click += new System.EventHandler(this.btnInsertText_Click);
			// 
			// btnInsertImage
			// 
			this.btnInsertImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertImage.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertImage.Image")));
			this.btnInsertImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnInsertImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertImage.Name = "btnInsertImage";
			this.btnInsertImage.Size = new System.Drawing.Size(23, 18);
			this.btnInsertImage.Text = "&Image";
			this.btnInsertImage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnInsertImage.Click += new System.EventHandler(this.btnInsertImage_Click);
			// 
			// btnInsertRectangle
			// 
			this.btnInsertRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertRectangle.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertRectangle.Image")));
			this.btnInsertRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertRectangle.Name = "btnInsertRectangle";
			this.btnInsertRectangle.Size = new System.Drawing.Size(23, 20);
			this.btnInsertRectangle.Text = "Rectangle";
			this.btnInsertRectangle.Click += new System.EventHandler(this.btnInsertRectangle_Click);
			// 
			// btnInsertEllipse
			// 
			this.btnInsertEllipse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertEllipse.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertEllipse.Image")));
			this.btnInsertEllipse.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertEllipse.Name = "btnInsertEllipse";
			this.btnInsertEllipse.Size = new System.Drawing.Size(23, 20);
			this.btnInsertEllipse.Text = "Ellipse";
			this.btnInsertEllipse.Click += new System.EventHandler(this.btnInsertEllipse_Click);
			// 
			// btnInsertHorLine
			// 
			this.btnInsertHorLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertHorLine.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertHorLine.Image")));
			this.btnInsertHorLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertHorLine.Name = "btnInsertHorLine";
			this.btnInsertHorLine.Size = new System.Drawing.Size(23, 20);
			this.btnInsertHorLine.Text = " Horizontal Line";
			this.btnInsertHorLine.Click += new System.EventHandler(this.btnInsertHorLine_Click);
			// 
			// btnInsertVertLine
			// 
			this.btnInsertVertLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertVertLine.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertVertLine.Image")));
			this.btnInsertVertLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertVertLine.Name = "btnInsertVertLine";
			this.btnInsertVertLine.Size = new System.Drawing.Size(23, 20);
			this.btnInsertVertLine.Text = "Vertical Line";
			this.btnInsertVertLine.Click += new System.EventHandler(this.btnInsertVertLine_Click);
			// 
			// btnInsertTopBottomLine
			// 
			this.btnInsertTopBottomLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertTopBottomLine.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertTopBottomLine.Image")));
			this.btnInsertTopBottomLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertTopBottomLine.Name = "btnInsertTopBottomLine";
			this.btnInsertTopBottomLine.Size = new System.Drawing.Size(23, 20);
			this.btnInsertTopBottomLine.Text = "Top-Bottom Box";
			this.btnInsertTopBottomLine.Click += new System.EventHandler(this.btnInsertTopBottomLine_Click);
			// 
			// btnInsertLeftRightLine
			// 
			this.btnInsertLeftRightLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnInsertLeftRightLine.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertLeftRightLine.Image")));
			this.btnInsertLeftRightLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInsertLeftRightLine.Name = "btnInsertLeftRightLine";
			this.btnInsertLeftRightLine.Size = new System.Drawing.Size(23, 20);
			this.btnInsertLeftRightLine.Text = "Left-Right Box";
			this.btnInsertLeftRightLine.Click += new System.EventHandler(this.btnInsertLeftRightLine_Click);
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;
			// 
			// userCard1
			// 
			this.userCard1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.userCard1.BackColor = System.Drawing.Color.White;
			this.userCard1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.userCard1.Location = new System.Drawing.Point(23, 59);
			this.userCard1.Name = "userCard1";
			this.userCard1.NeedSave = false;
			this.userCard1.PictureBoxProperties = null;
			this.userCard1.ShapeProperties = null;
			this.userCard1.Size = new System.Drawing.Size(342, 189);
			this.userCard1.TabIndex = 6;
			this.userCard1.TextProperties = null;
			this.userCard1.OnChildControlSelect += new KCards.UserCard.Handler_OnChildControlSelect(this.userCard1_OnChildControlSelect);
			// 
			// propBox
			// 
			this.propBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propBox.Location = new System.Drawing.Point(0, 0);
			this.propBox.Name = "propBox";
			this.propBox.SelectedControl = null;
			this.propBox.Size = new System.Drawing.Size(339, 377);
			this.propBox.TabIndex = 3;
			// 
			// BaseCard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(754, 377);
			this.Controls.Add(this.scrollCard);
			this.Controls.Add(this.toolbar);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlProp);
			this.Name = "BaseCard";
			this.ShowInTaskbar = false;
			this.Text = "BaseCard";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseCard_FormClosing);
			this.Load += new System.EventHandler(this.BaseCard_Load);
			this.scrollCard.ResumeLayout(false);
			this.scrollCard.PerformLayout();
			this.pnlProp.ResumeLayout(false);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
