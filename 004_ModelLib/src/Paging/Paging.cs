/*
 * Holds one modification timestamp and nothing else.
 */
using System;

namespace ModelLib.Paging
{
    public class Paging
    {
        public DateTime ModifiedDate { get; set; }
    }
}
