/// <summary>
/// Checks made after the components are installed.
/// </summary>
internal static class SetupHelper
{
    /// <summary>Whether the product's machine flag is set; null when the value can't be read.</summary>
    internal static bool? RegistryFlagExists()
    {
        try
        {
            return InstallRegistry.IsLocalFlagSet();
        }
        catch (System.InvalidCastException)
        {
            return null;
        }
    }
}
