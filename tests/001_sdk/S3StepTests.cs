using System;
using System.IO;
using System.Text;
using System.Xml;
using Amazon.Runtime;
using Amazon.S3;
using TorriMex.Integration.Sdk;
using Xunit;
using XPI_SDK;

namespace Enterprise.Tests.S3Step
{
    /// <summary>
    /// The S3 step against the local S3 stand-in (moto_server) that .ci/run starts; its address
    /// comes in S3_SERVICE_URL.
    /// </summary>
    public class S3StepTests
    {
        private static readonly string ServiceUrl = Environment.GetEnvironmentVariable("S3_SERVICE_URL");
        private readonly string bucket = "b" + Guid.NewGuid().ToString("N").Substring(0, 12);
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public S3StepTests()
        {
            Assert.False(string.IsNullOrEmpty(ServiceUrl), "S3_SERVICE_URL names no S3 stand-in");
            Directory.CreateDirectory(folder);
        }

        private static string Invoke(string operation, params string[] inputs)
        {
            byte[] result = InvokeBlob(operation, inputs);
            return (result.Length > 1 && result[1] == 0 ? Encoding.Unicode : Encoding.UTF8).GetString(result);
        }

        private static byte[] InvokeBlob(string operation, params string[] inputs)
        {
            var payload = new StringBuilder("<Request><" + operation + "><Input>");
            for (int i = 0; i < inputs.Length; i++)
                payload.Append("<I" + i + ">" + inputs[i] + "</I" + i + ">");
            payload.Append("</Input></" + operation + "></Request>");

            var stepParams = new GeneralParams { PayloadOBject = Encoding.UTF8.GetBytes(payload.ToString()) };
            stepParams.EnviromentSettings["PROJECT_NAME"] = "tests";
            stepParams.ResourceObject["aws_access_key_id"] = "testing";
            stepParams.ResourceObject["aws_secret_access_key"] = "testing";
            stepParams.ResourceObject["aws_service_url"] = ServiceUrl;

            new AmazonS3RuntimeStep().invoke(stepParams);

            Assert.True(stepParams.getUserProperty("operationSuccessAmazonS3").getLogical());
            return stepParams.getUserProperty("operationSuccess").getBlob();
        }

        private string PutFile(string key, string text)
        {
            string file = Path.Combine(folder, "in.txt");
            File.WriteAllText(file, text);
            return Invoke("putFile", "us-east-1", "", bucket, key, file, "None");
        }

        [Fact]
        public void CreateBucketThenDeleteBucket()
        {
            Assert.Contains("OK", Invoke("CreateBucket", "us-east-1", bucket));
            Assert.Contains("NoContent", Invoke("DeleteBucket", "us-east-1", bucket));
        }

        [Fact]
        public void PutFileThenGetObjectBringsTheContentBack()
        {
            Invoke("CreateBucket", "us-east-1", bucket);
            PutFile("a.txt", "content of a");
            string copy = Path.Combine(folder, "copy.txt");

            Invoke("GetObject", "us-east-1", bucket, "a.txt", copy);

            Assert.Equal("content of a", File.ReadAllText(copy));
        }

        [Fact]
        public void ListingObjectsThenDeleteObjects()
        {
            Invoke("CreateBucket", "us-east-1", bucket);
            PutFile("listed.txt", "x");
            Assert.Contains("<MESSAGE>listed.txt</MESSAGE>", Invoke("ListingObjects", "us-east-1", bucket));

            Invoke("DeleteObjects", "us-east-1", bucket, "listed.txt");

            Assert.DoesNotContain("listed.txt", Invoke("ListingObjects", "us-east-1", bucket));
        }

        [Fact]
        public void GetObjectListingObjectsAndDeleteObjectsAnswerXmlThatLoadsAsItDeclares()
        {
            Invoke("CreateBucket", "us-east-1", bucket);
            PutFile("a.txt", "x");
            byte[][] answers =
            {
                InvokeBlob("GetObject", "us-east-1", bucket, "a.txt", Path.Combine(folder, "copy.txt")),
                InvokeBlob("ListingObjects", "us-east-1", bucket),
                InvokeBlob("DeleteObjects", "us-east-1", bucket, "a.txt"),
            };

            foreach (byte[] answer in answers)
            {
                var document = new XmlDocument();
                using (var stream = new MemoryStream(answer))
                    document.Load(stream);
                Assert.Equal("ArrayOfAmazons3Response", document.DocumentElement.Name);
            }
        }

        [Fact]
        public void UploadDirectoryUnderAPrefixIsFoundOnDownload()
        {
            Invoke("CreateBucket", "us-east-1", bucket);
            string source = Directory.CreateDirectory(Path.Combine(folder, "up")).FullName;
            File.WriteAllText(Path.Combine(source, "one.txt"), "one");
            string target = Path.Combine(folder, "down");

            Invoke("UploadDirectory", "us-east-1", "", bucket, "backup", source, "None");
            Invoke("DownloadDirectory", "us-east-1", "", bucket, "backup", target, "None");

            Assert.Equal("one", File.ReadAllText(Path.Combine(target, "one.txt")));
        }

        [Fact]
        public void PutFileAndUploadDirectoryWithNoEncryptionStoreTheObjectsUnencrypted()
        {
            Invoke("CreateBucket", "us-east-1", bucket);
            PutFile("plain.txt", "x");
            string source = Directory.CreateDirectory(Path.Combine(folder, "up")).FullName;
            File.WriteAllText(Path.Combine(source, "one.txt"), "one");
            Invoke("UploadDirectory", "us-east-1", "", bucket, "backup", source, "None");

            using (var s3 = new AmazonS3Client(new BasicAWSCredentials("testing", "testing"), new AmazonS3Config { ServiceURL = ServiceUrl, ForcePathStyle = true }))
            {
                Assert.True(string.IsNullOrEmpty(s3.GetObjectMetadata(bucket, "plain.txt").ServerSideEncryptionMethod));
                Assert.True(string.IsNullOrEmpty(s3.GetObjectMetadata(bucket, "backup/one.txt").ServerSideEncryptionMethod));
            }
        }

        [Fact]
        public void ARequestWithNoKnownOperationEndsWithAFalseFlag()
        {
            var stepParams = new GeneralParams { PayloadOBject = Encoding.UTF8.GetBytes("<Request><RenameObject/></Request>") };
            stepParams.EnviromentSettings["PROJECT_NAME"] = "tests";

            new AmazonS3RuntimeStep().invoke(stepParams);

            Assert.False(stepParams.getUserProperty("operationSuccessAmazonS3").getLogical());
        }

        [Fact]
        public void AFailingCallComesBackAsSDKException()
        {
            var e = Assert.Throws<SDKException>(() => Invoke("GetObject", "us-east-1", bucket, "none.txt", Path.Combine(folder, "x")));
            Assert.Equal(8888, e.Code);
        }
    }
}
