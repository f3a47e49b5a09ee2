/*
 * Each test gets a new MainForm, shown so that the card window its constructor opens exists, and
 * the fixture keeps that window as Card. Helpers find named controls anywhere below a parent,
 * click toolbar and context menu entries, and call protected event methods by reflection in place
 * of real mouse and key input. Tests run one at a time because they share open forms and files in
 * the temp folder.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KCards;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the main window as the program does, with its first card window, and drives it the
/// way a user's clicks and keys would.
/// </summary>
public abstract class CardTestBase : IDisposable
{
    protected readonly MainForm Main = new MainForm();
    protected readonly BaseCard Card;

    protected CardTestBase()
    {
        Main.Show();
        // The card window opened by MainForm's constructor is the only MDI child at this point, so
        // Last picks it.
        Card = (BaseCard)Main.MdiChildren.Last();
    }

    protected UserCard Surface { get { return Card.userCard1; } }

    protected PropertyBox Props { get { return Find<PropertyBox>(Card, "propBox"); } }

    public void Dispose()
    {
        Main.Dispose();
    }

    protected static T Find<T>(Control parent, string name) where T : Control
    {
        // The search covers all descendants; Single throws if the name is missing or used twice,
        // so a renamed control fails the test at once.
        return (T)parent.Controls.Find(name, true).Single();
    }

    protected void Tool(string button)
    {
        Find<ToolStrip>(Card, "toolbar").Items[button].PerformClick();
    }

    protected static void Menu(Control item, string entry)
    {
        item.ContextMenuStrip.Items[entry].PerformClick();
    }

    /// <summary>Calls a control's protected On... method, as the window system does.</summary>
    protected static void Raise(Control c, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
            .Invoke(c, new object[] { e });
    }

    protected static MouseEventArgs At(int x, int y)
    {
        return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
    }

    protected static void Drag(Control c, int dx, int dy)
    {
        // All three points are in c's own coordinates: a drag of (20,15) presses at (5,5) and
        // moves and releases at (25,20).
        Raise(c, "OnMouseDown", At(5, 5));
        Raise(c, "OnMouseMove", At(5 + dx, 5 + dy));
        Raise(c, "OnMouseUp", At(5 + dx, 5 + dy));
    }

    /// <summary>
    /// Answers the modal dialogs that come next, in turn, by clicking the button with each text,
    /// and gathers their captions.
    /// </summary>
    protected static System.Collections.Generic.List<string> Answer(params string[] buttons)
    {
        var captions = new System.Collections.Generic.List<string>();
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            Button button = dialog == null ? null : Descendants(dialog)
                .OfType<Button>().FirstOrDefault(b => b.Text == buttons[captions.Count]);
            if (button == null) return;
            captions.Add(dialog.Text);
            // The timer stops once every text has been used, because a later tick would index past
            // the end of buttons.
            if (captions.Count == buttons.Length) timer.Stop();
            button.PerformClick();
        };
        timer.Start();
        // The list fills in later, as dialogs appear, so read it only after the call that shows
        // them has returned.
        return captions;
    }

    static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
    {
        return c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
    }

    protected static string TempFile(string name)
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "kcards-tests");
        System.IO.Directory.CreateDirectory(dir);
        return System.IO.Path.Combine(dir, name);
    }

    protected static string RedPicture()
    {
        string path = TempFile("red.png");
        using (Bitmap b = new Bitmap(30, 20))
        {
            using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
            // A 30x20 solid red PNG, which is the size and colour the image checks expect.
            b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }
        return path;
    }
}
