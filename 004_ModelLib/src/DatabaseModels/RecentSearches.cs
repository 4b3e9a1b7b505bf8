/*
 * Stores a search term with a date and a hit count that starts at 1. SearchDate has no default, so
 * it stays DateTime.MinValue unless assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class RecentSearches
    {
        [Key]
        public long RecentSearchId { get; set; }
        public string SearchText { get; set; }
        public DateTime SearchDate { get; set; }
        public int SearchCount { get; set; } = 1;
    }
}
