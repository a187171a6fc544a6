using Amazon.S3;
using Amazon.S3.Model;
using System;
using System.Linq;
using System.Text;
using Amazon.S3.Transfer;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Amazon.Runtime;
using System.Runtime.CompilerServices;
using Amazon;
using log4net;
using System.Reflection;

namespace torrimex.amazons3.sdk
{
    public partial class S3Client
    {
        public S3Client() { }
       
        private static readonly log4net.ILog logs3 = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static AmazonS3Client getS3Instance(string pRegion, string pAccessKey, string pAccessSecretKey, string pServiceURL)
        {
            logs3.Info("AmazonS3 Runtime getS3Instance");

            var awsCredentials = new BasicAWSCredentials(pAccessKey, pAccessSecretKey);
            var s3config = new AmazonS3Config
            {
                ServiceURL = pServiceURL,
                UseHttp = true,
                ForcePathStyle = true,
                ProxyHost = null,
                ProxyPort = 0,
            };
            if (string.IsNullOrEmpty(pServiceURL) && !string.IsNullOrEmpty(pRegion))
                s3config.RegionEndpoint = RegionEndpoint.GetBySystemName(pRegion);
            return new AmazonS3Client(awsCredentials, s3config);
        }



        #region Methods and Operations within S3 

        /*  PutFile
         *  Upload a file. 
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a PutObjectRequest to be performed against S3
         *  The response is filled with the item number and the ETag of the Put. We need these in order to build the output node. 
         */
        public static byte[] PutFile(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)

        {
            byte[] llResponseByte = null;

            logs3.Info("AmazonS3 PutFile");

            XmlDocument oXmldocpaylod = new XmlDocument();
            string loResponse = "";
           
            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);
           
            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            // 1-We declare the new object to be written as the response in the operation output.
            // 2-We declare all the input variables that are going to be used for S3
            string pRegion = "";
            string pBucketName = "";
            string pKeyName = "";
            string pAmazonKMSManaged = "";
            string pKeyId_AmazonKMS = "";

            //Response Object is the object that is going to be returned as the application output.
            Responses ReponseObject = new Responses();

            //Iteration Xml
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                // Here we assign value to the input variables
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pKeyId_AmazonKMS = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(2).InnerText.Trim();
                pAmazonKMSManaged = xml_Input[i].ChildNodes.Item(5).InnerText.Trim();
                pKeyName = xml_Input[i].ChildNodes.Item(3).InnerText.Trim(); //Key Name in S3
                var FilePath = xml_Input[i].ChildNodes.Item(4).InnerText.Trim();

                switch (pAmazonKMSManaged) //Store by means Amazon KMS (Key Management Service)
                {
                    case "None":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.None;
                        break;
                    case "AWSKMS":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.AWSKMS;
                        break;
                    case "AES256":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.AES256;
                        break;
                    default:
                        pAmazonKMSManaged = ServerSideEncryptionMethod.None;
                        break;

                }

                if (pAmazonKMSManaged == ServerSideEncryptionMethod.AWSKMS) //When store by Amazon KMS
                {
                    pAmazonKMSManaged = ServerSideEncryptionMethod.AWSKMS;
                   
                }
                else if (pAmazonKMSManaged != ServerSideEncryptionMethod.None) //When store by AES256; None stores unencrypted
                {
                    pAmazonKMSManaged = ServerSideEncryptionMethod.AES256;
                }
               
                // Here I get the instance of client S3 with the params. 
                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);

                // This the PUT request. The idea is constucting the object and then telling to S3 :"Upload this please!".
                var putRequest = new PutObjectRequest
                {                   
                    FilePath = FilePath,
                    BucketName = pBucketName,
                    Key = pKeyName,
                    ServerSideEncryptionMethod = pAmazonKMSManaged,
                    ServerSideEncryptionKeyManagementServiceKeyId = pKeyId_AmazonKMS
                };

                // Here we get the response after the Put Operation has been carried out successfully. This will be used to obtain the ID and the Message. This is how we are going to build
                // the output in the adapter
                var putResponse = oS3Client.PutObject(putRequest);

