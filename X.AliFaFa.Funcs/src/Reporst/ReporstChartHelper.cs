/*
 * Builds chart data for scheduled resubmissions: one hour of one-minute slots, each counting the
 * products whose plan time falls in that minute, optionally filtered by keyword. A second method
 * fills random sample points across a day.
 */
using System;
using System.Collections.Generic;

namespace X.AliFaFa.Funcs.Reporst
{
    public class ReporstChartHelper
    {
        public static List<ReporstShowInfo> GetPlanShowTable(string keyWord)
        {
            List<ReporstShowInfo> points = new List<ReporstShowInfo>(13);
            TimeSpan beginTime = new TimeSpan(00, 00, 0, 0);
            TimeSpan endTime = new TimeSpan(01, 00, 0, 0);
            TimeSpan interval = new TimeSpan(00, 00, 01, 0);
            // Yields 60 slots, from 00:00 to 00:59; slots with no plans keep a count of zero.
            for (TimeSpan time = beginTime; time < endTime; time += interval)
                points.Add(new ReporstShowInfo { Time = time });
            // With no manager, the empty slots are still returned.
            if (AliFaFaManager.Manager == null || AliFaFaManager.Manager.ProductManager == null)
                return points;

            List<Data.AliProduct.AliProductInfo> products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo();
            foreach (Data.AliProduct.AliProductInfo product in products)
            {
                if (product.Plan == null) continue;
                // An empty keyword accepts every product; otherwise the match ignores case.
                if (string.IsNullOrEmpty(keyWord) == false && string.Compare(keyWord, product.KeyWord, true) != 0)
                    continue;

                double planSeconds = product.Plan.TimePoint.TotalSeconds;
                double intervalSeconds = interval.TotalSeconds;
                double slotPosition = planSeconds / intervalSeconds;
                // A plan time of 00:12:30 gives 750 / 60 = 12.5, floored to slot 12; a time of one
                // hour or later gives an index of 60 or more and is not counted.
                int index = (int)Math.Floor(slotPosition);
                if (points.Count > index)
                    points[index].Point += 1;
            }

            return points;
        }

        public static List<ReporstShowInfo> GetTestTable()
        {
            List<ReporstShowInfo> points = new List<ReporstShowInfo>(13);
            Random rnd = new Random(Guid.NewGuid().GetHashCode());
            for (int i = 0; i < 1440; i++)
            {
                // Every fifth minute from minute 420 to 1140 (07:00 to 19:00), giving 145 points,
                // each with a count from 0 to 5.
                if (i % 5 == 0 && i >= 420 && i <= 1140)
                {
                    ReporstShowInfo point = new ReporstShowInfo()
                    {
                        Point = rnd.Next(00, 6),
                        Time = new TimeSpan(0, 0, i, 0)
                    };
                    points.Add(point);
                }
            }
            return points;
        }
    }
}
