/*
 * Writes method enter and exit lines, plus level-tagged messages, through
 * System.Diagnostics.Trace, and each line is gated by the "TraceLevel" TraceSwitch. The
 * constructor records the start time and the name of the calling method. Error, Warn, Info and
 * Details use that name as a prefix and route their text through Write at their own levels. The
 * EXIT line comes from the finalizer, so it appears only when the garbage collector finalizes the
 * object. Its elapsed time runs until that point, not until the method returns.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
/// <summary>
/// Let you know where you are 
/// </summary>
namespace Intel.PROSet.CommonInterface
{
    public class TraceObj
    {
        private TraceSwitch m_switch;
        private DateTime m_Start;
        private string m_FunctionName = "";

        public TraceObj() // Create when enter a func
        {
            m_Start = DateTime.Now;
            m_switch = new TraceSwitch("TraceLevel", "Traces for Intel(R) Adapter Configuation Utility");

            StringBuilder stack = new StringBuilder();
            StackTrace trace = new StackTrace();
            StackFrame[] frames = trace.GetFrames();
            // Walks from the outermost frame down to index 1 and skips frame 0, which is this
            // constructor, so the chain reads outer to inner and m_FunctionName ends as the
            // creator's name. For frames [ctor, Load, Main], the stack is "Main->Load" and the
            // name is "Load".
            for (int i = frames.Length - 1; i >= 1; i--)
            {
                StackFrame frame = frames[i];
                if (stack.Length > 0)
                {
                    stack.Append("->");
                }
                m_FunctionName = frame.GetMethod().Name;
                stack.Append(m_FunctionName);
            }

            Write(m_switch.TraceInfo, "[" + m_Start.ToString("HH:mm:ss.fff") + "]  ENTER " + m_FunctionName);
            Write(m_switch.TraceVerbose, "\tStack: " + stack.ToString());
        }
        ~TraceObj()
        {
            TimeSpan elapsed = DateTime.Now.Subtract(m_Start);
            Write(m_switch.TraceInfo, " [" + m_Start.ToString("HH:mm:ss.fff") + "]  EXIT " + m_FunctionName + "   Execuction Time = " + (long)elapsed.TotalMilliseconds + "ms");
        }

        // error message type
        #region display messages

        public void Error(string msg)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\tError:  (");
            sb.Append(m_FunctionName);
            sb.Append(")");
            sb.Append(msg);
            Write(m_switch.TraceError, sb);
        }

        /// <summary>
        /// A null exception writes only the prefix. Otherwise the message and one level of inner
        /// message follow, appended directly with no separator between them.
        /// </summary>
        public void Error(System.Exception e)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\tError:  (");
            sb.Append(m_FunctionName);
            sb.Append(")");

            if (e != null)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    sb.Append(e.Message);
                }
                if (e.InnerException != null && !string.IsNullOrEmpty(e.InnerException.Message))
                {
                    sb.Append("INNER:  " + e.InnerException.Message);
                }
            }

            Write(m_switch.TraceError, sb);
        }

        public void Warn(string msg)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\tWarn:  (");
            sb.Append(m_FunctionName);
            sb.Append(")");
            sb.Append(msg);
            Write(m_switch.TraceWarning, sb);
        }

        public void Info(string msg)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\tInfo:  (");
            sb.Append(m_FunctionName);
            sb.Append(")");
            sb.Append(msg);
            Write(m_switch.TraceInfo, sb);
        }

        /// <summary>
        /// This is written only at Verbose level, though it carries the same "Info:" label as Info.
        /// </summary>
        public void Details(string msg)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\tInfo:  (");
            sb.Append(m_FunctionName);
            sb.Append(")");
            sb.Append(msg);
            Write(m_switch.TraceVerbose, sb);
        }
        #endregion

        // display the log 
        void Write(bool TraceSwitch, object msg)
        {
            // Any failure from a trace listener is swallowed so that logging never throws into the
            // caller, and each line is flushed at once.
            try
            {
                Trace.WriteLineIf(TraceSwitch, msg);
                Trace.Flush();
            }
            catch
            { 
                ; // just continue
            }
        }
    }
}
