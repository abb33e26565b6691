/*
 * Turns an exception and its chain of inner exceptions into readable text, with or without stack
 * traces. Every public overload funnels into the ConstructFullExceptionChainString overload that
 * takes an exception, a StringBuilder and a flag. That overload writes the outer exception and
 * then hands its inner exception to BuildExceptionChain. BuildExceptionChain recurses down the
 * chain, adding one more tab of indent per level. The "Full" names include stack traces and the
 * ConstructExceptionChainString names leave them out; the collection overloads reuse one builder
 * for all chains.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Departure
{
    class ExceptionHandling 
    {
        /// <summary>
        /// Keeps its own message field and overrides Message with it, so the base Exception never
        /// receives the text; built with the parameterless constructor, Message returns null.
        /// </summary>
        public class NoDeparturesException : Exception
        {
            string message;
            
            public NoDeparturesException()
	        {

	        }

            public NoDeparturesException(string Message)
            {
                this.message = Message;
            }

            public override string Message
            {
                get { return message; }
            }
        }    
    
        public static string ConstructFullExceptionChainString(Exception ex)
        {
            var sb = new StringBuilder();
            ConstructFullExceptionChainString(ex, sb, true);
            return sb.ToString();
        }

        public static string ConstructExceptionChainString(Exception ex)
        {
            var sb = new StringBuilder();
            ConstructFullExceptionChainString(ex, sb, false);
            return sb.ToString();
        }

        public static string ConstructFullExceptionChainString(Exception ex, bool includeStackTrace)
        {
            var sb = new StringBuilder();
            ConstructFullExceptionChainString(ex, sb, includeStackTrace);
            return sb.ToString();
        }

        /// <summary>
        /// All chains go into one shared builder, each followed by a line break, so they come out
        /// one after another; a null entry adds only that line break.
        /// </summary>
        public static string ConstructFullExceptionChainString(IEnumerable<Exception> exs)
        {
            var sb = new StringBuilder();

            foreach (Exception ex in exs)
            {
                ConstructFullExceptionChainString(ex, sb, true);
                sb.AppendLine();
            }

            return sb.ToString();
        }

        public static string ConstructExceptionChainString(IEnumerable<Exception> exs)
        {
            var sb = new StringBuilder();

            foreach (Exception ex in exs)
            {
                ConstructFullExceptionChainString(ex, sb, false);
                sb.AppendLine();
            }

            return sb.ToString();
        }

        public static void ConstructFullExceptionChainString(Exception ex, StringBuilder sb)
        {
            ConstructFullExceptionChainString(ex,  sb, true);
        }

        public static void ConstructFullExceptionChainString(Exception ex, StringBuilder sb, bool includeStackTrace)
        {
            // A null exception appends nothing. The outer exception gets no prefix or indent, and
            // its inner exception starts the nested chain at depth 1.
            if (null != ex)
            {
                AppendExceptionDetails(ex, sb, includeStackTrace, 1);

                if (null != ex.InnerException)
                {
                    BuildExceptionChain(ex.InnerException, sb, 1, includeStackTrace);
                }
            }
        }

        /// <summary>
        /// Recurses once per inner exception. Example: A caused by B caused by C gives A, then a
        /// new line with one tab, "Caused by: " and B, then a new line with two tabs, "Caused by: "
        /// and C. Only the first line of each cause is indented; stack trace lines are not.
        /// </summary>
        private static void BuildExceptionChain(Exception ex, StringBuilder sb, int levelDeep, bool includeStackTrace)
        {
            sb.AppendLine();

            for (int i = 0; i < levelDeep; i++)
            {
                sb.AppendFormat("\t");
            }
            
            sb.Append("Caused by: ");

            AppendExceptionDetails(ex, sb, includeStackTrace, levelDeep);

            if (null != ex.InnerException)
            {
                BuildExceptionChain(ex.InnerException, sb, levelDeep + 1, includeStackTrace);
            }
        }

        private static void AppendExceptionDetails(Exception ex, StringBuilder sb, bool includeStackTrace, int curLevelDeep)
        {
            sb.Append(ex.Message);

            // With traces on, the trace goes on its own line and is followed by a line break, so
            // the next "Caused by" line starts after an empty line.
            if (includeStackTrace)
            {
                sb.AppendLine();
                sb.AppendLine(ex.StackTrace);
            }
        }    
    }
}
