using System;

namespace Solnetra.Logging.JsonFormatters
{
    /// <summary>
    /// Apply this attribute to custom exceptions that declare additional properties
    /// to enable those properties to be included in the serilazed exception output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SafeForSerializationAttribute : Attribute
    {
    }
}
