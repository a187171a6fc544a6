/*
 * Checks that npm and Node.js are installed at minimum versions. It runs "npm -v" and "node -v"
 * through cmd.exe and parses major and minor numbers from the output. It returns one
 * WebVerificationResult per tool with StateOK and a description. Results collect in an instance
 * list, so calling Check twice on one instance returns four entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    internal class VerifyWebEnvironment
    {
        /// <summary>
        /// Minimums are npm 6.1 and Node.js 10.9; the patch number is ignored.
        /// </summary>
        const int NPM_MIN_MAJOR = 6;
        const int NPM_MIN_MINOR = 1;

        const int NODE_MIN_MAJOR = 10;
        const int NODE_MIN_MINOR = 9;

        const string GENERAL_ERROR = "- Package not found. Minimum version is {0}.{1}.0";
        const string ERROR_BAD_RESULT = "- Can't parse output \"{0}\"";

        List<WebVerificationResult> results = new List<WebVerificationResult>();


        public List<WebVerificationResult> Check()
        {
            results.Add(CheckNpm());
            results.Add(CheckNodejs());

            return results;
        }

        private WebVerificationResult CheckNpm()
        {
            string output, error;
            run("/c npm -v", out output, out error);

            var result = new WebVerificationResult() { Component = "npm (npm -v)"};
       
            // Any standard error text, or the exception message from run, is reported as a missing
            // package.
            if (!string.IsNullOrEmpty(error))
            {
                result.Description = string.Format(GENERAL_ERROR, NPM_MIN_MAJOR, NPM_MIN_MINOR);
            }
            else
            {
                // For example, "6.14.4" splits into 6, 14 and 4: major 6 equals the minimum and
                // minor 14 is at least 1, so the state is OK. "5.10.0" fails with the
                // lower-version message.
                var pieces = output.Split('.');
                if (pieces.Count() >= 2)
                {
                    int n;
                    // When the major part is not a number, neither StateOK nor Description is set,
                    // so Description stays null.
                    if (int.TryParse(pieces[0], out n))
                    {
                        // 7. or above
                        if (n > NPM_MIN_MAJOR) result.StateOK = true;
                        // or 6.1 or above
                        else if (n == NPM_MIN_MAJOR && int.TryParse(pieces[1], out n) && n >= NPM_MIN_MINOR) result.StateOK = true;

                        if (!result.StateOK)
                        {
                            result.Description = string.Format("Lower version ({0}) detected; minimum version {1}.{2}.0", output, NPM_MIN_MAJOR, NPM_MIN_MINOR);
                        }
                    }
                }
                else
                {
                    result.Description = string.Format(ERROR_BAD_RESULT, output);
                }
            }

            // A passing check replaces any earlier description with the OK text.
            if (result.StateOK) result.Description = "- OK (version " + output + ")";

            return result;
        }

        private WebVerificationResult CheckNodejs()
        {
            string output, error;
            run("/c node -v", out output, out error);

            var result = new WebVerificationResult() { Component = "node.js (node -v)"};

            if (!string.IsNullOrEmpty(error))
            {
                result.Description = string.Format(GENERAL_ERROR, NODE_MIN_MAJOR, NODE_MIN_MINOR);
            }
            else
            {
                // Node prints a leading "v". For example, "v10.16.0" becomes 10, 16 and 0 and
                // passes, while "v10.8.0" fails on minor 8.
                var pieces = output.TrimStart('v').Split('.');
                if (pieces.Count() >= 2)
                {
                    int n;
                    if (int.TryParse(pieces[0], out n))
                    {
                        // 11. or above
                        if (n > NODE_MIN_MAJOR) result.StateOK = true;
                        // or 10.9 or above
                        else if (n == NODE_MIN_MAJOR && int.TryParse(pieces[1], out n) && n >= NODE_MIN_MINOR) result.StateOK = true;

                        if (!result.StateOK)
                        {
                            result.Description = string.Format("Lower version ({0}) detected; minimum version {1}.{2}.0", output, NODE_MIN_MAJOR, NODE_MIN_MINOR);
                        }
                    }
                }
                else
                {
                    result.Description = string.Format(ERROR_BAD_RESULT, output);
                }
            }

            if (result.StateOK) result.Description = "- OK (version " + output + ")";

            return result;
        }

        

        /// <summary>
        /// Runs the command through cmd.exe /c in the application's base directory with no window,
        /// capturing both streams. Trailing CR and LF are trimmed, so "6.14.4\r\n" becomes
        /// "6.14.4". If starting or reading throws, error holds the message and output stays null.
        /// </summary>
        void run(string args, out string output, out string error)
        {
            error = output = null;
            var psi = new ProcessStartInfo("cmd.exe", args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;
            psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;

            var proc = new Process();
            proc.StartInfo = psi;
            try
            {
                proc.Start();
                error = proc.StandardError.ReadToEnd();
                output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();

                output = output.TrimEnd('\r', '\n');
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

    }

    /// <summary>
    /// One tool's check: the component label, whether its version meets the minimum, and the text
    /// shown for it.
    /// </summary>
    public class WebVerificationResult
    {
        public string Component { get; set; }
        public bool StateOK { get; set; }
        public string Description { get; set; }

    }
}
