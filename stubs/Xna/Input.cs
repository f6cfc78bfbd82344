// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Input): XNA has no build that runs
// under Mono on Linux, so this plain replacement holds only the members the two programs call.
// No game pad is ever connected, so every button reads as released.
namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One
    }
}

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons
        {
            get { return new GamePadButtons(); }
        }
    }

    public struct GamePadButtons
    {
        public ButtonState Back
        {
            get { return ButtonState.Released; }
        }
    }
}
