/*
 * Checks how SpeedCalculator averages and formats the transfer rate. GetSpeed adds a byte and
 * millisecond sample to totals kept over the last twenty samples, and Reset clears those totals.
 */
using Fuddy.Helpers;
using Xunit;

namespace Fuddy.Tests
{
    public class SpeedCalculatorTests
    {
        [Fact]
        public void AveragesOverTheLastTwentySamplesUntilReset()
        {
            // 2,000,000 bytes over 4,000 ms
            var expected = 488.281f.ToString("F3") + " kB/s";
            var speed = new SpeedCalculator();
            // 2,000,000 bytes / 1024 = 1953.125 kB over 4 s gives 488.28125, printed as 488.281
            // kB/s.
            Assert.Equal(expected, speed.GetSpeed(2000000, 4000));

            for (var i = 0; i < 19; i++)
            {
                speed.GetSpeed(1000, 1000);
            }
            // The 21st sample drops the first from both totals.
            speed.GetSpeed(1000, 1000);
            // After the first sample drops out, twenty samples of 1000 remain: 20 × 1000 = 20000
            // for both totals.
            Assert.Equal(20000, speed.TotalByteDownload);
            Assert.Equal(20000, speed.TotalMillisecond);

            speed.Reset();
            Assert.Equal(expected, speed.GetSpeed(2000000, 4000));
        }

        [Fact]
        public void KeepsFractionsAndTakesASampleWithNoTime()
        {
            var speed = new SpeedCalculator();
            // With zero total milliseconds the rate prints as 0 byte/s instead of dividing by
            // zero.
            Assert.Equal(0f.ToString("F3") + " byte/s", speed.GetSpeed(1500, 0));
            // The earlier 1500 bytes were kept: 1500 / 1024 over 1 s = 1.4648, printed as 1.465
            // kB/s.
            Assert.Equal(1.465f.ToString("F3") + " kB/s", speed.GetSpeed(0, 1000));
        }
    }
}
