using System.Linq;
using FlatRedBall;
using FlatRedBall.Input;
using Microsoft.Xna.Framework;
using Reactions.Entities;
using Reactions.Screens.GameScreens;
using Reactions.Screens.Menus;
using Reactions.Screens.SplashScreens;
using Xunit;
using Button = FlatRedBall.Input.Xbox360GamePad.Button;

namespace Reactions.Tests
{
    public class GameJobsTests
    {
        [Fact]
        public void SplashScreensFadeAndEndByThemselvesAndOnASkipPress()
        {
            using (TestGame game = new TestGame())
            {
                game.Seconds(5);
                Assert.IsType<CE_SplashScreen>(game.Screen);
                Assert.InRange(TestGame.Managed<Sprite>().Single().Alpha, 0.4f, 0.6f);
                game.Seconds(1.1);
                Assert.IsType<FrbSplashScreen>(game.Screen);
                game.Press(Button.B);
                game.Seconds(1.1);
                Assert.IsType<StartScreen>(game.Screen);
            }
        }
    }
}
