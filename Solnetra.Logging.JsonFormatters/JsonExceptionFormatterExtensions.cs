/*
 * Lets either logger builder take the JSON exception formatter in one fluent call; each overload
 * passes a new JsonExceptionFormatter to SetFormatter and returns the same builder for chaining.
 */
namespace Solnetra.Logging.JsonFormatters
{
    public static class JsonExceptionFormatterExtensions
    {
        public static ILoggerBehaviourBuilder FormatExceptionsAsJson(this ILoggerBehaviourBuilder builder)
        {
            builder.SetFormatter(new JsonExceptionFormatter());
            return builder;
        }

        public static ILoggerBuilder FormatExceptionsAsJson(this ILoggerBuilder builder)
        {
            builder.SetFormatter(new JsonExceptionFormatter());
            return builder;
        }
    }
}
