using Xunit;

public class BuildTest
{
    [Fact]
    public void StandInsBuild() => Assert.NotNull(typeof(Program));
}
