/*
 * Serializes exceptions to JSON through a restricted set of properties: each exception type gets
 * an object contract, a leading $ExceptionType entry, and only whitelisted or
 * SafeForSerialization-marked members. Members declared on non-exception types pass through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Solnetra.Logging.JsonFormatters
{
    public class ExceptionContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Keys are matched against a member's declaring type, so a subclass's members are checked
        /// against the names of every listed base type as well as its own entry.
        /// </summary>
        private static readonly Dictionary<Type, string[]> Whitelist = new Dictionary<Type, string[]>
        {
            {typeof (Exception), new[] {"Message", "InnerException", "StackTrace"}},
            {typeof(AggregateException), new[]{"InnerExceptions"}},
            {typeof(ArgumentException), new[]{"ParamName"}},
            {typeof(ArgumentOutOfRangeException), new[]{"ActualValue"}},
            {typeof(BadImageFormatException), new[]{"FileName"}},
            {typeof(DllNotFoundException), new[]{"TypeName"}},
            {typeof(System.Runtime.InteropServices.ExternalException), new[]{"ErrorCode"}},
            {typeof(System.IO.FileLoadException), new[]{"FileName"}},
            {typeof(System.IO.FileNotFoundException), new[]{"FileName"}},
            {typeof(ObjectDisposedException), new[]{"ObjectName"}},
            {typeof(TypeLoadException), new[]{"TypeName"}}
        };

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var props = base.CreateProperties(type, memberSerialization);

            if (typeof(Exception).IsAssignableFrom(type))
            {
                // Inserted at index 0 so the type name comes first; its value comes from the
                // runtime exception, not from a declared member.
                props.Insert(0, new JsonProperty
                {
                    PropertyType = typeof (string),
                    PropertyName = "$ExceptionType",
                    Readable = true,
                    Writable = false,
                    ValueProvider = new ExceptionTypeValueProvider()
                });
            }

            return props;
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            // Exception types always get an object contract, so the per-member filtering in
            // CreateProperty governs their output.
            return !typeof (Exception).IsAssignableFrom(objectType)
                ? base.CreateContract(objectType)
                : CreateObjectContract(objectType);
        }

        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            if(member.GetCustomAttributes(typeof(SafeForSerializationAttribute), inherit: true).Any())
                return base.CreateProperty(member, memberSerialization);

            // For example, ActualValue declared on ArgumentOutOfRangeException matches three keys,
            // allowing Message, InnerException, StackTrace, ParamName and ActualValue; Data
            // declared on Exception matches only the first key and gets null.
            var whitelistedTypes = Whitelist.Where(x => x.Key.IsAssignableFrom(member.DeclaringType)).ToArray();
                
            if (whitelistedTypes.Length == 0)
                return base.CreateProperty(member, memberSerialization);

            var whitelistedProperties = whitelistedTypes.SelectMany(x => x.Value).ToArray();

            return whitelistedProperties.Any(x => x == member.Name)
                    ? base.CreateProperty(member, memberSerialization)
                    : null;
        }
    }
}
