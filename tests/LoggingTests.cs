/*
 * Checks string extensions that wrap text in rich-text tags, where each later call wraps the
 * previous result, and Colored accepts a Colors value or a hex string.
 */
using Xunit;

public class LoggingTests
{
    [Fact]
    public void RichTextTags()
    {
        Assert.Equal("<i><b><size=20><color=red>hi</color></size></b></i>", "hi".Colored(Colors.red).Sized(20).Bold().Italics());
        Assert.Equal("<color=#ff0000>hi</color>", "hi".Colored("#ff0000"));
    }
}
