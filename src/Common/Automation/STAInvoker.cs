using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Runs automation calls on the interface thread: the thread that created this invoker, through
    /// the <see cref="SynchronizationContext"/> that thread had then.
    /// </summary>
    public class STAInvoker
    {
        #region Delegates

        public delegate TResult STACallWrapper<TResult>();

        public delegate TResult STACallWrapper<TResult, TArg>(TArg arg);

        public delegate void STACallWrapperVoid();

        public delegate void STACallWrapperVoid<TArg>(TArg arg);

        #endregion

        #region Fields

        /// <summary>
        /// The interface thread.
        /// </summary>
        private readonly Thread m_Thread = Thread.CurrentThread;

        /// <summary>
        /// The interface thread's context; null where it had none, and then no call is marshalled.
        /// </summary>
        private readonly SynchronizationContext m_Context = SynchronizationContext.Current;

        #endregion

        #region Properties

        /// <summary>
        /// True when the calling thread is not the interface thread.
        /// </summary>
        public bool InvokeRequired
        {
            get { return m_Context != null && Thread.CurrentThread != m_Thread; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs <paramref name="function"/> on the interface thread and returns its result.
        /// </summary>
        public TResult Call<TResult>(STACallWrapper<TResult> function)
        {
            TResult result = default(TResult);
            Send(() => result = function());
            return result;
        }

        /// <summary>
        /// Runs <paramref name="function"/> with <paramref name="arg"/> on the interface thread and
        /// returns its result.
        /// </summary>
        public TResult Call<TResult, TArg>(STACallWrapper<TResult, TArg> function, TArg arg)
        {
            return Call(new STACallWrapper<TResult>(() => function(arg)));
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the interface thread.
        /// </summary>
        public void Call(STACallWrapperVoid action)
        {
            Send(() => action());
        }

        /// <summary>
        /// Runs <paramref name="action"/> with <paramref name="arg"/> on the interface thread.
        /// </summary>
        public void Call<TArg>(STACallWrapperVoid<TArg> action, TArg arg)
        {
            Send(() => action(arg));
        }

        /// <summary>
        /// Sends <paramref name="call"/> to the interface thread and rethrows on the calling thread
        /// what it threw there, as itself rather than wrapped by the context.
        /// </summary>
        private void Send(Action call)
        {
            ExceptionDispatchInfo error = null;
            m_Context.Send(state =>
            {
                try
                {
                    call();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            }, null);
            error?.Throw();
        }

        #endregion
    }
}
