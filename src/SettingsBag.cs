/// <summary>
/// Holds per-session values. Every string starts null and flag starts false; setters store any
/// value, null included, unchecked.
/// </summary>
internal sealed class SettingsBag {
    private string sessionId;
    private string displayOption;
    private string entry3;
    private string entry4;
    private string entry5;
    private string entry6;
    private string entry7;
    private string entry8;
    private string entry9;
    private bool flag;
    private string logMessages;

    public SettingsBag() {
    }

    /// <summary>The session id: the install marker the session was started with.</summary>
    internal string SessionId() {
        return sessionId;
    }

    /// <summary>
    /// The session fills this from the unique id argument; the tests expect "12345" for a given id
    /// of 12345.
    /// </summary>
    internal void SetSessionId(string value) {
        sessionId = value;
    }

    internal string GetDisplayOption() {
        return displayOption;
    }

    internal void SetDisplayOption(string value) {
        displayOption = value;
    }

    internal string GetEntry3() {
        return entry3;
    }

    internal void SetEntry3(string value) {
        entry3 = value;
    }

    internal string GetEntry4() {
        return entry4;
    }

    internal void SetEntry4(string value) {
        entry4 = value;
    }

    internal string GetEntry5() {
        return entry5;
    }

    internal void SetEntry5(string value) {
        entry5 = value;
    }

    internal string GetEntry6() {
        return entry6;
    }

    internal void SetEntry6(string value) {
        entry6 = value;
    }

    internal string GetEntry7() {
        return entry7;
    }

    internal void SetEntry7(string value) {
        entry7 = value;
    }

    internal string GetEntry8() {
        return entry8;
    }

    internal void SetEntry8(string value) {
        entry8 = value;
    }

    internal string GetEntry9() {
        return entry9;
    }

    internal void SetEntry9(string value) {
        entry9 = value;
    }

    internal bool GetFlag() {
        return flag;
    }

    internal void SetFlag(bool value) {
        flag = value;
    }

    /// <summary>
    /// Holds only the last text set, because each set overwrites the one before.
    /// </summary>
    internal string GetLogMessages() {
        return logMessages;
    }

    /// <summary>The last failure text the runner handed to the client.</summary>
    internal void SetLogMessages(string value) {
        logMessages = value;
    }
}
