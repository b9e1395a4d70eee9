internal sealed class ValidationFailure : ProcessStepBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidationFailure"/> class.
    /// </summary>
    public ValidationFailure(string code, string name)
        : base(StringTable.mi(1948857078), new string[] { string.Format(StringTable.mi(1948847955),
            code, name) }) {
        wait(true);
    }
}
