/*
 * Event argument types for a background worker. DoWorkEventArgs carries the input into the work,
 * takes back its Result and inherits a Cancel flag from CancelEventArgs. ProgressChangedEventArgs
 * carries a percentage and a caller object for progress reports. RunWorkerCompletedEventArgs
 * carries the final result, any error and whether the work was cancelled. Every field declared
 * here except the DoWorkEventArgs result is readonly, so those values are fixed at construction.
 */
using System.Windows.Forms;

namespace System.ComponentModel
{
    public class RunWorkerCompletedEventArgs : EventArgs
    {
        private readonly object mResult;
        private readonly bool mCancelled;
        private readonly Exception mError;

        public RunWorkerCompletedEventArgs(object aResult, Exception aError, bool aCancelled)
        {
            mResult = aResult;
            mError = aError;
            mCancelled = aCancelled;
        }

        public object Result
        {
            get { return mResult; }
        }

        public bool Cancelled
        {
            get { return mCancelled; }
        }

        public Exception Error
        {
            get { return mError; }
        }
    }

    public class ProgressChangedEventArgs : EventArgs
    {
        private readonly int mProgressPercent;
        private readonly object mUserState;

        public ProgressChangedEventArgs(int aProgressPercent, object aUserState)
        {
            mProgressPercent = aProgressPercent;
            mUserState = aUserState;
        }

        /// <summary>
        /// Stored exactly as given; nothing here limits it to the range 0 to 100.
        /// </summary>
        public int ProgressPercentage
        {
            get { return mProgressPercent; }
        }

        public object UserState
        {
            get { return mUserState; }
        }
    }

    public class DoWorkEventArgs : CancelEventArgs
    {
        private readonly object mArgument;
        /// <summary>
        /// Not readonly, so the work can set its result after the arguments are built.
        /// </summary>
        private object mResult;

        public DoWorkEventArgs(object aArgument)
        {
            mArgument = aArgument;
        }

        public object Argument
        {
            get { return mArgument; }
        }

        public object Result
        {
            get { return mResult; }
            set { mResult = value; }
        }
    }
}
