namespace ap.installer.Helpers
{
    /// <summary>
    /// Display text of an enum member.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    internal sealed class TextAttribute : System.Attribute
    {
        public TextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
