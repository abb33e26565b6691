/*
 * Tests the text ExceptionHandling builds by walking InnerException. Each cause goes on a new line
 * after "Caused by: ", indented one more tab per level. The full variant adds stack traces, and
 * the list overloads end each entry with a line break.
 */
using System;
using System.Collections.Generic;
using Departure;
using Xunit;

namespace Departure.Tests
{
    public class ExceptionHandlingTests
    {
        static readonly string NL = Environment.NewLine;

        static Exception Chain()
        {
            // Three levels, so the indent visibly grows from one tab to two.
            return new Exception("A", new InvalidOperationException("B", new ArgumentException("C")));
        }

        [Fact]
        public void ChainWithoutStackTraces()
        {
            Assert.Equal("A" + NL + "\tCaused by: B" + NL + "\t\tCaused by: C", ExceptionHandling.ConstructExceptionChainString(Chain()));
            // A null exception gives an empty string.
            Assert.Equal("", ExceptionHandling.ConstructExceptionChainString((Exception)null));
        }

        [Fact]
        public void ChainWithStackTraces()
        {
            Exception caught = null;
            try
            {
                // The exceptions are really thrown so that both carry stack traces.
                try { throw new ArgumentException("inner"); }
                catch (Exception ex) { throw new Exception("outer", ex); }
            }
            catch (Exception ex) { caught = ex; }

            string text = ExceptionHandling.ConstructFullExceptionChainString(caught);
            // Each exception's trace follows its message, and a blank line comes before its cause.
            // Passing true matches the default, and false drops the traces and the final break.
            Assert.Equal("outer" + NL + caught.StackTrace + NL + NL + "\tCaused by: inner" + NL + caught.InnerException.StackTrace + NL, text);
            Assert.Equal(text, ExceptionHandling.ConstructFullExceptionChainString(caught, true));
            Assert.Equal("outer" + NL + "\tCaused by: inner", ExceptionHandling.ConstructFullExceptionChainString(caught, false));
        }

        [Fact]
        public void ListOverloadsEndEachChainWithALineBreak()
        {
            List<Exception> list = new List<Exception> { new Exception("X"), null, Chain() };
            Assert.Equal("X" + NL + NL + "A" + NL + "\tCaused by: B" + NL + "\t\tCaused by: C" + NL, ExceptionHandling.ConstructExceptionChainString(list));
            // X was never thrown, so it has no stack trace, and the null entry still adds its own
            // breaks.
            Assert.Equal("X" + NL + NL + NL + NL, ExceptionHandling.ConstructFullExceptionChainString(new List<Exception> { new Exception("X"), null }));
        }
    }
}
