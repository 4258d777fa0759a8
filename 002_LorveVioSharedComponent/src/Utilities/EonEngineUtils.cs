using Microsoft.Win32;

namespace LorveVio.SharedComponent.Utilities
{
    /// <summary>
    /// The engine's render settings, in the current user's registry, where an engine control reads
    /// them when it starts. Above/below stereo goes out through the quad-buffer output, which is
    /// switched on for that mode and off again when it is left.
    /// </summary>
    public static class EonEngineUtils
    {
        private const string RenderSettingsKey = @"Software\EonX\Render";
        private const string QuadBufferValue = "QuadBuffer";

        public static void EnableQuadbufferSettings()
        {
            SetQuadbuffer(1);
        }

        public static void DisableQuadbufferSettings()
        {
            SetQuadbuffer(0);
        }

        private static void SetQuadbuffer(int value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RenderSettingsKey))
            {
                key.SetValue(QuadBufferValue, value, RegistryValueKind.DWord);
            }
        }
    }
}
