/*
 * Observable view model that holds no state or behaviour here.
 */
namespace Installer.Ui
{
    public sealed class MainViewModel : ObservableObject
    {
        public MainViewModel()
        {
        }
    }
}
