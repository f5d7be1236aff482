/*
 * Checks the exact XML that GetContent produces for tile and toast templates. The tests cover how
 * a square binding follows the wide one inside one visual element, how branding is placed and how
 * text is escaped.
 */
using NotificationsExtensions.TileContent;
using NotificationsExtensions.ToastContent;
using Xunit;

public class NotificationsTests
{
    [Fact]
    public void WideTextTileHoldsItsSquareBinding()
    {
        // as MainPage.addToLiveTile builds it
        var wide = TileContentFactory.CreateTileWideText09();
        var square = TileContentFactory.CreateTileSquareText02();
        // The chained assignment gives the wide and square templates the same heading. The same is
        // done for the body on the next line.
        square.TextHeading.Text = wide.TextHeading.Text = "cat";
        // The body mixes <, > and & with a non-ASCII star. The expected XML escapes the first
        // three as &lt;, &gt; and &amp; and leaves the star as it is.
        square.TextBodyWrap.Text = wide.TextBodyWrap.Text = "★ a <small> pet & friend";
        wide.SquareContent = square;

        Assert.Equal("<tile><visual version='1'>"
            + "<binding template='TileWideText09'><text id='1'>cat</text><text id='2'>★ a &lt;small&gt; pet &amp; friend</text></binding>"
            + "<binding template='TileSquareText02'><text id='1'>cat</text><text id='2'>★ a &lt;small&gt; pet &amp; friend</text></binding>"
            + "</visual></tile>", wide.GetContent());
    }

    [Fact]
    public void ImageTileWritesBrandingOnceAndOnlyTheSquaresOverride()
    {
        var wide = TileContentFactory.CreateTileWideImage();
        // Setting the wide tile's branding to None puts branding='none' on the shared visual
        // element.
        wide.Branding = TileBranding.None;
        wide.Image.Src = "ms-appx:///Assets/icon-310.png";
        var square = TileContentFactory.CreateTileSquareImage();
        square.Image.Src = "ms-appx:///Assets/icon-150.png";
        wide.SquareContent = square;

        // The square, whose branding was never set, is expected to carry branding='logo' on its
        // own binding, while the wide binding carries none.
        Assert.Equal("<tile><visual version='1' branding='none'>"
            + "<binding template='TileWideImage'><image id='1' src='ms-appx:///Assets/icon-310.png'/></binding>"
            + "<binding template='TileSquareImage' branding='logo'><image id='1' src='ms-appx:///Assets/icon-150.png'/></binding>"
            + "</visual></tile>", wide.GetContent());
    }

    [Fact]
    public void ToastText01WritesItsBody()
    {
        var toast = ToastContentFactory.CreateToastText01();
        toast.TextBodyWrap.Text = "Unable to perform text to speech";

        // A single text slot gives text id='1' inside the ToastText01 binding under a toast root.
        Assert.Equal("<toast><visual version='1'><binding template='ToastText01'><text id='1'>Unable to perform text to speech</text></binding></visual></toast>", toast.GetContent());
    }
}
