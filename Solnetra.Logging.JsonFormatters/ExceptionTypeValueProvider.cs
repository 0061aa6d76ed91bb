/*
 * Supplies the read-only $ExceptionType value: the full name of the target's runtime type, or null
 * when the target isn't an exception; setting a value is not supported.
 */
using System;
using Newtonsoft.Json.Serialization;

namespace Solnetra.Logging.JsonFormatters
{
    public class ExceptionTypeValueProvider : IValueProvider
    {
        public void SetValue(object target, object value)
        {
            throw new NotSupportedException();
        }

        public object GetValue(object target)
        {
            var exception = target as Exception;
            return exception == null
                ? null
                : exception.GetType().FullName;
        }
    }
}
