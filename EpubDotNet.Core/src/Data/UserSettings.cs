/*
 * Holds reader display settings and a starting location, and turns them into a query-string
 * fragment made of "&key=value" pairs.
 */
using System;

namespace EpubDotNet.Core.Data
{
    [Serializable]
    public class UserSettings
    {
        public int FontId { get; set; }

        public int FontSize { get; set; }

        public bool NightMode { get; set; }

        public int Brightness { get; set; }

        public string startingIdRef { get; set; }

        public string startingCFI { get; set; }

        /// <summary>
        /// Appends a pair only for values that are set: FontId and FontSize above zero, NightMode
        /// true, Brightness non-zero, and id ref and CFI not blank. For example, FontSize 16 and
        /// Brightness 50 with the rest left at defaults give "&amp;fontsize=16&amp;brightness=50".
        /// The result starts with '&amp;', so a caller appends it after existing parameters.
        /// </summary>
        public string getQueryString
        {
            get
            {
                var fontId = FontId > 0 ? $"&fontid={FontId}" : "";
                var fontSize = FontSize > 0 ? $"&fontsize={FontSize}" : "";
                var nightMode = NightMode ? "&nightmode=true" : "";

                var brightness = Brightness != 0 ? $"&brightness={Brightness}" : "";

                var idref = string.IsNullOrWhiteSpace(startingIdRef) ? "" : "&idref=" + startingIdRef;
                var cfi = string.IsNullOrWhiteSpace(startingCFI) ? "" : "&contentCFI=" + startingCFI;

                return fontId + fontSize + nightMode + brightness + idref + cfi;
            }
        }

        public UserSettings(int fontId, int fontSize, bool nightMode, int brightness, string startingIdRef,
            string startingCFI)
        {
            FontId = fontId;
            FontSize = fontSize;
            NightMode = nightMode;
            this.startingIdRef = startingIdRef;
            this.startingCFI = startingCFI;
            Brightness = brightness;
        }

        /// <summary>
        /// The defaults give brightness 50 and an empty starting location, so getQueryString on a
        /// fresh instance yields "&amp;brightness=50".
        /// </summary>
        public UserSettings() : this(0, 0, false, 50, "", "")
        {
        }
    }
}
