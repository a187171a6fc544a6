/*
 * Runs one Amazon S3 operation per step invocation. It reads credentials and a service URL from
 * the step's resource settings and asks Operation which operation element the XML payload holds.
 * It then passes the payload to the matching S3Client method. The returned bytes go into the
 * "operationSuccess" user property as a blob, and "operationSuccessAmazonS3" gets a logical saying
 * whether a known operation was found. When an exception is caught, that flag is set false and the
 * error is rethrown as SDKException 8888.
 */
using System;
using System.Text;
using TorriMex.Integration.Sdk;
using TorriMex.Integration.Sdk.Db;
using Step = TorriMex.Integration.Sdk.Step;
using System.ComponentModel.Composition;
using XPI_SDK;
using System.Reflection;
using log4net;
using torrimex.amazons3.sdk;

/// <summary>
/// The MEF export lets composition find this class as an IStep implementation.
/// </summary>
[Export(typeof(Step.IStep))]
public class AmazonS3RuntimeStep : Step.IStep
{
    /// <summary>
    /// Set again on every invoke from the environment settings and used in the start log line.
    /// </summary>
    private string _projectName = "";
    private readonly static ILog logs3 = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public AmazonS3RuntimeStep()
    { }

    /// <summary>
    /// StepParams must actually be a GeneralParams, because its settings and resources are reached
    /// through casts.
    /// </summary>
    public void invoke(Step.StepGeneralParams StepParams)
    {
        // Filled by TryGetValue from the resource object below; only AccessKey, SecretKey and
        // aws_endpoint reach S3Client.
        string AccessKey = "";
        string SecretKey = "";
        string RegionCode = "";
        string enablerotation = "";
        string aws_endpoint = "";
        string username = "";

        byte[] PayloadResult = null;
        // The explicit cast expects PROJECT_NAME to hold a string value.
        _projectName = (String)((GeneralParams)StepParams).EnviromentSettings["PROJECT_NAME"];

        logs3.Info("Start AmazonS3_Runtime {" + _projectName + "}");

        UserProperty operationStatus = null;
        UserProperty operationStatusAmazonS3 = null;
        try
        {
            // The raw XML payload is used both to pick the operation and, unchanged, as the input
            // to the chosen S3Client method.
            byte[] Payload = StepParams.PayloadOBject;
            ((GeneralParams)StepParams).ResourceObject.TryGetValue("aws_access_key_id", out AccessKey);
            ((GeneralParams)StepParams).ResourceObject.TryGetValue("aws_secret_access_key", out SecretKey);
            ((GeneralParams)StepParams).ResourceObject.TryGetValue("aws_region", out RegionCode);
            ((GeneralParams)StepParams).ResourceObject.TryGetValue("enable_rotation", out enablerotation);
            ((GeneralParams)StepParams).ResourceObject.TryGetValue("aws_username", out username);
            ((GeneralParams)StepParams).ResourceObject.TryGetValue("aws_service_url", out aws_endpoint);

            // Both properties are fetched before dispatch so the result and the flag can be
            // written once the operation returns.
            operationStatus = StepParams.getUserProperty("operationSuccess");
            operationStatusAmazonS3 = StepParams.getUserProperty("operationSuccessAmazonS3");

            // Each test calls GetOperation again, which parses the payload again; the order of
            // tests does not change the outcome because GetOperation returns a single name.
            if (Operation.GetOperation(Payload) == "putFile") //putfile
            {
                PayloadResult = S3Client.PutFile(Payload, AccessKey, SecretKey, aws_endpoint);

            }
            else if (Operation.GetOperation(Payload) == "GetObject")
            {
                PayloadResult = S3Client.GetObject(Payload, AccessKey, SecretKey, aws_endpoint);

            }
            else if (Operation.GetOperation(Payload) == "ListingObjects")
            {
                PayloadResult = S3Client.ListingObjects(Payload, AccessKey, SecretKey, aws_endpoint);

            }
            else if (Operation.GetOperation(Payload) == "DeleteObjects")
            {
                // The "DeleteObjects" element maps to the S3Client method named DeletingObjects.
                PayloadResult = S3Client.DeletingObjects(Payload, AccessKey, SecretKey, aws_endpoint); //deleteobject
            }
            else if (Operation.GetOperation(Payload) == "UploadDirectory")
            {
                PayloadResult = S3Client.UploadDirectory(Payload, AccessKey, SecretKey, aws_endpoint);
            }
            else if (Operation.GetOperation(Payload) == "DownloadDirectory")
            {
                PayloadResult = S3Client.DownloadDirectory(Payload, AccessKey, SecretKey, aws_endpoint);
            }
            else if (Operation.GetOperation(Payload) == "CreateBucket")
            {
                PayloadResult = S3Client.CreateBucket(Payload, AccessKey, SecretKey, aws_endpoint);
            }
            else if (Operation.GetOperation(Payload) == "DeleteBucket")
            {
                PayloadResult = S3Client.DeleteBucket(Payload, AccessKey, SecretKey, aws_endpoint);
            }
            else if (Operation.GetOperation(Payload) == "")
            {
                // Unrecognised requests end with a false success flag.
                PayloadResult = Encoding.Unicode.GetBytes("Error - Operation not found !");
            }

            // For a payload with no known operation element, this blob holds the UTF-16 error text
            // rather than an S3 result.
            operationStatus.setBlob(PayloadResult);
            // A payload with a CreateBucket element sets true; a payload with none sets false,
            // although the blob above is still written.
            operationStatusAmazonS3.setLogical(Operation.GetOperation(Payload) != "");
        }
        catch (Exception e)
        {
            operationStatusAmazonS3.setLogical(false);
            // Only the message is carried into the SDKException; the original exception object is
            // not passed on.
            throw new SDKException(8888, e.Message);
        }

    }

}
