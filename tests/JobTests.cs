/*
 * Drives each user-facing job end to end: start, File New and Open, inserting text, images and
 * shapes, editing in the property box, dragging and deleting, reordering and copying items, saving
 * and closing. Each test starts from the one untitled card window the fixture opens, acts as
 * clicks and keys would, and then checks the surface, its items and the property box. Files go to
 * the shared temp folder and are read back through MainForm.OpenCard.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using KCards;
using KCards.GraphicalControls;
using Xunit;

/// <summary>One test for each job of the program, from its own start.</summary>
public class JobTests : CardTestBase
{
    [Fact]
    public void Start_OpensAnUntitledCardWindow()
    {
        // The title is Untitled, a number and .Kds; the number differs from window to window, so
        // only its form is checked.
        Assert.Matches(@"^Untitled\d+\.Kds$", Card.Text);
        Assert.Equal(new Size(600, 300), Surface.Size);
        Assert.Same(Card, Props.FindForm());
    }

    [Fact]
    public void FileNew_OpensTheNextUntitledCard()
    {
        // Substring(8, Length - 12) removes the 8 letters of Untitled and the 4 characters of
        // .Kds, so Untitled3.Kds gives 3.
        int first = int.Parse(Card.Text.Substring(8, Card.Text.Length - 12));
        ((ToolStripMenuItem)Main.MainMenuStrip.Items["mnuFile"]).DropDownItems["mnuNew"].PerformClick();
        Assert.Equal(2, Main.MdiChildren.Length);
        Assert.Equal("Untitled" + (first + 1) + ".Kds", Main.MdiChildren.Last().Text);
    }

    [Fact]
    public void InsertText_AddsSelectedTextAtTheOrigin()
    {
        Tool("btnInsertText");
        KCardTextBox text = Surface.Controls.OfType<KCardTextBox>().Single();
        Assert.Equal("Click to Change Text", text.Text);
        Assert.Equal(Point.Empty, text.Location);
        Assert.Same(text, Surface.GetSelectedControl());
        Assert.Same(text, Props.SelectedControl);
        Assert.Equal("Click to Change Text", Find<TextBox>(Props, "txtText").Text);
    }

    [Fact]
    public void InsertImage_PlacesThePictureAndRefusesAFileThatIsNoImage()
    {
        // RedPicture writes a 30x20 image; the control keeps that image size and places it at
        // (10,10).
        KCardImage image = Surface.AddPictureBox(RedPicture());
        Assert.Equal(new Point(10, 10), image.Location);
        Assert.Equal(new Size(30, 20), image.Image.Size);
        Assert.Same(image, Props.SelectedControl);

        string text = TempFile("notes.txt");
        File.WriteAllText(text, "not a picture");
        // A file that is not an image makes AddPictureBox throw, and no second image control is
        // left on the card.
        Assert.ThrowsAny<Exception>(() => Surface.AddPictureBox(text));
        Assert.Single(Surface.Controls.OfType<KCardImage>());
    }

    [Fact]
    public void InsertShapes_AddsEachKindAt10x10()
    {
        string[] buttons = { "btnInsertRectangle", "btnInsertEllipse", "btnInsertHorLine", "btnInsertVertLine", "btnInsertTopBottomLine", "btnInsertLeftRightLine" };
        foreach (string b in buttons) Tool(b);
        // The controls collection lists the newest item first, so it is reversed to match the
        // order of insertion.
        KCardShape[] shapes = Surface.Controls.OfType<KCardShape>().Reverse().ToArray();
        Assert.Equal(new[] { KShape.ShapeType.Rectangle, KShape.ShapeType.Ellipse, KShape.ShapeType.HorizontalLine,
            KShape.ShapeType.VerticalLine, KShape.ShapeType.TopBottomBox, KShape.ShapeType.LeftRightBox }, shapes.Select(s => s.Shape).ToArray());
        // Every kind of shape starts at (10,10) with a size of 50x50.
        Assert.All(shapes, s => Assert.Equal(new Rectangle(10, 10, 50, 50), s.Bounds));
    }

    [Fact]
    public void PropertyBox_ShowsTheClickedItemAndEditsIt()
    {
        Tool("btnInsertRectangle");
        KCardShape shape = Surface.Controls.OfType<KCardShape>().Single();
        Tool("btnInsertText");
        // Inserting the text selected it, so this click is what moves the property box back to the
        // shape.
        Raise(shape, "OnClick", EventArgs.Empty);
        Assert.Same(shape, Props.SelectedControl);
        Assert.Equal(10, Find<NumericUpDown>(Props, "UpDownX").Value);

        Find<NumericUpDown>(Props, "UpDownWidth").Value = 80;
        Find<NumericUpDown>(Props, "UpDownLineWidth").Value = 3;
        Assert.Equal(80, shape.Width);
        Assert.Equal(3, shape.LineWidth);
    }

    [Fact]
    public void MoveAndResize_DragsAnItemDeletesItAndClearsTheSelection()
    {
        Tool("btnInsertRectangle");
        KCardShape shape = Surface.Controls.OfType<KCardShape>().Single();
        Drag(shape, 20, 15);
        // A shape at (10,10) dragged by (20,15) ends at (30,25).
        Assert.Equal(new Point(30, 25), shape.Location);
        Assert.Equal(8, Surface.Controls.OfType<Resizer>().Count(r => r.Visible));

        Raise(Surface, "OnClick", EventArgs.Empty);
        Assert.DoesNotContain(Surface.Controls.OfType<Resizer>(), r => r.Visible);

        Raise(shape, "OnClick", EventArgs.Empty);
        // Delete, on key up, removes the item the previous click selected.
        Raise(shape, "OnKeyUp", new KeyEventArgs(Keys.Delete));
        Assert.Empty(Surface.Controls.OfType<KCardShape>());
        Raise(Surface, "OnClick", EventArgs.Empty);

        // With nothing selected, a drag on the surface moves the card surface itself down by 6.
        int top = Surface.Top;
        Drag(Surface, 0, 6);
        Assert.Equal(top + 6, Surface.Top);
    }

    [Fact]
    public void ItemMenu_OrdersDuplicatesAndDeletes()
    {
        Tool("btnInsertText");
        KCardTextBox text = Surface.Controls.OfType<KCardTextBox>().Single();
        Tool("btnInsertEllipse");
        KCardShape shape = Surface.Controls.OfType<KCardShape>().Single();
        // A lower child index is nearer the front, so the newer ellipse starts in front of the
        // text.
        Assert.True(Surface.Controls.GetChildIndex(shape) < Surface.Controls.GetChildIndex(text));

        Menu(shape, "sendToBackToolStripMenuItem");
        Assert.True(Surface.Controls.GetChildIndex(shape) > Surface.Controls.GetChildIndex(text));
        Menu(shape, "bringToFrontToolStripMenuItem");
        Assert.True(Surface.Controls.GetChildIndex(shape) < Surface.Controls.GetChildIndex(text));

        Raise(text, "OnClick", EventArgs.Empty);
        Menu(text, "copyToolStripMenuItem");
        Assert.Equal(2, Surface.Controls.OfType<KCardTextBox>().Count(t => t.Text == text.Text));

        Menu(text, "deleteToolStripMenuItem");
        Assert.Single(Surface.Controls.OfType<KCardTextBox>());
    }

    [Fact]
    public void Save_AfterTheFirstSaveWritesToTheSameFileWithoutAsking()
    {
        string path = TempFile("save.kds");
        // Saving directly through the surface and setting the title to the path stands in for a
        // first Save As, so File Save then writes without a dialog.
        Surface.Save(path);
        Card.Text = path;
        Tool("btnInsertText");
        Assert.True(Surface.NeedSave);

        ((ToolStripMenuItem)Main.MainMenuStrip.Items["mnuFile"]).DropDownItems["mnuSave"].PerformClick();
        Assert.False(Surface.NeedSave);
        BaseCard reopened = Main.OpenCard(path);
        Assert.Single(reopened.userCard1.Controls.OfType<KCardTextBox>());
    }

    [Fact]
    public void Open_BringsBackTheCardAndItsItems()
    {
        // Size and back colour are changed before saving, so the open must restore them instead of
        // keeping the 600x300 default.
        Surface.Size = new Size(320, 200);
        Surface.BackColor = Color.LightYellow;
        Tool("btnInsertText");
        Tool("btnInsertTopBottomLine");
        string path = TempFile("open.kds");
        Surface.Save(path);

        BaseCard opened = Main.OpenCard(path);
        Assert.Equal(path, opened.Text);
        Assert.Equal(new Size(320, 200), opened.userCard1.Size);
        Assert.Equal(Color.LightYellow, opened.userCard1.BackColor);
        Assert.Equal("Click to Change Text", opened.userCard1.Controls.OfType<KCardTextBox>().Single().Text);
        Assert.Equal(KShape.ShapeType.TopBottomBox, opened.userCard1.Controls.OfType<KCardShape>().Single().Shape);

        // A file that holds some other object is refused before that object is built.
        string other = TempFile("other.kds");
        using (Stream stream = File.Create(other))
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new System.Collections.Generic.List<string> { "x" });
        // Answering is set up before OpenCard, because the error message box blocks that call
        // until it is closed.
        var captions = Answer("OK");
        Main.OpenCard(other);
        Assert.Equal(new[] { "Unable to read file" }, captions);
    }

    [Fact]
    public void Close_KeepsACardWhoseSaveIsCancelledAndClosesASavedOne()
    {
        Tool("btnInsertText");
        Assert.True(Surface.NeedSave);
        // Yes to the save prompt, then Cancel in the save dialog that follows; this must leave the
        // card window open.
        var captions = Answer("Yes", "Cancel");
        Card.Close();
        Assert.Equal(2, captions.Count);
        Assert.Contains(Card, Main.MdiChildren);

        string path = TempFile("close.kds");
        // After a save, Close shows no prompt and the window goes away.
        Surface.Save(path);
        Card.Close();
        Assert.Empty(Main.MdiChildren);
    }
}
