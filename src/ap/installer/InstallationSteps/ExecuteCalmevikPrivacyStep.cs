using System.Collections.Generic;
using System.IO;

namespace ap.installer.InstallationSteps
{
    /// <summary>
    /// Runs the installed program with the given arguments plus one "/name" argument for each flag
    /// field that is set, and waits for it. A program that is not there is skipped: the uninstall
    /// list's last step expects to run when nothing was installed.
    /// </summary>
    internal sealed class ExecuteCalmevikPrivacyStep : ProcessStepBase
    {
        public bool uninstalltask;
        public bool preprod;
        public bool staging;
        public bool revertsearchengine;
        private readonly string[] givenArguments;

        public ExecuteCalmevikPrivacyStep(string path, params string[] args)
            : base(path, args)
        {
            givenArguments = arguments;
            wait(true);
        }

        public override void Perform()
        {
            if (!File.Exists(file))
            {
                StatusReporter.Report(Step, file, true);
                return;
            }
            List<string> list = new List<string>(givenArguments);
            if (uninstalltask)
            {
                list.Add("/" + nameof(uninstalltask));
            }
            if (preprod)
            {
                list.Add("/" + nameof(preprod));
            }
            if (staging)
            {
                list.Add("/" + nameof(staging));
            }
            if (revertsearchengine)
            {
                list.Add("/" + nameof(revertsearchengine));
            }
            arguments = list.ToArray();
            base.Perform();
        }
    }
}
