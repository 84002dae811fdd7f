// Stand-in for DOTween, written from the calls the game's scripts make (not the real library).
// The scripts only import this namespace; it holds how DOText shows a partly typed text.
namespace DG.Tweening.Plugins.Options
{
    // With rich text on, a <tag> appears whole and does not count as a typed character.
    internal readonly struct TextOptions
    {
        readonly bool richText;

        internal TextOptions(bool richText)
        {
            this.richText = richText;
        }

        internal int VisibleLength(string text)
        {
            int n = 0;
            for (int i = SkipTag(text, 0); i < text.Length; i = SkipTag(text, i + 1)) n++;
            return n;
        }

        // The text up to and including its first `count` visible characters.
        internal string Prefix(string text, int count)
        {
            int i = 0;
            for (int n = 0; n < count && i < text.Length; n++) i = SkipTag(text, i) + 1;
            return text.Substring(0, i);
        }

        // Index of the character at i, after any tags that start there.
        int SkipTag(string text, int i)
        {
            while (richText && i < text.Length && text[i] == '<')
            {
                int close = text.IndexOf('>', i);
                if (close < 0) break;
                i = close + 1;
            }
            return i;
        }
    }
}
