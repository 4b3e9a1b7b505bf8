/*
 * Collects search results by kind (tags, categories, users, images and blogs) plus one
 * Registration. Each list is null until assigned.
 */
using ModelLib.DatabaseModels;
using System.Collections.Generic;

namespace ModelLib.DatabaseResponse
{
    public class SearchPageBinding
    {
        public List<Tags> Tags { get; set; }
        public List<Category> Category { get; set; }
        public List<Registration> Users { get; set; }
        public List<ImageUploads> ImageUploads { get; set; }
        public List<Blogs> Blogs { get; set; }
        public Registration Registration { get; set; }
    }
}
