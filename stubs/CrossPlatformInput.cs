// Small working replacement for Standard Assets' CrossPlatformInput: GetButtonDown reads the
// virtual buttons that the engine stand-in holds down for this frame.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => UnityEngine.Engine.buttons.Contains(name);
    }
}
