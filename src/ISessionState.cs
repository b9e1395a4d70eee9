/// <summary>
/// Contract for a session that reports whether it is active, hands out its state object and resets
/// it.
/// </summary>
internal interface ISessionState
{
    bool IsActive();
    object GetState();
    void ResetState();
}
