/*
 * Pairs one blog with a list of recent blogs.
 */
using ModelLib.DatabaseModels;
using System.Collections.Generic;

namespace ModelLib.DatabaseResponse
{
    public class BlogDetail
    {
        public Blogs Blog { get; set; }
        public List<Blogs> RecentBlogs { get; set; }    
    }
}
