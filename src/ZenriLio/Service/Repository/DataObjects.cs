/*
 * Usage data the license manager service returns for one licence: its page counts and the
 * periods in which pages were counted.
 */
using System;
using System.Collections.Generic;

namespace ZenriLio.Service.Repository.DataObjects
{
    public enum PeriodState
    {
        Open,
        Closed,
        Discarded,
    }

    public class Period
    {
        public long PeriodId { get; set; }
        public string LicenseId { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public long PeriodPageCount { get; set; }
        public long UsedPeriodPageCount { get; set; }
        public PeriodState State { get; set; }
    }

    public class License
    {
        public DateTime? ActivationDate { get; set; }
        public long PageCount { get; set; }
        public long UsedPageCount { get; set; }
        public LicenseModel Model { get; set; }
        public List<Period> Periods { get; set; } = new List<Period>();
    }
}
