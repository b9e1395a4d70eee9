internal static class Bootstrap {
    [System.STAThread]
    private static int Start() {
        return Installer.Ui.App.Main();
    }
}
