using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.Runtime;
using Amazon.S3;
using log4net.Appender;
using log4net.Config;
using TorriMex.Integration.UserComponents.Interfaces;
using Xunit;

namespace Enterprise.Tests.S3Component
{
    /// <summary>
    /// 002's resource check lists the buckets of the S3 stand-in (moto_server) that .ci/run starts
    /// at S3_SERVICE_URL.
    /// </summary>
    public class ValidateResourceTests
    {
        private class Resource : IReadOnlyResourceConfiguration
        {
            public Dictionary<string, string> Properties = new Dictionary<string, string>();
            public string ResourceName { get { return "S3"; } }
            public IEnumerable<string> GetPropertyKeys { get { return Properties.Keys; } }
            public string GetPropertyValue(string key) { string v; return Properties.TryGetValue(key, out v) ? v : null; }
        }

        [Fact]
        public void ValidateResource_ListsTheBucketsOfTheServiceUrl()
        {
            var serviceUrl = Environment.GetEnvironmentVariable("S3_SERVICE_URL");
            Assert.False(string.IsNullOrEmpty(serviceUrl), "S3_SERVICE_URL names no S3 stand-in");
            var resource = new Resource();
            resource.Properties["aws_access_key_id"] = "testing";
            resource.Properties["aws_secret_access_key"] = "testing";
            resource.Properties["aws_region"] = "";
            resource.Properties["aws_service_url"] = serviceUrl;
            using (var s3 = new AmazonS3Client(new BasicAWSCredentials("testing", "testing"), new AmazonS3Config { ServiceURL = serviceUrl, ForcePathStyle = true }))
            {
                s3.PutBucket("v" + Guid.NewGuid().ToString("N").Substring(0, 12));
                int buckets = s3.ListBuckets().Buckets.Count;
                var log = new MemoryAppender();
                BasicConfigurator.Configure(log);

                string errorMsg = null;
                // The result is shown in a WPF message box at the end; where WPF is missing (Mono)
                // showing it fails after the listing.
                var shown = Record.Exception(() => new AmazonS3Component().ValidateResource(resource, out errorMsg));

                Assert.True(shown == null || shown is FileNotFoundException || shown is TypeLoadException, shown?.ToString());
                Assert.Null(errorMsg);
                Assert.Contains(log.GetEvents(), e => e.RenderedMessage == "Amazon S3 Validation Result Number of buckets = " + buckets);
            }
        }
    }
}
