using Microsoft.Xna.Framework;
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

                // The intro's first picture covers the window: the blank placeholder's grey, not
                // the sky blue that Draw clears to.
                play.Frames(1);
                var pixel = new Color[1];
                play.Game.GraphicsDevice.GetBackBufferData(new Rectangle(640, 360, 1, 1), pixel, 0, 1);
                Assert.Equal(new Color(200, 200, 200), pixel[0]);

                play.Until(() => Play.Screen("ScreenTitleActive"), 400, "title");
                Assert.False(Play.Screen("ScreenIntroActive"));
            }
        }
    }
}
