using System;
using System.Diagnostics;

/// <summary>
/// Opens pages in the default browser.
/// </summary>
internal static class Navigator
{
    /// <summary>
    /// Called by the uninstaller's finish page when it loads: opens the page of the given product.
    /// </summary>
    internal static void OpenProductPage(string productCode)
    {
        Process.Start(new Uri(AppConstants.ProductPageUri, productCode).AbsoluteUri);
    }
}
