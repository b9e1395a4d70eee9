/// <summary>
/// Holds an integer code and three strings (label, value, extra). Each has its own get and set
/// method, which store any value, null included, without checks. A new instance starts with code 0
/// and all three strings null.
/// </summary>
internal sealed class ValueRecord
{
    private int code;

    private string label;

    private string value;

    private string extra;

    public ValueRecord()
    {
    }

    public int GetCode()
    {
        return code;
    }

    public void SetCode(int newCode)
    {
        code = newCode;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string newLabel)
    {
        label = newLabel;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string newValue)
    {
        value = newValue;
    }

    public string GetExtra()
    {
        return extra;
    }

    public void SetExtra(string newExtra)
    {
        extra = newExtra;
    }
}
