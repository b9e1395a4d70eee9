/// <summary>
/// Numbers framework versions from 1 upward, so default(FrameworkVersion), which is 0, matches no
/// member.
/// </summary>
internal static class FrameworkVersions
{
    internal enum FrameworkVersion
    {
        V2 = 1,
        V30 = 2,
        V35 = 3,
        V40 = 4,
        V45 = 5
    }
}
