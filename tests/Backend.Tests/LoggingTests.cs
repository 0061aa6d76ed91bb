/*
 * Tests the LoggerEx builder and its log4net writer. Settings made on the builder reach every
 * added implementation unless a per-implementation lambda overrides them, and every call goes to
 * the implementations in registration order even when one throws. StripSingleAggregateExceptions
 * unwraps nested single-inner aggregates, and JsonExceptionFormatter writes the type first and
 * only marked members. The log4net writer renders the formatted exception into the message, or
 * logs a warning and keeps the raw exception when formatting fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net.Appender;
using Solnetra.Backup.Common;
using Solnetra.Logging;
using Solnetra.Logging.JsonFormatters;
using Solnetra.Logging.log4net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Records each call as name:level:message in a list shared by all writers, so the list
        /// shows the order across writers; the writer named "throws" throws after recording.
        /// </summary>
        class Writer : ILoggerImplementation
        {
            public readonly List<string> Calls;
            public readonly string Name;
            public Writer(string name, List<string> calls) { Name = name; Calls = calls; }
            void Log(string level, LoggerBehaviour b, object m, Exception e = null)
            {
                Calls.Add($"{Name}:{level}:{m}");
                if (Name == "throws") throw new InvalidOperationException();
            }
            public void Debug(LoggerBehaviour b, object m) => Log("Debug", b, m);
            public void Debug(LoggerBehaviour b, object m, Exception e) => Log("Debug", b, m, e);
            public void Info(LoggerBehaviour b, object m) => Log("Info", b, m);
            public void Info(LoggerBehaviour b, object m, Exception e) => Log("Info", b, m, e);
            public void Warn(LoggerBehaviour b, object m) => Log("Warn", b, m);
            public void Warn(LoggerBehaviour b, object m, Exception e) => Log("Warn", b, m, e);
            public void Error(LoggerBehaviour b, object m) => Log("Error", b, m);
            public void Error(LoggerBehaviour b, object m, Exception e) => Log("Error", b, m, e);
            public void Fatal(LoggerBehaviour b, object m) => Log("Fatal", b, m);
            public void Fatal(LoggerBehaviour b, object m, Exception e) => Log("Fatal", b, m, e);
        }

        [Fact]
        public void LoggerEx_MergesBehavioursAndCallsEveryWriterInOrder()
        {
            var calls = new List<string>();
            // Both writers get the builder-level resolver and formatter, and the second writer's
            // lambda replaces only its formatter, so it still inherits the resolver.
            var logger = LoggerEx.GetBuilder()
                .StripSingleAggregateExceptions()
                .FormatExceptionsAsJson()
                .UseImplementation(new Writer("throws", calls))
                .UseImplementation(b => b.SetFormatter(null), new Writer("second", calls))
                .Build();

            logger.Error("boom", new Exception());
            logger.Info("hello");

            // The second writer still receives both messages although the first throws each time,
            // and every writer handles one call before the next call starts.
            Assert.Equal(new[] { "throws:Error:boom", "second:Error:boom", "throws:Info:hello", "second:Info:hello" }, calls);
            var first = logger.Implementations[0].Value;
            var second = logger.Implementations[1].Value;
            Assert.IsType<JsonExceptionFormatter>(first.Formatter);
            Assert.IsType<StripSingleAggregateExceptions>(first.Resolver);
            Assert.Null(second.Formatter);
            Assert.IsType<StripSingleAggregateExceptions>(second.Resolver);
        }

        [Fact]
        public void StripSingleAggregateExceptions_UnwrapsOnlySingleAggregates()
        {
            var inner = new ArgumentException("inner");
            var resolver = new StripSingleAggregateExceptions();
            // A chain of aggregates that each hold one inner exception unwraps down to that inner
            // exception, while an aggregate with two inners comes back unchanged.
            Assert.Same(inner, resolver.Resolve(new AggregateException(new AggregateException(inner))));
            var two = new AggregateException(inner, new Exception());
            Assert.Same(two, resolver.Resolve(two));
        }

        public class CustomException : Exception
        {
            /// <summary>
            /// Code carries the SafeForSerialization mark and appears in the JSON; Secret has no
            /// mark and is left out.
            /// </summary>
            [SafeForSerialization]
            public int Code => 42;
            public string Secret => "hidden";
            public CustomException() : base("custom") { }
        }

        [Fact]
        public void JsonExceptionFormatter_WritesTypeFirstAndWhitelistedMembersOnly()
        {
            var json = Newtonsoft.Json.Linq.JObject.Parse(new JsonExceptionFormatter().Format(new CustomException()));
            var names = json.Properties().Select(p => p.Name).ToList();
            // JObject keeps property order, so names[0] shows that the type entry is written
            // first.
            Assert.Equal("$ExceptionType", names[0]);
            Assert.Equal(typeof(CustomException).FullName, (string)json["$ExceptionType"]);
            Assert.Equal(42, (int)json["Code"]);
            Assert.Equal("custom", (string)json["Message"]);
            Assert.DoesNotContain("Secret", names);
            Assert.DoesNotContain("Data", names);
            Assert.DoesNotContain("HResult", names);
        }

        [Fact]
        public void Log4NetWriter_FormatsResolvedExceptionIntoMessage()
        {
            var memory = new MemoryAppender();
            var logger = LoggerEx.GetBuilder()
                .UseLog4Net(o => o.ConfigureByHand(() => memory)
                    .OverrideBehaviour(b => b.StripSingleAggregateExceptions().FormatExceptionsAsJson()))
                .Build();

            logger.Error("failed", new AggregateException(new InvalidOperationException("inner")));
            logger.Info("plain");

            var events = memory.GetEvents();
            Assert.Equal(2, events.Length);
            // With a formatter set, the unwrapped exception is written into the message text as
            // JSON, so the event carries no exception object.
            Assert.Null(events[0].ExceptionObject);
            var message = events[0].RenderedMessage;
            Assert.StartsWith("failed", message);
            Assert.Contains("\"$ExceptionType\": \"System.InvalidOperationException\"", message);
            // A call without an exception leaves its message unchanged.
            Assert.Equal("plain", events[1].RenderedMessage);
        }

        class ThrowingFormatter : IExceptionFormatter
        {
            public string Format(Exception exception) => throw new InvalidOperationException("cannot format");
        }

        [Fact]
        public void Log4NetWriter_FailingFormatterWarnsAndKeepsException()
        {
            var memory = new MemoryAppender();
            var logger = LoggerEx.GetBuilder()
                .SetFormatter(new ThrowingFormatter())
                .UseLog4Net(o => o.ConfigureByHand(() => memory))
                .Build();
            var exception = new Exception("original");

            // A throwing formatter makes the writer log a separate event first, holding the
            // formatter's exception, then the original message with the original exception
            // attached.
            logger.Fatal("failed", exception);

            var events = memory.GetEvents();
            Assert.Equal("Error when serializing exception.", events[0].RenderedMessage);
            Assert.Equal("cannot format", events[0].ExceptionObject.Message);
            Assert.Equal("failed", events[1].RenderedMessage);
            Assert.Same(exception, events[1].ExceptionObject);
        }
    }
}
