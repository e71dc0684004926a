/*
 * Runs seq to print 1 to 100000, over half a megabyte, and checks within thirty seconds that the
 * captured output ends with the last number.
 */
using System.Threading.Tasks;
using Xunit;

namespace G2RuntimeSetup
{
    public class ExternalProgramLauncherTests
    {
        [Fact]
        public void ReadsAnOutputLargerThanThePipeWhenTheErrorsAreAskedForToo()
        {
            Task run = Task.Run(() => ExternalProgramLauncher.Run("seq", "100000", true, true, true, true));

            Assert.True(run.Wait(30000));
            Assert.EndsWith("\n100000\n", ExternalProgramLauncher.pDosOutput);
        }
    }
}
