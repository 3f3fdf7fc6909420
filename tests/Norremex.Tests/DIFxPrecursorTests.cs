using Norremex.Melnelix;
using Xunit;

namespace Norremex.Tests
{
    public class DIFxPrecursorTests
    {
        [Fact]
        public void Main_returns_1_where_the_installer_cannot_be_started()
        {
            Assert.Equal(1, DIFxPrecursor.Main(new[] { "/q" }));
        }
    }
}
