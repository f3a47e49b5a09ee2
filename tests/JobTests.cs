using System.Linq;
using System.Windows.Forms;
using KCards;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    [Fact]
    public void Start_OpensAnUntitledCardWindow()
    {
        using (MainForm main = new MainForm())
        {
            main.Show();
            BaseCard card = (BaseCard)main.MdiChildren.Single();
            Assert.Matches(@"^Untitled\d+\.Kds$", card.Text);
            Assert.Equal(new System.Drawing.Size(600, 300), card.userCard1.Size);
            Assert.NotNull(Find<PropertyBox>(card, "propBox"));
        }
    }
}
