/*
 * Turns an exception into indented JSON, building a new ExceptionContractResolver on each call so
 * only the type name and whitelisted members appear.
 */
using Newtonsoft.Json;

namespace Solnetra.Logging.JsonFormatters
{
    public class JsonExceptionFormatter : IExceptionFormatter
    {
        public string Format(System.Exception exception)
        {
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new ExceptionContractResolver(),
                Formatting = Formatting.Indented
            };
            return JsonConvert.SerializeObject(exception, serializerSettings);
        }
    }
}
