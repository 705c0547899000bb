using Xunit;

namespace Tests
{
    // The start job as run.sh joins it: the loader loads the game DLL from the CDN and adds Driver, which
    // updates the resources and shows the lobby.
    public class StartTests
    {
        [Fact]
        public void LoaderLoadsTheGameFromTheCdnAndDriverShowsTheLobbyAfterLoadingTo100()
        {
            using (ProgramRun run = new ProgramRun())
            {
                string output = run.Play("until Driver/Canvas/UIComponent 60\nwait 1\ndump", seconds: 80);
                Assert.Contains("DllName:Assembly-CSharp_", output);
                Assert.Matches("\\[screen\\] Driver/LoadingCanvas[^\\n]*\"Loading  100%\"", output);
                Assert.Contains("[screen] $L/Version".Replace("$L", ProgramRun.Lobby), output);
                Assert.DoesNotContain("[Exception]", output);
            }
        }
    }
}
