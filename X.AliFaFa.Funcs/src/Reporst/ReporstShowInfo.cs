/*
 * One chart point: how many resubmissions fall in a slot, and that slot's time.
 */
using System;

namespace X.AliFaFa.Funcs.Reporst
{
    public class ReporstShowInfo
    {
        public int Point { get; set; }
        public TimeSpan Time { get; set; }

        public override string ToString()
        {
            // Puts the count on the first line and only the hours and minutes on the second.
            return string.Format("发送{0}次\r\n{1}时{2}分", Point, Time.Hours, Time.Minutes);
        }
    }
}
