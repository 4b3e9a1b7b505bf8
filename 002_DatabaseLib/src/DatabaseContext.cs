using Microsoft.EntityFrameworkCore;
using ModelLib;

namespace DatabaseLib
{
    /// <summary>
    /// Session type; connection settings come only through injected options.
    /// </summary>
    public class DatabaseContext:DbContext
    {
        public DatabaseContext(DbContextOptions<DatabaseContext> options): base(options)
        {
        }
    }
}
