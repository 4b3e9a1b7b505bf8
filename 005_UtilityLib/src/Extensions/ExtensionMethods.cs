using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;

namespace UtilityLib.Extensions
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Serializes with Newtonsoft, leaving out a navigation that points back to an object
        /// already being written.
        /// </summary>
        public static string SerializeObjectWithLoopHandling(this object value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Sorts by the property named in column, descending when dir is "desc", ascending
        /// otherwise. The sort stays part of the query, so EF runs it in the database.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string column, string dir)
        {
            var parameter = Expression.Parameter(typeof(T), "p");
            var property = Expression.Property(parameter, column);
            var method = dir?.ToLower() == "desc" ? nameof(Queryable.OrderByDescending) : nameof(Queryable.OrderBy);
            var call = Expression.Call(typeof(Queryable), method, new[] { typeof(T), property.Type },
                source.Expression, Expression.Quote(Expression.Lambda(property, parameter)));
            return source.Provider.CreateQuery<T>(call);
        }
    }
}
