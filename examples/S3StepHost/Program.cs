using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Text;
using TorriMex.Integration.Sdk;
using XPI_SDK;
using Step = TorriMex.Integration.Sdk.Step;

namespace S3StepHost
{
    /// <summary>
    /// Does the integration runtime's part for the S3 step: finds the step through MEF in a
    /// folder, hands it a payload and the resource settings, and prints what it returns.
    /// Usage: S3StepHost stepFolder payload.xml serviceUrl
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: S3StepHost stepFolder payload.xml serviceUrl");
                return 2;
            }

            using (var container = new CompositionContainer(new DirectoryCatalog(Path.GetFullPath(args[0]))))
            {
                Step.IStep step = container.GetExportedValue<Step.IStep>();

                var stepParams = new GeneralParams { PayloadOBject = File.ReadAllBytes(args[1]) };
                stepParams.EnviromentSettings["PROJECT_NAME"] = "S3StepHost";
                stepParams.ResourceObject["aws_access_key_id"] = "testing";
                stepParams.ResourceObject["aws_secret_access_key"] = "testing";
                stepParams.ResourceObject["aws_region"] = "us-east-1";
                stepParams.ResourceObject["aws_service_url"] = args[2];

                try
                {
                    step.invoke(stepParams);
                }
                catch (SDKException e)
                {
                    Console.WriteLine("SDKException " + e.Code + ": " + e.Message);
                    return 1;
                }

                byte[] result = stepParams.getUserProperty("operationSuccess").getBlob();
                // The step answers in UTF-8; a request with no known operation, in UTF-16.
                Encoding encoding = result.Length > 1 && result[1] == 0 ? Encoding.Unicode : Encoding.UTF8;
                Console.WriteLine(encoding.GetString(result));
                return 0;
            }
        }
    }
}
