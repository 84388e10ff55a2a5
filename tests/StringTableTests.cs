using Xunit;

public class StringTableTests
{
    [Fact]
    public void ReadsBackTheBuiltTable()
    {
        Assert.Equal("Error", StringResolver.ResolveString(-1195729408).Trim());
    }
}
