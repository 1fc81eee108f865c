using Xunit;

namespace GunSlinger.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsOnTheIntroAndReachesTheTitle()
        {
            using (var play = new Play())
            {
                Assert.True(Play.Screen("ScreenIntroActive"));
                Assert.NotNull(play["TitleTexture"]);
                Assert.True((int)play["IntroFrame"] >= 1);
                play.Until(() => Play.Screen("ScreenTitleActive"), 400, "title");
                Assert.False(Play.Screen("ScreenIntroActive"));
            }
        }
    }
}
