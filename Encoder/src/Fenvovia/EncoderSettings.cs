/*
 * Holds the process-wide IEncoderSettings; Instance stays null until Use sets it.
 */
using ZXing;
using ZXing.Common;

namespace Fenvovia
{
    public static class EncoderSettings
    {
        public static IEncoderSettings Instance { get; private set; }

        public static void Use(IEncoderSettings settings)
        {
            Instance = settings;
        }
    }

    
}
