using System;
using System.IO;
using Amazon.IdentityManagement;
using Amazon.IdentityManagement.Model;

namespace torrimex.amazons3.sdk
{
    public partial class S3Client
    {
        #region IAM Function

        /* CreateAccessKey
         * Creates a new AccessKey for the given IAM user and writes it as the default profile
         * of the local AWS credentials file, keeping the previous file as credentials_old.
         */
        public static string[] CreateAccessKey(string pUsername)
        {
            AmazonIdentityManagementServiceClient IAMclient = new AmazonIdentityManagementServiceClient();

            AccessKey keys = IAMclient.CreateAccessKey(new CreateAccessKeyRequest { UserName = pUsername }).AccessKey;
            // Version1 , writing within the credentials file of the user by directly writing.
            string route = @"C:/Users/" + Environment.UserName + "/.aws/credentials_new";
            using (StreamWriter sw = File.CreateText(route))
            {
                sw.WriteLine("[default]");
                sw.WriteLine("aws_access_key_id=" + keys.AccessKeyId);
                sw.WriteLine("aws_secret_access_key=" + keys.SecretAccessKey);
            }

            File.Move(@"C:/Users/" + Environment.UserName + "/.aws/credentials", @"C:/Users/" + Environment.UserName + "/.aws/credentials_old");
            File.Move(@"C:/Users/" + Environment.UserName + "/.aws/credentials_new", @"C:/Users/" + Environment.UserName + "/.aws/credentials");


            return new[] { keys.AccessKeyId, keys.SecretAccessKey };
        }
 
       
       /*   UpdateKeyStatus
        *    Update the status of the keys for best security,
        *    We mark the access key as inactive (IMPORTANT, we mark as inactive, we do not delete it).
        */
        public static string UpdateKeyStatus(string pUserName, string pAccessKeyId )
        {
          
            UpdateAccessKeyResponse response;
            AmazonIdentityManagementServiceClient IAMclient = new AmazonIdentityManagementServiceClient();
            UpdateAccessKeyRequest UpdateKeyuRequest = new UpdateAccessKeyRequest()
            {
                UserName = pUserName,
                AccessKeyId = pAccessKeyId,
                Status = StatusType.Inactive
            };
            response = IAMclient.UpdateAccessKey(UpdateKeyuRequest);

            return response.HttpStatusCode.ToString();
        }

        /*   DeleteAccessKeys
         *   It permanently removes the given access key of the user from the AWS IAM service.
         */
        public static void DeleteAccessKeys(string pUsername, string pMyAccessKeyId)
        {
            AmazonIdentityManagementServiceClient IAMclient = new AmazonIdentityManagementServiceClient();
            IAMclient.DeleteAccessKey(new DeleteAccessKeyRequest { UserName = pUsername, AccessKeyId = pMyAccessKeyId });
        }

        #endregion
    }
}
