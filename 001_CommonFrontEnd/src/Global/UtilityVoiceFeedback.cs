/*
 * Exposes one lazily created SpeechSynthesizer shared across the application, next to a static
 * EnableVoiceFeedback switch that starts off.
 */
using System.Speech.Synthesis;

namespace CommonFrontEnd.Global
{
    public class UtilityVoiceFeedback
    {
        public static bool EnableVoiceFeedback = false;

        private static SpeechSynthesizer oUtilityVoiceFeedback;

        /// <summary>
        /// Does not consult EnableVoiceFeedback, so callers must check the switch themselves.
        /// </summary>
        public static SpeechSynthesizer GetInstance
        {
            get
            {
                if (oUtilityVoiceFeedback == null)
                {
                    oUtilityVoiceFeedback = new SpeechSynthesizer();
                }
                return oUtilityVoiceFeedback;
            }
        }

    }
}