                // Here we add a new Response within the object created during this S3 client operation
                ReponseObject.Add(new Amazons3Response { ID = ((i + 1)).ToString(), MESSAGE = (putResponse.ETag.Replace("\"", "")) });
            }

            // In this block of code we serialize the response object in an Xml output .
            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);

            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        /*  GetObject
         *  Retrieve the content of an actual object within S3. 
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a GetObjectRequest to be performed against S3
         * 
         *  "the object content is returned through a .NET Stream" , therefore we have to store this in actual disk.
         */
        public static byte[] GetObject(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {
            byte[] llResponseByte = null;

            XmlDocument oXmldocpaylod = new XmlDocument();

            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);

            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            string pRegion = "";
            string pBucketName = "";
            string pKeyName = "";

            // This is the location for Output File from Amazon S3, on the local machine where the operation is running.
            string pOutFile = "";
            // ---------------------------------------------------------------------------- 

            string loResponse = "";

            //New system.object as response
            Responses ReponseObject = new Responses();
          

            //Iteration over XML
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();
                pKeyName = xml_Input[i].ChildNodes.Item(2).InnerText.Trim();
                pOutFile = xml_Input[i].ChildNodes.Item(3).InnerText.Trim();

                // Here I get the instance of client S3 with the params.

                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);


                // This the GET request. The idea is constucting the object and then telling to S3 :"Get this please!".
                var GetRequest = new GetObjectRequest
                {
                    BucketName = pBucketName,
                    Key = pKeyName,
                };

                // Here we get the response after the Get Operation has been carried out successfully. This will be used to obtain the output as a file.
                var getResponse = oS3Client.GetObject(GetRequest);

                // Here I write the stream to load it into a file
                getResponse.WriteResponseStreamToFile(pOutFile);
                //---------------------------------------------------------------------------------

                // Here we add a new Response within the object created during this S3 client operation
                ReponseObject.Add(new Amazons3Response { ID = ((i + 1)).ToString(), MESSAGE = (pOutFile) });
            }
            // In this block of code we serialize the response object in an Xml output .
            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);

            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        /*  ListingObjects
         *  Retriving the object of the requested bucket
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a ListingObjectsRequest to be performed against S3
         *  
         *  A very imporant part of this operation is "trucated": if the flag is set to true then there are more elements than 
         *  one page holds and the process of listing has not finished, therefore we have a DO WHILE to bring 
         *  all the pages. 
         *  
         *   We have to define the number of objects that one page is going to contain.
         *   The detail of each object is brought
         */
        public static byte[] ListingObjects(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {
            byte[] llResponseByte = null;

            XmlDocument oXmldocpaylod = new XmlDocument();
           
            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);
           
            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            string pRegion = "";
            string pBucketName = "";
            string loResponse = "";


            //New system.object as response
            Responses ReponseObject = new Responses();

            //Iteration over the xml
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();

                ListObjectsRequest ListBucketReq = new ListObjectsRequest
                {
                    BucketName = pBucketName,
                    MaxKeys = 10,
                };
                //IMPORTANT : To define the number of objects that one page is going to contain

                ListObjectsResponse ListBucketResp;
                //DO WHILE IMPORTANT : As I expressed before this loop is for the case where the operation is going to return an "trucated" result.
                do
                {
                    int itemID = 0;
                    //Here I get the instance of client S3.

                    AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);

                    //Ejecución de la operacion mediante el cliente generado y el objeto ListObjectsRequest declarado anteriormente.
                    ListBucketResp = oS3Client.ListObjects(ListBucketReq);

                    //Iteration over the response of the objects
                    foreach (var objeto in ListBucketResp.S3Objects)
                    {
                        itemID = itemID + 1;
                        ReponseObject.Add(new Amazons3Response
                        {
                            ID = itemID.ToString(),
                            MESSAGE = objeto.Key,
                            STORAGE = objeto.StorageClass,
                            ETAG = objeto.ETag,
                            LASTMODIFIEDDATE = objeto.LastModified.ToString(),
                            SIZE = objeto.Size.ToString(),
                            OWNERID = objeto.Owner.Id
                        });

                    }

                    // The next page starts after the last key of this page
                    if (ListBucketResp.IsTruncated && ListBucketResp.S3Objects.Count > 0)
                        ListBucketReq.Marker = string.IsNullOrEmpty(ListBucketResp.NextMarker) ? ListBucketResp.S3Objects[ListBucketResp.S3Objects.Count - 1].Key : ListBucketResp.NextMarker;
                }
                while (ListBucketResp.IsTruncated);

            }

            // In this block of code we serialize the response object in an Xml output .
            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);

            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        /*  DeletingObjects
         *  Delete Objects within Amazon S3
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a DeleteObjectRequest to be performed against S3
         *  
         *  We deal with two possibilities : versioned bucket & non-versioned bucket. When the bucket is versioned we need to define the object version to be deleted.
        */
        public static byte[] DeletingObjects(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {
            byte[] llResponseByte = null;

            XmlDocument oXmldocpaylod = new XmlDocument();
            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);
            
            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            string pRegion = "";
            string pBucketName = "";
            string pKeyName = "";

            // Out Parameters
            string loResponse = "";
            int itemID = 1;
            //New system.object as response
            Responses ReponseObject = new Responses();
          

            //Iteration over the xml
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();
                pKeyName = xml_Input[i].ChildNodes.Item(2).InnerText.Trim(); //Key Name in S3

                #region Check on the node if there is a bucket versioned
                // The optional VersionId of the current item is looked up from the document root.

                XmlElement oXmlRoot = oXmldocpaylod.DocumentElement;
                
                XmlNode pVersionIdInSystem = oXmlRoot.SelectSingleNode("//DeleteObjects[" + itemID + "]/Input/VersionId");

                DeleteObjectRequest itemrequest = null;
                if (pVersionIdInSystem != null)
                {
                    //Delete versioned Item  
                    itemrequest = new DeleteObjectRequest
                    {
                        BucketName = pBucketName,
                        Key = pKeyName,
                        VersionId=pVersionIdInSystem.InnerText,
                    };
                }
                else
                {
                    //Delete not versioned
                    itemrequest = new DeleteObjectRequest
                    {
                        BucketName = pBucketName,
                        Key = pKeyName,
                    };
                }
                #endregion

                // After checking versioned , we execute the operation against S3.     
                DeleteObjectResponse itemresponse;
                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);
               // Here we get the response after the Delete Operation has been carried out successfully.
                itemresponse= oS3Client.DeleteObject(itemrequest);
        
               
          
                // In this block of code we add a new element within the object response.
                ReponseObject.Add(new Amazons3Response { 
                    ID = ((i + 1)).ToString(),
                    MESSAGE = "File deleted successfully : Reqid ="+itemresponse.ResponseMetadata.RequestId
                });
             
                itemID = itemID + 1;
            }

            // In this block of code we serialize the response object in an Xml output .
            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);

            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        /*  UploadDirectory
         *  Upload a directory as folder. A TransferUtilityConfig is built for the multipart transfer.
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create an UploadDirectoryRequest with all the configuration
         *  to be performed against S3
         * 
         */
        public static byte[] UploadDirectory(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {
            byte[] llResponseByte = null;

            XmlDocument oXmldocpaylod = new XmlDocument();
            string loResponse = "";

            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);
           
            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            // Here I declare the variables with the input parameters
            string pRegion = "";
            string pBucketName = "";
            string pKeyName = "";
            string pAmazonKMSManaged = "";
            string pKeyId_AmazonKMS = "";
            string pDirectoryPath = "";

            //Response Object is the object that is going to be returned as the application output.
            Responses ReponseObject = new Responses();

            //Iteration xml
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                // Here we assign value to the input variables
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pKeyId_AmazonKMS = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(2).InnerText.Trim();
                pAmazonKMSManaged = xml_Input[i].ChildNodes.Item(5).InnerText.Trim();
                pKeyName = xml_Input[i].ChildNodes.Item(3).InnerText.Trim(); //Key Name in S3
                pDirectoryPath = xml_Input[i].ChildNodes.Item(4).InnerText.Trim();


                switch (pAmazonKMSManaged) //Store by means Amazon KMS (Key Management Service)
                {
                    case "None":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.None;
                        break;
                    case "AWSKMS":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.AWSKMS;
                        break;
                    case "AES256":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.AES256;
                        break;
                    default:
                        pAmazonKMSManaged = ServerSideEncryptionMethod.None;
                        break;

                }

                if (pAmazonKMSManaged == ServerSideEncryptionMethod.AWSKMS) //When store by Amazon KMS
                {
                    pAmazonKMSManaged = ServerSideEncryptionMethod.AWSKMS;

                }
                else if (pAmazonKMSManaged != ServerSideEncryptionMethod.None) //When store by AES256; None stores unencrypted
                {
                    pAmazonKMSManaged = ServerSideEncryptionMethod.AES256;
                }

                //part of multipart upload
                var stUtilityConfig = new TransferUtilityConfig();
                stUtilityConfig.ConcurrentServiceRequests = 10;
                stUtilityConfig.MinSizeBeforePartUpload = 16777216;
                stUtilityConfig.ConcurrentServiceRequests = 10;
              

                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);

               
                var pDirectoryputRequest = new TransferUtilityUploadDirectoryRequest
                {
                    BucketName = pBucketName,
                    Directory = pDirectoryPath,
                    KeyPrefix = pKeyName,
                    ServerSideEncryptionKeyManagementServiceKeyId= pKeyId_AmazonKMS,
                    ServerSideEncryptionMethod= pAmazonKMSManaged,
                };
                TransferUtility oTransferUtility = new TransferUtility(oS3Client);
               
                oTransferUtility.UploadDirectory(pDirectoryputRequest);
                // ---------------------------------------------------------------------------------

                ReponseObject.Add(new Amazons3Response { ID = ((i + 1)).ToString(), MESSAGE = (pDirectoryPath + " : uploaded successfully") });
            }

            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);
            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------


        /*  DownloadDirectory
         *  Download a directory as folder . First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a DownloadDirectoryRequest with all the configuration,
         *  to be performed against S3.
         */
        public static byte[] DownloadDirectory(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {

            byte[] llResponseByte = null;

            XmlDocument oXmldocpaylod = new XmlDocument();
           
            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);

            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################
           
            // Here I declare the variables with the input parameters
            string pRegion = "";
            string pBucketName = "";
            string pAmazonKMSManaged = "";
            string pKeyId_AmazonKMS = "";
            string pDirectorySource = "";
            string pDirectoryTarget = "";
            string loResponse = "";

            //Response Object is the object that is going to be returned as the application output.
            Responses ReponseObject = new Responses();
           
           
            //Iteration FOR
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                // Here we assign value to the input variables
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pKeyId_AmazonKMS = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(2).InnerText.Trim();
                pAmazonKMSManaged = xml_Input[i].ChildNodes.Item(5).InnerText.Trim();
                pDirectorySource = xml_Input[i].ChildNodes.Item(3).InnerText.Trim(); 
                pDirectoryTarget = xml_Input[i].ChildNodes.Item(4).InnerText.Trim();
                // ---------------------------------------------------

                switch (pAmazonKMSManaged) //Store by means Amazon KMS (Key Management Service)
                {
                    case "None":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.None;
                        break;
                    case "AWSKMS":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.AWSKMS;
                        break;
                    case "AES256":
                        pAmazonKMSManaged = ServerSideEncryptionMethod.AES256;
                        break;
                    default:
                        pAmazonKMSManaged = ServerSideEncryptionMethod.None;
                        break;

                }

                if (pAmazonKMSManaged == "" | pAmazonKMSManaged == ServerSideEncryptionMethod.AWSKMS) //When store by Amazon KMS
                {
                    pAmazonKMSManaged = ServerSideEncryptionMethod.AWSKMS;

                }
                else
                {
                    pAmazonKMSManaged = ServerSideEncryptionMethod.AES256;
                }

                //part of multipart upload
                var stUtilityConfig = new TransferUtilityConfig();
                stUtilityConfig.ConcurrentServiceRequests = 10;
                stUtilityConfig.MinSizeBeforePartUpload = 16777216;
                stUtilityConfig.ConcurrentServiceRequests = 10;


                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);


                var pDirectoryputRequest = new TransferUtilityDownloadDirectoryRequest
                {
                    BucketName = pBucketName,
                    S3Directory = pDirectorySource,
                    LocalDirectory = pDirectoryTarget
                };
                TransferUtility oTransferUtility = new TransferUtility(oS3Client);

                oTransferUtility.DownloadDirectory(pDirectoryputRequest);
                // ---------------------------------------------------------------------------------

                ReponseObject.Add(new Amazons3Response { ID = ((i + 1)).ToString(), MESSAGE = ("Files Successfully Downloaded at : " + pDirectoryTarget) });
            }

            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);
            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        /*  CreateBucket
         *  Create a Bucket here
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a PutBucketRequest to be performed against S3
         *  
        */
        public static byte[] CreateBucket(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {
            byte[] llResponseByte = null;

            logs3.Info("AmazonS3 Create Bucket");

            XmlDocument oXmldocpaylod = new XmlDocument();
            string loResponse = "";

            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);
            
            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            // 1-We declare the new object to be written as the response in the operation output.
            // 2-We declare all the input variables that are going to be used for S3
            string pRegion = "";
            string pBucketName = "";

            //Response Object is the object that is going to be returned as the application output.
            Responses ReponseObject = new Responses();


                //Iteration Xml
                for (int i = 0; i <= (xml_Input.Count - 1); i++)
                {
                // Here we assign value to the input variables
                pRegion= xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();


                // Here I get the instance of client S3 with the params. 
                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);

                // This the PUT request. The idea is constucting the object and then telling to S3 :"Create this please!".

                var putRequest = new PutBucketRequest
                {
                    BucketRegionName=pRegion,
                    BucketName = pBucketName,
                    UseClientRegion = true
                };
                                
                // Here we get the response after the Put Operation has been carried out successfully. This will be used to obtain the ID and the Message. This is how we are going to build
                // the output in the adapter
                var putResponse = oS3Client.PutBucket(putRequest);

                // Here we add a new Response within the object created during this S3 client operation
                ReponseObject.Add(new Amazons3Response { ID = ((i + 1)).ToString(), MESSAGE = (putResponse.HttpStatusCode.ToString()) });
            }

            // In this block of code we serialize the response object in an Xml output .
            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);

            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        /*  DeleteBucket
         *  Delete a Bucket here
         *  First we load the xml with the request inputs 
         *  Then we read the xml looking from <Input>*</Input> Nodes and we create a DeleteBucketRequest to be performed against S3
         *  
        */
        public static byte[] DeleteBucket(byte[] payload, string pKeyId, string pSecretKeyId, string pServiceURL)
        {
            byte[] llResponseByte = null;

            logs3.Info("AmazonS3 Delete Bucket");

            XmlDocument oXmldocpaylod = new XmlDocument();
            string loResponse = "";

            // Here I load the xml within the operation
            using (var inputStream = new MemoryStream(payload))
                oXmldocpaylod.Load(inputStream);
          
            XmlNodeList xml_Input = oXmldocpaylod.GetElementsByTagName("Input");
            // ####################################

            // 1-We declare the new object to be written as the response in the operation output.
            // 2-We declare all the input variables that are going to be used for S3
            string pRegion = "";
            string pBucketName = "";

            //Response Object is the object that is going to be returned as the application output.
            Responses ReponseObject = new Responses();



            //Iteration Xml
            for (int i = 0; i <= (xml_Input.Count - 1); i++)
            {
                // Here we assign value to the input variables
                pRegion = xml_Input[i].ChildNodes.Item(0).InnerText.Trim();
                pBucketName = xml_Input[i].ChildNodes.Item(1).InnerText.Trim();


                // Here I get the instance of client S3 with the params. 
                AmazonS3Client oS3Client = getS3Instance(pRegion, pKeyId, pSecretKeyId, pServiceURL);

                // This the DELETE request. The idea is constucting the object and then telling to S3 :"Delete this please!".

                var putRequest = new DeleteBucketRequest
                {
                    BucketRegion= pRegion,
                    BucketName = pBucketName,
                    UseClientRegion = true
                };

                // Here we get the response after the Delete Operation has been carried out successfully. This will be used to obtain the ID and the Message. This is how we are going to build
                // the output in the adapter
                var putResponse = oS3Client.DeleteBucket(putRequest);

                // Here we add a new Response within the object created during this S3 client operation
                ReponseObject.Add(new Amazons3Response { ID = ((i + 1)).ToString(), MESSAGE = (putResponse.HttpStatusCode.ToString()) });
            }

            // In this block of code we serialize the response object in an Xml output .
            XmlSerializer ResponseObj_xmlserializer = new XmlSerializer(ReponseObject.GetType());
            using (var sw = new Utf8StringWriter())
            {
                ResponseObj_xmlserializer.Serialize(sw, ReponseObject);
                loResponse = sw.ToString();
                sw.Close();
            }
            llResponseByte = System.Text.Encoding.UTF8.GetBytes(loResponse);

            return llResponseByte;
        }
        //------------------------------------------------------------------------------------------------

        #endregion


        // StringWriter that reports UTF-8, so the serialized XML declares that encoding.
        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }
    }
}
