using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Installer.Ui
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public sealed class ErrorMessages
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ErrorMessages()
        {
        }

        public static ResourceManager GetResourceManager()
        {
            if (resourceMan == null)
            {
                resourceMan = new ResourceManager(StringTable.mi(1948872635), typeof(ErrorMessages).Assembly);
            }
            return resourceMan;
        }

        public static CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        public static void SetCulture(CultureInfo culture)
        {
            resourceCulture = culture;
        }

        public static string GetText01()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872620), resourceCulture);
        }

        public static string Text01
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872671), resourceCulture); }
        }

        public static string Text02
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872655), resourceCulture); }
        }

        public static string GetText02()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872690), resourceCulture);
        }

        public static string Text03
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872682), resourceCulture); }
        }

        public static string Text04
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872454), resourceCulture); }
        }

        public static string Text05
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872507), resourceCulture); }
        }

        public static string Text06
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872489), resourceCulture); }
        }

        public static string Text07
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872513), resourceCulture); }
        }

        public static string GetText03()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872574), resourceCulture);
        }

        public static string Text08
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872852), resourceCulture); }
        }

        public static string Text09
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872844), resourceCulture); }
        }

        public static string GetText04()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872868), resourceCulture);
        }

        public static string Text10
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872920), resourceCulture); }
        }

        public static string Text11
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872953), resourceCulture); }
        }

        public static string GetText05()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872726), resourceCulture);
        }

        public static string Text12
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872716), resourceCulture); }
        }

        public static string GetText06()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872760), resourceCulture);
        }

        public static string Text13
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872793), resourceCulture); }
        }

        public static string Text14
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948872821), resourceCulture); }
        }

        public static string GetText07()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873104), resourceCulture);
        }

        public static string Text15
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873096), resourceCulture); }
        }

        public static string GetText08()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873124), resourceCulture);
        }

        public static string Text16
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873182), resourceCulture); }
        }

        public static string Text17
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873205), resourceCulture); }
        }

        public static string Text18
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873184), resourceCulture); }
        }

        public static string GetText09()
        {
            return GetResourceManager().GetString(StringTable.mi(1948872978), resourceCulture);
        }

        public static string Text19
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873013), resourceCulture); }
        }

        public static string GetText10()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873006), resourceCulture);
        }

        public static string Text20
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873024), resourceCulture); }
        }

        public static string GetText11()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873082), resourceCulture);
        }

        public static string Text21
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873368), resourceCulture); }
        }

        public static string Text22
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873399), resourceCulture); }
        }

        public static string Text23
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873386), resourceCulture); }
        }

        public static string GetText12()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873421), resourceCulture);
        }

        public static string Text24
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873458), resourceCulture); }
        }

        public static string Text25
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873238), resourceCulture); }
        }

        public static string Text26
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873216), resourceCulture); }
        }

        public static string Text27
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873249), resourceCulture); }
        }

        public static string Text28
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873297), resourceCulture); }
        }

        public static string Text29
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873332), resourceCulture); }
        }

        public static string Text30
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873326), resourceCulture); }
        }

        public static string Text31
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873602), resourceCulture); }
        }

        public static string Text32
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873638), resourceCulture); }
        }

        public static string GetText13()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873665), resourceCulture);
        }

        public static string GetText14()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873697), resourceCulture);
        }

        public static string Text33
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873484), resourceCulture); }
        }

        public static string GetText15()
        {
            return GetResourceManager().GetString(StringTable.mi(1948873534), resourceCulture);
        }

        public static string Text34
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873561), resourceCulture); }
        }

        public static string Text35
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873584), resourceCulture); }
        }

        public static string Text36
        {
            get { return GetResourceManager().GetString(StringTable.mi(1948873583), resourceCulture); }
        }

        public static string GetUninstallerHeaderText()
        {
            return GetResourceManager().GetString("UninstallerHeaderText", resourceCulture);
        }

        public static string GetInstallerHeaderText()
        {
            return GetResourceManager().GetString("InstallerHeaderText", resourceCulture);
        }
    }
}
