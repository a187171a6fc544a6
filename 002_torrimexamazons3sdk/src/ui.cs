/*
 * Adds an Amazon S3 connector to the host as an exported IUserComponent. Configure shows a modal
 * StepView bound to a StepViewModel and commits its edits. ValidateResource builds an S3 client
 * from the resource's key, secret, region and service URL properties, then lists buckets to prove
 * the connection. GetSchema gives the host a fixed XML or flat-file schema description. Configure
 * stores the ISDKStudioUtils that the XML and JSON schema methods read, so it must run on an
 * instance before those methods are called.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using log4net;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Controls.Windows;
using Torrimex.iBolt.Common;
using TorriMex.Integration.UserComponents;
using TorriMex.Integration.UserComponents.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using System.Reflection;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Amazon.Runtime.Internal;
using torrimex.amazons3.sdk;

namespace torrimex.amazons3.sdk
{
    public enum OperationSuccessEnum
    {
        None,
        Variable
    };

    public enum OperationSuccessEnumAmazonS3
    {
        None,
        Variable
    };
}

/// <summary>
/// The MEF Export attribute lets a composition container find this class as an IUserComponent
/// implementation.
/// </summary>
[Export(typeof(IUserComponent))]
public class AmazonS3Component : IUserComponent
{
    private ISDKStudioUtils _utils;
    /// <summary>
    /// The logger is named after the declaring type, found through reflection on the current
    /// method.
    /// </summary>
    static readonly ILog logs3 = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// The client is static, so every instance shares it, and each ValidateResource run that
    /// reaches client creation replaces it.
    /// </summary>
    static IAmazonS3 client;
    /// <summary>
    /// Chooses GetSchema's branch: while it stays false, the XML schema is returned.
    /// </summary>
    bool useFlatFileSchema = false;

    /// <summary>
    /// Each Configure call replaces this with a fresh view model over the passed StepData.
    /// </summary>
    StepViewModel stepViewModel = null;

    public object CreateDataObject()
    {
        // Each call returns a new StepData, which is the type Configure later casts dataObject to.
        return new StepData();
    }


    public bool? Configure(ref object dataObject, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData, object navigateTo ,out bool configurationChanged)
    {

            _utils = utils;
            logs3.Info(utils.GetSystemProperty("ProjectPath")); 
            // The cast throws InvalidCastException if dataObject is not a StepData.
            stepViewModel = new StepViewModel((StepData)dataObject, utils, resourceData);

            configurationChanged = false;
            StepView control = new StepView
            {
                DataContext = stepViewModel,
            };
        
            var container = new StepWindowContainer(control, null)
            {
                Owner = System.Windows.Application.Current.MainWindow,
            };

            var dialogResult = container.ShowDialog();
            // When the view reports OK, ShowDialog's own result is overridden with true. Any other
            // close result passes ShowDialog's value through unchanged, whether true, false or
            // null.
            if (control.CloseResult == DialogCloseResult.OK)
            {
                dialogResult = true;
                // Commit runs only when the view model reports a change, and only then is
                // configurationChanged raised. An OK with no edits returns true with
                // configurationChanged false.
                if (stepViewModel.DataWasChanged())
                {
                    stepViewModel.CommitChanges();
                    configurationChanged = true;
                }
            }
            return dialogResult;
    }

    public SchemaInfo GetSchema()
    {
        if (useFlatFileSchema)
            return GetFFSchemaConfiguration();
        else
            return GetXMLSchemaConfiguration();
    }

    public ICheckerResult Check(ref object data, IReadOnlyResourceConfiguration resourceData)
    {
        return null;
    }

    public bool ValidateResource(IReadOnlyResourceConfiguration resourceData, out string errorMsg)
    {
        errorMsg = null;

        // The value is declared outside the try so the success message after the catch blocks can
        // show it.
        string numOfBuckets = null;

        try
        {
            string aws_access_key_id = resourceData.GetPropertyValue("aws_access_key_id");
            string aws_secret_access_key = resourceData.GetPropertyValue("aws_secret_access_key");
            string aws_region = resourceData.GetPropertyValue("aws_region");
            string aws_service_url = resourceData.GetPropertyValue("aws_service_url");

            logs3.Info(resourceData.GetPropertyValue("aws_region"));
            //credential key
            AWSCredentials credentials = new BasicAWSCredentials(aws_access_key_id, aws_secret_access_key);
            logs3.Info("Amazon S3 Validation start");
            // ForcePathStyle puts the bucket name in the URL path instead of the host name.
            var amazonS3Config = new AmazonS3Config
            {
                ServiceURL = aws_service_url,
                ForcePathStyle = true,
                ProxyHost = null,
                ProxyPort = 0
            };

            // When a region is given and no custom service URL is set, the region is applied to
            // the config before the client is built.
            if (aws_region == "")
            {
                client = new AmazonS3Client(credentials, amazonS3Config);
            }
            else
            {
                if (string.IsNullOrEmpty(aws_service_url))
                    amazonS3Config.RegionEndpoint = RegionEndpoint.GetBySystemName(aws_region);
                client = new AmazonS3Client(credentials, amazonS3Config);
                // This logs the region even when a service URL was given and the region was not
                // applied to the config.
                logs3.Info("Region = " + RegionEndpoint.GetBySystemName(aws_region));
            }
            // This call is the actual connection test: bad credentials or an unreachable endpoint
            // throw here and land in the catch blocks below.
            ListBucketsResponse response = client.ListBuckets();
            numOfBuckets = response.Buckets.Count.ToString();

            logs3.Info("Amazon S3 Validation Result Number of buckets = " + numOfBuckets);
        }
        catch (AmazonS3Exception amazonS3Exception)
        {
            // The null check guards the Equals calls. Only these two error codes fill errorMsg,
            // without a dialog. Any other S3 error shows a dialog and is logged, but returns with
            // errorMsg still null.
            if (amazonS3Exception.ErrorCode != null && (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId")
                ||
                amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
            {
                errorMsg = amazonS3Exception.GetBaseException().Message;
            }
            else
            {
                Utils.ShowSuccessOrErrorMessage(string.Format("An Error occurred when listing buckets with the message '{0}'", amazonS3Exception.Message), MessageBoxImages.None);
                logs3.Error(string.Format("Amazon S3 An Error occurred when listing buckets with the message '{0}'",
                                amazonS3Exception.Message));
            }
            return false;
        }
        catch (Exception exception)
        {
            // Any non-S3 failure sets errorMsg from the innermost exception, shows it in a dialog
            // and logs it.
            errorMsg = exception.GetBaseException().Message;
            Utils.ShowSuccessOrErrorMessage(errorMsg, MessageBoxImages.None);
            logs3.Error("Amazon S3 Validation Error Message" + errorMsg);
            return false;
        }
        // Only success reaches this point; for example, three buckets give the message ending
        // "Buckets List = 3".
        Utils.ShowSuccessOrErrorMessage("Connection to Amazon S3 was established successfully - Buckets List = "
                              + numOfBuckets, MessageBoxImages.Information);
        errorMsg = null;
        return true;

    }

    /// <summary>
    /// Invoke a helper defined resource as passed from iBolt.
    /// </summary>
    /// <param name="helperId">The hepler Id as passed from iBolt</param>
    /// <param name="resourceData">The resource data can be cast to a suitable IResourceConfiguration instance for easy reading/writing of data</param>
    /// 

    public void InvokeResourceHelper(string helperId, IResourceConfiguration resourceData)
    {
        var resourcePropertyValue = resourceData.GetPropertyValue("ResourcePropertyName");
        // The same message is shown for every helperId.
        MessageBox.Show("Define your configuration dialogs and update the Resource if required");
    }


    /// <summary>
    /// This method is called only for SDK components!
    /// Return a platform schema definition
    /// </summary>
    /// <returns></returns>
    public SchemaInfo GetXMLSchemaConfiguration()
    {
        // _utils is assigned only in Configure, so this line throws NullReferenceException if
        // Configure has not run on this instance.
        logs3.Info(_utils.GetSystemProperty("ProjectPath"));
        var res = new XMLSchemaInfo
        {
            SchemaName = "XML_1",
            AlwayCreateNodes = true,
            AppendData = false,
            DataDestinationType = DataDestinationType.MSTR,
            Description = "AmazonS3 xml structure",
            RecursionDepth = 3,
            XMLEncoding = "Unicode(UTF-16)",
            XMLValidation = false,
            XSDSchemaFilePath = "%AddOnConnector%AmazonS3\\schema\\SDK.xsd",
        };
        return res as SchemaInfo;
    }

    /// <summary>
    /// This method is called only for SDK components!
    /// Return a platform schema definition
    /// </summary>
    /// <returns></returns>
    public SchemaInfo GetJSonSchemaConfiguration()
    {

        // This method reads _utils too, so it has the same dependence on Configure as the XML
        // schema method.
        var res = new JSonSchemaInfo
        {
            SchemaName = "JSON_Schema_Name",
            AlwayCreateNodes = true,
            Description = "MyTestJSon",
            JSonEncoding = "Ansi",
            JSonSchemaFilePath = _utils.GetSystemProperty("ConnectorPath") + "\\schema\\jsonSchema.json",
         };
        return res as SchemaInfo;
    }


    public SchemaInfo GetFFSchemaConfiguration()
    {

        // The schema is a comma-delimited file with a header line and eight fields. The suffix _A
        // marks Alpha fields, _D Date and _N Numeric, while ModifiedTime_T is also typed Date.
        var res = new FlatFileSchemaInfo
        {
            SchemaName = "FF_Schema_Name",
            CreateHeaderLine = true,
            DelimitedPositional = DelimitedPositionalType.Delimited,
            Delimiter = ",",
            Lines = new List<FlatFileRecordArguments>()
            {
                new FlatFileRecordArguments()
                {
                    Name = "FirstName_A",
                    Type = TorriMex.Integration.UserComponents.DataType.Alpha,
                    Picture = "20",
                    Lenght = 30
                },
                 new FlatFileRecordArguments()
                {
                    Name = "Last_Name_A",
                    Type = TorriMex.Integration.UserComponents.DataType.Alpha,
                    Picture = "20",
                    Lenght = 30
                },
                new FlatFileRecordArguments()
                {
                    Name = "BirthDay_D",
                    Type = TorriMex.Integration.UserComponents.DataType.Date,
                    Picture = "DD/MM/YYYY",
                    Lenght = 20
                },
                new FlatFileRecordArguments()
                {
                    Name = "Age_N",
                    Type = TorriMex.Integration.UserComponents.DataType.Numeric,
                    Picture = "3.1",
                    Lenght = 10
                },
                new FlatFileRecordArguments()
                {
                    Name = "PhoneNo_A",
                    Type = TorriMex.Integration.UserComponents.DataType.Alpha,
                    Picture = "30",
                    Lenght = 32
                },
                new FlatFileRecordArguments()
                {
                    Name = "eMail_A",
                    Type = TorriMex.Integration.UserComponents.DataType.Alpha,
                    Picture = "30",
                    Lenght = 32
                },
                new FlatFileRecordArguments()
                {
                    Name = "ModifiedDay_D",
                    Type = TorriMex.Integration.UserComponents.DataType.Date,
                    Picture = "YYYY/MM/DD",
                    Lenght = 20
                },
                new FlatFileRecordArguments()
                {
                    Name = "ModifiedTime_T",
                    Type = TorriMex.Integration.UserComponents.DataType.Date,
                    Picture = "HH:MM:SS",
                    Lenght = 20
                }
            }
        };
       // The concrete schema is returned through its SchemaInfo base, so GetSchema can return
       // either branch's result unchanged.
       return res as SchemaInfo;
    }


}
