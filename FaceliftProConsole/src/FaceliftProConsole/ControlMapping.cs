using System.Collections;
using VulcanRTFuncs;


namespace FaceliftProConsole
{
    /// <summary>
    /// This class is used to translate and map the controls to their
    /// class names and prefixes.
    /// </summary>
    public class ControlMapping
    {
        // INTERNAL USES: This array contains the controls mapped in the system data structure
        public System.Collections.ArrayList Mappings = new ArrayList();

        /// <summary>
        /// This method translates the base prefix of a control class.
        /// </summary>
        public string TranslatePrefix(string search)
        {
            // "_" is returned when no entry matches, including when Mappings is empty.
            string retVal = "_"; int elementPos;
            // Both sides are upper-cased, so matching ignores case. The loop breaks on the first
            // hit, so earlier duplicates shadow later ones.
            search = Functions.Upper(search);
            for (
            elementPos = 0;
            elementPos <= (Mappings.Count - 1);
            elementPos++
            )
            {
                ArrayList entry = (ArrayList)Mappings[elementPos];
                // Each entry is an ArrayList laid out as [0] control name, [1] class name, [2]
                // prefix; a shorter or differently typed entry throws here.
                if (Functions.Upper((string)entry[0]) == search)
                {
                    retVal = (string)entry[2];
                    break;
                }
            };
            return retVal;
        }




        /// <summary>
        /// This method just translates the class of a control.
        /// If this has no translate association it returns
        /// the default class for the given gui.
        /// </summary>
        public string TranslateClass(string search, string gui)
        {
            string retVal;
            int elementPos;
            // This comparison is exact and case-sensitive: "vo" gets "Control", not "TextBox".
            if (gui == "VO")
            {
                retVal = "TextBox";
            }
            else
            {
                retVal = "Control";
            };
            // The fallback is already set, so a match replaces it and a miss keeps the gui
            // default.
            search = Functions.Upper(search);
            for (
            elementPos = 0;
            elementPos <= (Mappings.Count - 1);
            elementPos++
            )
            {
                ArrayList entry = (ArrayList)Mappings[elementPos];
                if (Functions.Upper((string)entry[0]) == search)
                {
                    // Index 1 holds the class name; TranslatePrefix reads index 2 from the same
                    // entry.
                    retVal = (string)entry[1];
                    break;
                }
            };
            return retVal;
        }

    }
}
