/*
 * The MDI parent window that creates card windows, loads a card file into a new window, and sends
 * Save and Save As to whichever card window is active. Every card, new or opened, is built by
 * NewCard, which parents it to this window, resets its surface and shows it; OpenCard then reads
 * the file into that same window and retitles it.
 */
using System;
using System.Windows.Forms;

namespace KCards {
/// <summary>
/// The main window: it holds the card windows and the File menu that makes, opens and saves them.
/// </summary>
public class MainForm : System.Windows.Forms.Form {
	private System.Windows.Forms.MenuStrip menuStrip1;
	private System.Windows.Forms.ToolStripMenuItem mnuFile;
	private System.Windows.Forms.ToolStripMenuItem mnuNew;
	private System.Windows.Forms.ToolStripMenuItem mnuOpen;
	private System.Windows.Forms.ToolStripMenuItem mnuSave;
	private System.Windows.Forms.ToolStripMenuItem mnuSaveAs;

	public MainForm() {
		InitializeComponent();
		NewCard();
	}

	public BaseCard NewCard() {
		BaseCard card = new BaseCard();
		card.MdiParent = this;
		card.userCard1.New();
		card.Show();
		return card;
	}

	public BaseCard OpenCard(string FileName) {
		// Shown before opening: BaseCard_Load resets the card to 600x300, which would undo the
		// saved size.
		BaseCard card = NewCard();
		card.userCard1.Open(FileName);
		// BaseCard.Save takes the title as the file's path.
		card.Text = FileName;
		return card;
	}

	private void mnuNew_Click(object sender, System.EventArgs e) {
		NewCard();
	}

	private void mnuOpen_Click(object sender, System.EventArgs e) {
		// Only .kds files are offered, and browsing starts in the program's own folder.
		System.Windows.Forms.OpenFileDialog OpenFile = new OpenFileDialog();
		OpenFile.Filter = "Card Design File|*.kds";
		OpenFile.InitialDirectory = Application.StartupPath;
		if (OpenFile.ShowDialog(this) == DialogResult.OK)
			OpenCard(OpenFile.FileName);
	}

	private void mnuSave_Click(object sender, System.EventArgs e) {
		// With no active window, or an active one that is not a BaseCard, the menu entry does
		// nothing.
		BaseCard card = this.ActiveMdiChild as BaseCard;
		if (card != null) card.Save(false);
	}

	private void mnuSaveAs_Click(object sender, System.EventArgs e) {
		BaseCard card = this.ActiveMdiChild as BaseCard;
		if (card != null) card.Save(true);
	}

	private void InitializeComponent() {
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile});
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Text = "menuStrip1";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuSave,
            this.mnuSaveAs});
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Text = "&File";
			// 
			// mnuNew
			// 
			this.mnuNew.Name = "mnuNew";
			this.mnuNew.Text = "&New";
			this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Name = "mnuOpen";
			this.mnuOpen.Text = "&Open...";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Name = "mnuSave";
			this.mnuSave.Text = "&Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnuSaveAs
			// 
			this.mnuSaveAs.Name = "mnuSaveAs";
			this.mnuSaveAs.Text = "Save &As...";
			this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "KCards";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
