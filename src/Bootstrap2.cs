internal sealed partial class Bootstrap2
{
    public Bootstrap2() {
    }
    /// <summary>
    /// One reader per process, created at type initialization with a new FileOperations behind it.
    /// </summary>
    private static readonly EmbeddedResourceReader resourceReader = new EmbeddedResourceReader(new FileOperations());
}
