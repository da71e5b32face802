/*
 * Declares fields for a title, a start time and a previous time point; instances are built from a
 * title.
 */
using System;

namespace X.AliFaFa.Funcs.Tools
{
    public class TimePointStamp
    {
        readonly string title;
        readonly DateTime startTimePoint;
        DateTime PreTimePoint;

        public TimePointStamp(string title)
        {
        }

        public void ShowTimePoint(string msg)
        {
        }
    }
}
