/*
 * Carries the outcome of one repost attempt: the product id, start and end times, a message and
 * any error, where success means Error is null. It formats the times and their difference for
 * display and converts the outcome to a ReporstHistory record.
 */
using System;
using X.AliFaFa.Data.Reporst;

namespace X.AliFaFa.Funcs.Reporst
{
    public class RepostProcessEventArgs
    {
        public Exception Error { get; set; }
        public string Message { get; set; }
        public int ID { get; set; }

        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }

        public string BeginTimeString
        {
            get
            {
                return BeginTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }
        public string EndTimeString
        {
            get
            {
                return EndTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }

        public virtual bool Success
        {
            get
            {
                return Error == null;
            }
        }

        public TimeSpan CostTime
        {
            get
            {
                return EndTime - BeginTime;
            }
        }

        public string CostTimeString
        {
            get
            {
                var ts = CostTime;

                // Days are dropped, so a cost of 1 day 2 h 3 min 4.005 s prints as 02:03:04.005.
                return string.Format("{0:00}:{1:00}:{2:00}.{3:000}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }
        }

        public ReporstHistory ConverToHistory()
        {
            var rh = new ReporstHistory();
            rh.ID = ID;
            rh.Success = Success;
            // The history message comes from Error, not from Message, so a successful attempt
            // stores an empty string.
            rh.Message = Error == null ? "" : Error.Message;

            rh.BeginTime = BeginTime;
            rh.EndTime = EndTime;
            return rh;
        }
    }
}
