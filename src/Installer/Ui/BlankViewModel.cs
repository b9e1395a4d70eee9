/*
 * Observable view model with no state or behaviour of its own.
 */
namespace Installer.Ui
{
    public sealed class BlankViewModel : ObservableObject
    {
        public BlankViewModel()
        {
        }
    }
}
