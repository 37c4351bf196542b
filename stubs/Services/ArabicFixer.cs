// Stand-in for the ArabicSupport text fixer: reverses each line for the engine's left-to-right text,
// keeping runs of Latin letters and digits in reading order. Letters are not reshaped.
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        /// <summary>Digits and harakat stay as they are.</summary>
        public static string Fix(string text) { return Fix(text, true, false); }

        /// <summary>hinduNumbers turns 0-9 into Arabic-Indic digits; tashkeel false drops the harakat.</summary>
        public static string Fix(string text, bool tashkeel, bool hinduNumbers)
        {
            return string.Join("\n", text.Split('\n').Select(line => FixLine(line, tashkeel, hinduNumbers)));
        }

        static string FixLine(string line, bool tashkeel, bool hinduNumbers)
        {
            var chars = line.Where(c => tashkeel || c < '\u064B' || c > '\u0652').Reverse().ToArray();
            var fixedLine = new StringBuilder();
            for (int i = 0; i < chars.Length;)
            {
                int end = i;
                while (end < chars.Length && IsLatin(chars[end])) end++;
                for (int k = end - 1; k >= i; k--) fixedLine.Append(chars[k]);
                if (end == i) fixedLine.Append(chars[end++]);
                i = end;
            }
            if (!hinduNumbers) return fixedLine.ToString();
            return new string(fixedLine.ToString().Select(c => c >= '0' && c <= '9' ? (char)('\u0660' + c - '0') : c).ToArray());
        }

        static bool IsLatin(char c) { return c < 128 && char.IsLetterOrDigit(c); }
    }
}
