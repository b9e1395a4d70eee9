/*
 * Bit values for security provider and scanner status, each tied to a short display label through
 * TextAttribute. Provider flags sit in the third byte, scanner flags in the second and definition
 * age in the lowest.
 */
namespace ap.installer.Helpers
{
    internal enum _WSC_AV_INFO
    {
        [TextAttribute("Firewall")]
        WSC_SECURITY_PROVIDER_FIREWALL = 0x00010000,
        [TextAttribute("Autoupdate")]
        WSC_SECURITY_PROVIDER_AUTOUPDATE_SETTINGS = 0x00020000,
        [TextAttribute("Antivirus")]
        WSC_SECURITY_PROVIDER_ANTIVIRUS = 0x00040000,
        [TextAttribute("Antispyware")]
        WSC_SECURITY_PROVIDER_ANTISPYWARE = 0x00080000,
        [TextAttribute("Internet")]
        WSC_SECURITY_PROVIDER_INTERNET_SETTINGS = 0x00100000,
        [TextAttribute("UAC")]
        WSC_SECURITY_PROVIDER_USER_ACCOUNT_CONTROL = 0x00200000,
        [TextAttribute("Security")]
        WSC_SECURITY_PROVIDER_SERVICE = 0x00400000,
        /// <summary>
        /// The mask values span whole bytes: 0x00FF0000 covers every provider flag above,
        /// 0x0000FF00 includes 0x00001000, and 0x000000FF includes 0x00000010.
        /// </summary>
        [TextAttribute("No security")]
        WSC_SECURITY_PROVIDER_NONE_MASK = 0x00FF0000,
        [TextAttribute("Scanner is off")]
        APS_SCANNER_UNKNOWN_MASK = 0x0000FF00,
        [TextAttribute("Scanner is on")]
        APS_SCANNER_RUNNING = 0x00001000,
        [TextAttribute("Defs are too old")]
        APS_TOO_OLD = 0x00000010,
        [TextAttribute("Defs are u2d")]
        APS_UP_TO_DATE_MASK = 0x000000FF
    }

}
