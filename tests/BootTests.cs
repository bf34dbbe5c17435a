using Xunit;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void Smoke()
        {
            var output = Game.Run("wait 1", "show");
            Assert.Contains("screen", output);
        }
    }
}
