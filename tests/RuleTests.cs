/*
 * Checks the rules the jobs rest on: that saving and opening keep every property of text, shape
 * and image items and their front-to-back order, that each property box control writes to the
 * selected item and reads its values back, where selection handles sit around one item or a
 * Shift-clicked group and how they resize it, the colour and item comparers, and how KShape draws
 * each kind of shape. Helpers select a new shape by a simulated click and list the handles in tab
 * order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KCards;
using KCards.GraphicalControls;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : CardTestBase
{
    Resizer[] Handles()
    {
        // Violet resizers are left out; the rest, sorted by TabIndex, run clockwise from the top
        // left, as the expected lists below show.
        return Surface.Controls.OfType<Resizer>().Where(r => r.BackColor != Color.Violet).OrderBy(r => r.TabIndex).ToArray();
    }

    KCardShape ShapeAt(Rectangle bounds)
    {
        // Each call adds a new rectangle and clicks it, so it becomes the selected item.
        KCardShape shape = Surface.AddShape(KShape.ShapeType.Rectangle);
        shape.Bounds = bounds;
        Raise(shape, "OnClick", EventArgs.Empty);
        return shape;
    }

    /// <summary>Holds Shift down in Mono's keyboard state, which Control.ModifierKeys reads.</summary>
    static void Shift(bool down)
    {
        // Reaches Mono's X11 back end through reflection, so this helper fails wherever that type
        // is absent.
        object keyboard = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11")
            .GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
        keys[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
    }

    [Fact]
    public void SaveOpen_RestoresEveryRecordAndTheFrontToBackOrder()
    {
        KCardImage image = Surface.AddPictureBox(RedPicture());
        image.ImageLayout = ImageLayout.Stretch;
        image.Size = new Size(70, 45);
        KCardShape shape = Surface.AddShape(KShape.ShapeType.Ellipse);
        shape.LineWidth = 4;
        shape.FillColor = Color.Gold;
        shape.Transparent = true;
        KCardTextBox text = Surface.AddTextBox("Hello");
        text.Font = new Font(text.Font.FontFamily, 12, FontStyle.Bold | FontStyle.Italic);
        text.ForeColor = Color.Blue;
        text.Align = HorizontalAlignment.Right;
        text.Transparent = false;
        text.Location = new Point(40, 30);
        // Bringing the shape forward and then sending the text back makes the saved order, front
        // first, shape, image, text.
        Menu(shape, "bringToFrontToolStripMenuItem");
        Raise(text, "OnClick", EventArgs.Empty);
        Menu(text, "sendToBackToolStripMenuItem");
        string path = TempFile("rules.kds");
        Surface.Save(path);

        UserCard opened = Main.OpenCard(path).userCard1;
        KCardImage image2 = opened.Controls.OfType<KCardImage>().Single();
        KCardShape shape2 = opened.Controls.OfType<KCardShape>().Single();
        KCardTextBox text2 = opened.Controls.OfType<KCardTextBox>().Single();
        // OfType keeps the order of the controls collection, front first, so this checks the
        // restored stacking.
        Assert.Equal(new object[] { shape2, image2, text2 }, opened.Controls.OfType<ICardControl>().ToArray());
        // Fonts compare by value, so the family, the 12 pt size and the bold italic style must all
        // come back.
        Assert.Equal(new object[] { "Hello", text.Font, Color.Blue, HorizontalAlignment.Right, false, new Point(40, 30), text.Size },
            new object[] { text2.Text, text2.Font, text2.ForeColor, text2.Align, text2.Transparent, text2.Location, text2.Size });
        Assert.Equal(new object[] { KShape.ShapeType.Ellipse, 4, Color.Gold, true, new Rectangle(10, 10, 50, 50) },
            new object[] { shape2.Shape, shape2.LineWidth, shape2.FillColor, shape2.Transparent, shape2.Bounds });
        Assert.Equal(new object[] { ImageLayout.Stretch, image.ImageLocation, new Size(70, 45), Color.Red.ToArgb() },
            new object[] { image2.ImageLayout, image2.ImageLocation, image2.Size, ((Bitmap)image2.Image).GetPixel(5, 5).ToArgb() });
    }

    [Fact]
    public void PropertyBox_EachEditReachesTheSelectedItem()
    {
        KCardTextBox text = Surface.AddTextBox("Hello");
        // AddTextBox leaves the new text selected, so each edit below reaches it without a click.
        Find<NumericUpDown>(Props, "UpDownHeight").Value = 33;
        Find<NumericUpDown>(Props, "UpDownX").Value = -7;
        Find<NumericUpDown>(Props, "UpDownY").Value = 12;
        Find<ListBox>(Props, "ColorPalFore").SelectedItem = Color.Green;
        Find<ListBox>(Props, "ColorPalBack").SelectedItem = Color.Pink;
        // The size is chosen as the text "14" and arrives as a 14 pt font; the three checkboxes
        // combine into all three style flags.
        Find<ComboBox>(Props, "cboSize").SelectedItem = "14";
        Find<CheckBox>(Props, "chkBold").Checked = true;
        Find<CheckBox>(Props, "chkItalic").Checked = true;
        Find<CheckBox>(Props, "chkUnderline").Checked = true;
        Find<TextBox>(Props, "txtText").Text = "Bye";
        Find<ComboBox>(Props, "cboAlign").SelectedItem = "Center";
        Assert.Equal(new Rectangle(-7, 12, text.Width, 33), text.Bounds);
        Assert.Equal(new object[] { Color.Green, Color.Pink, 14f, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, "Bye", HorizontalAlignment.Center },
            new object[] { text.ForeColor, text.BackColor, text.Font.Size, text.Font.Style, text.Text, text.Align });

        string family = FontFamily.Families.First(f => f.Name != text.Font.Name).Name;
        Find<ComboBox>(Props, "cboFont").SelectedItem = family;
        Assert.Equal(family, text.Font.Name);
        Assert.Equal(14f, text.Font.Size);

        KCardImage image = Surface.AddPictureBox(RedPicture());
        Find<ComboBox>(Props, "cboImageLayout").SelectedItem = "Zoom";
        Assert.Equal(ImageLayout.Zoom, image.ImageLayout);
    }

    [Fact]
    public void PropertyBox_AddsWhatItsListsLackAndReadsAlignmentAndLayout()
    {
        KCardTextBox text = Surface.AddTextBox("Hello");
        // A colour missing from the palette, made from bare ARGB values, is added as the list's
        // first item and selected.
        text.BackColor = Color.FromArgb(1, 2, 3);
        text.Font = new Font(text.Font.FontFamily, 13);
        text.Align = HorizontalAlignment.Right;
        Raise(text, "OnClick", EventArgs.Empty);
        ListBox back = Find<ListBox>(Props, "ColorPalBack");
        Assert.Equal(Color.FromArgb(1, 2, 3), back.Items[0]);
        Assert.Equal(0, back.SelectedIndex);
        // The size is read back as the text 13, and alignment and layout come back by name.
        Assert.Equal("13", Find<ComboBox>(Props, "cboSize").Text);
        Assert.Equal("Right", Find<ComboBox>(Props, "cboAlign").Text);

        KCardImage image = Surface.AddPictureBox(RedPicture());
        image.ImageLayout = ImageLayout.Tile;
        Raise(image, "OnClick", EventArgs.Empty);
        Assert.Equal("Tile", Find<ComboBox>(Props, "cboImageLayout").Text);
    }

    [Fact]
    public void GroupBox_PlacesHandlesAroundOneItemAndAroundAGroup()
    {
        KCardShape first = ShapeAt(new Rectangle(100, 50, 40, 20));
        // Handles sit 4 pixels up and left of each corner and edge midpoint of the 40x20 shape at
        // (100,50): left edges 100-4=96, 120-4=116 and 140-4=136; tops 50-4=46, 60-4=56 and
        // 70-4=66.
        Assert.Equal(new[] { 96, 116, 136, 136, 136, 116, 96, 96 }, Handles().Select(h => h.Left).ToArray());
        Assert.Equal(new[] { 46, 46, 46, 56, 66, 66, 66, 56 }, Handles().Select(h => h.Top).ToArray());
        Assert.DoesNotContain(Surface.Controls.OfType<Resizer>(), r => r.Visible && r.BackColor == Color.Violet);

        KCardShape second = Surface.AddShape(KShape.ShapeType.Ellipse);
        second.Bounds = new Rectangle(200, 150, 40, 20);
        Raise(first, "OnClick", EventArgs.Empty);
        Shift(true);
        // Shift is released in finally, so a failed click cannot leave it held down for the tests
        // that follow.
        try { Raise(second, "OnClick", EventArgs.Empty); }
        finally { Shift(false); }
        // Both shapes selected, the handles surround their union: top left at (100-4, 50-4) and
        // bottom right at (240-4, 170-4), taken from the second shape's far corner at (240,170).
        Assert.Equal(new Point(96, 46), Handles()[0].Location);
        Assert.Equal(new Point(236, 166), Handles()[4].Location);
        Assert.Contains(Surface.Controls.OfType<Resizer>(), r => r.Visible && r.BackColor == Color.Violet);

        // Dragging either member moves the whole group by (10,-5).
        Drag(second, 10, -5);
        Assert.Equal(new Point(110, 45), first.Location);
        Assert.Equal(new Point(210, 145), second.Location);
    }

    [Fact]
    public void GroupBox_EachHandleResizesOnItsEdge()
    {
        // Each handle is dragged 5 pixels right and down and changes only its own edges: the
        // top-left one turns (100,50) 40x20 into (105,55) 35x15, and the right-middle one only
        // widens it to 45.
        Rectangle[] expected = {
            new Rectangle(105, 55, 35, 15), new Rectangle(100, 55, 40, 15), new Rectangle(100, 55, 45, 15), new Rectangle(100, 50, 45, 20),
            new Rectangle(100, 50, 45, 25), new Rectangle(100, 50, 40, 25), new Rectangle(105, 50, 35, 25), new Rectangle(105, 50, 35, 20) };
        for (int k = 0; k < 8; k++)
        {
            KCardShape shape = ShapeAt(new Rectangle(100, 50, 40, 20));
            Resizer handle = Handles()[k];
            Cursor.Position = new Point(300, 300);
            Raise(handle, "OnMouseDown", At(4, 4));
            Cursor.Position = new Point(305, 305);
            Raise(handle, "OnMouseMove", At(60, 60)); // Mono: in another control's coordinates
            Raise(handle, "OnMouseUp", At(9, 9));
            Assert.Equal(expected[k], shape.Bounds);
        }
    }

    [Fact]
    public void Order_ColoursByAlphaThenHueSaturationAndBrightness_ItemsByIndexOnCard()
    {
        IComparer colours = (IComparer)Activator.CreateInstance(typeof(UserCard).Assembly.GetType("KCards.HSB_ColorComparer"));
        // Alpha comes first, so fully transparent sorts before opaque black; among opaque colours,
        // hue puts red before lime.
        Assert.True(colours.Compare(Color.Transparent, Color.Black) < 0);
        Assert.True(colours.Compare(Color.White, Color.Transparent) > 0);
        Assert.True(colours.Compare(Color.Red, Color.Lime) < 0);
        // Same hue as red, but lower saturation, so (200,100,100) sorts first.
        Assert.True(colours.Compare(Color.FromArgb(200, 100, 100), Color.Red) < 0);
        // White and black both have hue and saturation 0, so brightness puts white after black.
        Assert.True(colours.Compare(Color.White, Color.Black) > 0);
        Assert.Equal(0, colours.Compare(Color.Navy, Color.Navy));
        KColorPallete palette = new KColorPallete();
        Assert.Equal(Color.Black, palette.Items[0]);
        Assert.DoesNotContain(Color.Transparent, palette.Items.Cast<Color>());

        IComparer items = new KCompareUsingIndexOnCard();
        KCardShape low = new KCardShape(), high = new KCardShape();
        low.IndexOnCard = 3;
        high.IndexOnCard = 7;
        // Items compare by IndexOnCard alone: 3 against 7 gives -1, the reverse gives 1, and equal
        // gives 0.
        Assert.Equal(new[] { -1, 1, 0 }, new[] { items.Compare(low, high), items.Compare(high, low), items.Compare(low, low) });
    }

    [Fact]
    public void KShape_DrawsEachShapeAsNamed()
    {
        // Points (x, y) that each shape's lines cover, and one that its lines leave to the fill.
        var cases = new[] {
            new { Shape = KShape.ShapeType.Rectangle, On = new[] { 1, 20, 38, 20, 20, 1, 20, 38 }, Off = new Point(20, 20) },
            new { Shape = KShape.ShapeType.Ellipse, On = new[] { 1, 20, 38, 20, 20, 1, 20, 38 }, Off = new Point(3, 3) },
            new { Shape = KShape.ShapeType.HorizontalLine, On = new[] { 1, 20, 38, 20 }, Off = new Point(20, 5) },
            new { Shape = KShape.ShapeType.VerticalLine, On = new[] { 20, 1, 20, 38 }, Off = new Point(5, 20) },
            new { Shape = KShape.ShapeType.TopBottomBox, On = new[] { 20, 1, 20, 38 }, Off = new Point(1, 20) },
            new { Shape = KShape.ShapeType.LeftRightBox, On = new[] { 1, 20, 38, 20 }, Off = new Point(20, 1) } };
        // TopBottomBox draws only the top and bottom edges and LeftRightBox only the left and
        // right, as their On and Off points show.
        foreach (var c in cases)
        {
            KShape shape = new KShape { Shape = c.Shape, LineWidth = 3, ForeColor = Color.Black, FillColor = Color.White, Size = new Size(40, 40) };
            using (Bitmap b = new Bitmap(40, 40))
            {
                shape.DrawToBitmap(b, new Rectangle(0, 0, 40, 40));
                for (int i = 0; i < c.On.Length; i += 2)
                    Assert.Equal(Color.Black.ToArgb(), b.GetPixel(c.On[i], c.On[i + 1]).ToArgb());
                Assert.Equal(Color.White.ToArgb(), b.GetPixel(c.Off.X, c.Off.Y).ToArgb());
            }
        }
    }
}
