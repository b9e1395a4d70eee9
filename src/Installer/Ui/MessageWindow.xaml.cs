/*
 * Window hosting a ConfirmViewModel. It gives the view model a close action that closes this
 * window, unless the view model already has one.
 */
using System;
using System.Windows;

namespace Installer.Ui
{
    public sealed partial class MessageWindow : Window
    {
        public MessageWindow()
        {
            InitializeComponent();
            ConfirmViewModel viewModel = new ConfirmViewModel();
            DataContext = viewModel;
            if (viewModel.CloseAction == null)
            {
                viewModel.CloseAction = CloseWindow;
            }
        }

        private void CloseWindow()
        {
            Close();
        }
    }
}
