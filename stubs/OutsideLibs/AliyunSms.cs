// Stand-in for the Aliyun SMS SDK (Aliyun.Acs.Core and the Dysmsapi 2017-05-25 model): only the members
// the program calls. No message leaves the machine: each request is recorded as one line in
// <program folder>/sms.txt, and the answer is "OK" when PhoneNumbers, SignName and TemplateCode are set.
using System;
using System.IO;
using System.Text;

namespace Aliyun.Acs.Core
{
    public abstract class AcsResponse
    {
    }

    public abstract class AcsRequest<T> where T : AcsResponse
    {
        internal abstract T Answer();
    }

    public interface IAcsClient
    {
        T GetAcsResponse<T>(AcsRequest<T> request) where T : AcsResponse;
    }

    public class DefaultAcsClient : IAcsClient
    {
        /// <summary>
        /// The profile is ignored here; the real client signs requests with its keys and calls the
        /// service.
        /// </summary>
        public DefaultAcsClient(Profile.IClientProfile profile)
        {
        }

        public T GetAcsResponse<T>(AcsRequest<T> request) where T : AcsResponse
        {
            return request.Answer();
        }
    }
}

namespace Aliyun.Acs.Core.Profile
{
    public interface IClientProfile
    {
    }

    public class DefaultProfile : IClientProfile
    {
        public static DefaultProfile GetProfile(string regionId, string accessKeyId, string secret)
        {
            return new DefaultProfile();
        }

        /// <summary>
        /// Empty here; the real method registers the endpoint for later requests.
        /// </summary>
        public static void AddEndpoint(string endpointName, string regionId, string product, string domain)
        {
        }
    }
}

namespace Aliyun.Acs.Core.Exceptions
{
    public class ClientException : Exception
    {
        public ClientException(string message) : base(message)
        {
        }
    }

    public class ServerException : ClientException
    {
        public ServerException(string message) : base(message)
        {
        }
    }
}

namespace Aliyun.Acs.Core.Utils
{
    // 程序只有 using 这个命名空间，没有用到其中的类型
    internal static class Placeholder
    {
    }
}

namespace Aliyun.Acs.Dysmsapi.Model.V20170525
{
    using Aliyun.Acs.Core;

    public class SendSmsResponse : AcsResponse
    {
        public string Message { get; set; }
    }

    public class SendSmsRequest : AcsRequest<SendSmsResponse>
    {
        public string PhoneNumbers { get; set; }
        public string SignName { get; set; }
        public string TemplateCode { get; set; }
        public string TemplateParam { get; set; }
        public string OutId { get; set; }

        internal override SendSmsResponse Answer()
        {
            SendSmsResponse response = new SendSmsResponse();
            if (string.IsNullOrEmpty(PhoneNumbers)) response.Message = "PhoneNumbers is mandatory";
            else if (string.IsNullOrEmpty(SignName)) response.Message = "SignName is mandatory";
            else if (string.IsNullOrEmpty(TemplateCode)) response.Message = "TemplateCode is mandatory";
            else response.Message = "OK";

            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PhoneNumbers, SignName,
                TemplateCode, TemplateParam, OutId, response.Message) + Environment.NewLine;
            try
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sms.txt"), line, new UTF8Encoding(false));
            }
            catch (IOException e)
            {
                // 调用方只捕获 ServerException / ClientException
                throw new Aliyun.Acs.Core.Exceptions.ClientException(e.Message);
            }
            return response;
        }
    }
}
