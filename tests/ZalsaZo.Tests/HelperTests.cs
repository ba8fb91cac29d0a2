/*
 * Round-trips a highly repetitive 507-byte UTF-8 payload through CompressionHelper, expecting
 * shorter deflated output and an inflation that restores the input exactly.
 */
using System.Text;
using Xunit;
using ZalsaZo.WebAPI.Base.Helpers;

namespace ZalsaZo.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CompressionHelper_DeflatesAndInflatesBackToTheSameBytes()
        {
            var input = Encoding.UTF8.GetBytes(new string('a', 500) + "payroll");

            var deflated = CompressionHelper.DeflateByte(input);

            Assert.True(deflated.Length < input.Length);
            Assert.Equal(input, CompressionHelper.UnDeflateByte(deflated));
        }
    }
}
