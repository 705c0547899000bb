using Xunit;

namespace Tests
{
    // The start job as run.sh joins it: the loader loads the game DLL from the CDN and adds Driver, which
    // updates the resources and shows the lobby.
    public class StartTests
    {
        // The shown progress stops at 99 until Init; a slow frame may step past 101 and hide it before 100 shows.
        [Fact]
        public void LoaderLoadsTheGameFromTheCdnAndDriverShowsTheLobbyWhenTheLoadingEnds()
        {
            using (ProgramRun run = new ProgramRun())
            {
                string output = run.Play("until $L/BgFrame/StartObj 60\nwait 1\ndump", seconds: 80);
                Assert.Contains("DllName:Assembly-CSharp_", output);
                Assert.Matches("\\[screen\\] Driver/LoadingCanvas \"Loading  (9\\d|100)%\" \\(hidden\\)", output);
                Assert.Contains("[screen] $L/Version".Replace("$L", ProgramRun.Lobby), output);
                Assert.DoesNotContain("[Exception]", output);
            }
        }
    }
}
