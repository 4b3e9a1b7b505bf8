/*
 * Renders a vendor listing page for a UserDetail model: a breadcrumb, a search box, tag, price and
 * rating filters, and one card per entry in Model.UserProfileList. The tag checkboxes come from a
 * list of Tags passed in ViewBag.Tags. Each card's tag chips are picked from
 * Model.UserTagsMappingList by matching RegistrationId. ViewBag.CategoryId is kept in a hidden
 * input. A Scripts section holds the client code that gathers the search text, checked tags,
 * price, rating and that hidden value, and loads results into a second container that replaces the
 * server-rendered list.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_WebBlogs_vendorlist), @"mvc.1.0.view", @"/Views/WebBlogs/vendorlist.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\Users\devuser\source\repos\LorveLinWeb\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Users\devuser\source\repos\LorveLinWeb\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    /// <summary>
    /// These checksum attributes pair a SHA1 hash with each source view path, so the running page
    /// can be matched against the markup it was built from.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1213628f84065eb7b7e7d17ee7fcf702f7c4feb5", @"/Views/WebBlogs/vendorlist.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7e6edb27fb1583068b477f00631c51af9ca4e22", @"/Views/_ViewImports.cshtml")]
    public class Views_WebBlogs_vendorlist : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ModelLib.DatabaseModels.UserDetail>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole response by writing literal markup and values in page order. Each Write
        /// or attribute call appends to the output at once, so moving a call moves that text in the
        /// page.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // If ViewBag.Tags was never set, the cast yields null and the tag loop below throws a
            // NullReferenceException. If it holds another type, the cast throws
            // InvalidCastException.
            var tagList = (List<ModelLib.DatabaseModels.Tags>)ViewBag.Tags;
            WriteLiteral(@"<section class="" bg-black"">
    <nav class=""flex  py-8 px-36"" aria-label=""Breadcrumb"">
        <ol role=""list"" class=""flex items-center  space-x-4  "">
            <li>
                <div>
                    <a href=""/"" class=""text-gray-400 hover:text-gray-500"">
                        <svg class=""h-5 w-5 flex-shrink-0"" viewBox=""0 0 20 20"" fill=""currentColor"" aria-hidden=""true"">
                            <path fill-rule=""evenodd"" d=""M9.293 2.293a1 1 0 011.414 0l7 7A1 1 0 0117 11h-1v6a1 1 0 01-1 1h-2a1 1 0 01-1-1v-3a1 1 0 00-1-1H9a1 1 0 00-1 1v3a1 1 0 01-1 1H5a1 1 0 01-1-1v-6H3a1 1 0 01-.707-1.707l7-7z"" clip-rule=""evenodd"" />
                        </svg>
                        <span class=""sr-only"">Home</span>
                    </a>
                </div>
            </li>
            <li>
                <div class=""flex items-center"">
                    <svg class=""h-5 w-5 flex-shrink-0 text-gray-300"" fill=""currentColor"" viewBox=""0 0 20 20"" aria-hidden=""true"">
                        <path d=""M5.555 17.776");
            // Consecutive literal writes are joined end to end. A split inside an SVG path is
            // harmless only while nothing else is written between the two calls.
            WriteLiteral(@"l8-16 .894.448-8 16-.894-.448z"" />
                    </svg>
                    <a href=""#"" class=""ml-4 text-sm font-medium text-gray-500 hover:text-gray-700"">Vendor List</a>
                </div>
            </li>
");
            WriteLiteral(@"        </ol>
    </nav>

</section>

<section class="" text-gray-700"">

    <div class=""relative bg-gray-50 px-4 pt-16 pb-20 sm:px-6 lg:px-8  "">
        <div class=""absolute inset-0"">
            <div class=""h-1/3 bg-white sm:h-2/3""></div>
        </div>
        <div class=""relative mx-auto max-w-7xl"">
            <div class=""flex justify-between"">
                <h3 class=""text-3xl font-bold tracking-tight text-gray-900 sm:text-4xl"">");
            WriteLiteral(@"List</h3>
                <div class=""flex"">
                    <div class=""relative mt-2 rounded-md shadow-sm"">
                        <input type=""text"" name=""search"" id=""txtsearch"" class=""block w-full rounded-md border-0 py-1.5 pr-10 text-gray-900 ring-1 ring-inset ring-gray-300 placeholder:text-gray-300 focus:ring-2 focus:ring-inset focus:ring-gray-500 sm:text-sm sm:leading-6"" placeholder=""Search""");
            // With zero value parts, the attribute is written as an empty value="" rather than
            // left out.
            BeginWriteAttribute("value", " value=\"", 2803, "\"", 2811, 0);
            EndWriteAttribute();
            // The input's id txtsearch is the hook for the keyup and input handlers and for every
            // filter change, so renaming it cuts the search off from all of them.
            WriteLiteral(@" aria-invalid=""true"" aria-describedby=""email-error"">
                    </div>
                    <a href=""#"" class=""flex items-center justify-center mx-4"">
                        <svg xmlns=""http://www.w3.org/2000/svg"" viewBox=""0 0 48 48"" id=""filter"" class=""w-4 h-4""><path d=""M4 10h7.09a6 6 0 0 0 11.82 0H44a1 1 0 0 0 0-2H22.91A6 6 0 0 0 11.09 8H4a1 1 0 0 0 0 2zM17 5a4 4 0 1 1-4 4A4 4 0 0 1 17 5zM44 23H36.91a6 6 0 0 0-11.82 0H4a1 1 0 0 0 0 2H25.09a6 6 0 0 0 11.82 0H44a1 1 0 0 0 0-2zM31 28a4 4 0 1 1 4-4A4 4 0 0 1 31 28zM44 38H22.91a6 6 0 0 0-11.82 0H4a1 1 0 0 0 0 2h7.09a6 6 0 0 0 11.82 0H44a1 1 0 0 0 0-2zM17 43a4 4 0 1 1 4-4A4 4 0 0 1 17 43z"" data-name=""Layer 15""></path></svg> <span>
                            &nbsp; Filters
                        </span>
                    </a>

                    <a href=""#"" class=""flex items-center justify-center mx-4"">
                        <svg xmlns=""http://www.w3.org/2000/svg"" data-name=""Layer 2"" viewBox=""0 0 35 35"" class=""w-4 h-4"" id=""sort""><path d=""M5.42 34.44a1.25 1.25 0 0 1-1.25-1.25V1.81a1.25 1.25 0 0 1 2.5 0v31.38a1.25 1.25 0 0 1-1.25 1.25Z""></path><path d=""M9.34 27.41H1.5a1.25 1.25 0 0 1 0-2.5h7.84a1.25 1.25 0 0 1 0 2.5zm20.24 7.03a1.25 1.25 0 0 1-1.25-1.25V1.81a1.25 1.25 0 1 1 2.5 0v31.38a1.25 1.25 0 0 1-1.25 1.25z""></path><path d=""M33.5 27.41h-7.84a1.25 1.25 0 0 1 0-2.5h7.84a1.25 1.25 0 0 1 0 2.5zm-16 7.03a1.25 1.25 0 0 1-1.25-1.25V1.81a1.25 1.25 0 1 1 2.5 0v31.38a1.25 1.25 0 0 1-1.25 1.25z""></path><path d=""M21.42 10.09h-7.84a1.25 1.25 0 0 1 0-2.5h7.84a1.25 1.25 0 0 1 0 2.5Z""></path></svg> <span>
                            &nbsp; Sort
                        </span>
                    </a>
                </div>

            </div>

            <div class=""block bg-white rounded-lg shadow-md overflow-hidden p-10 mt-4"">

                <div class=""flex gap-4"">
                    Filter by Tags
                    <div class=""w-full md:w-1/3"">
                        <h4 class=""font-medium mb-4"">Tags</h4>
                        <ul");
            // The id ulTags scopes the script's checkbox lookup. A checked box outside this list
            // is not sent as a tag.
            WriteLiteral(" class=\"list-none\" id=\"ulTags\">\r\n");
#nullable restore
#line 103 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                             // Writes one checkbox row per tag in list order. An empty list leaves
                             // the ul with no items and sends no tags.
                             foreach (var tags in tagList)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <li>\r\n                                    <label class=\"flex items-center\">\r\n                                        <input type=\"checkbox\"");
            // A single value part means the attribute is held back until that value is known. A
            // null TagId would drop the value attribute entirely instead of writing an empty one.
            BeginWriteAttribute("value", " value=\"", 5152, "\"", 5171, 1);
#nullable restore
#line 107 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
// The last argument marks the value as non-literal, so it is HTML-encoded as it is written.
WriteAttributeValue("", 5160, tags.TagId, 5160, 11, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"form-checkbox mr-2\">\r\n                                        ");
#nullable restore
#line 108 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                   // The tag name is HTML-encoded on output. A null name writes
                                   // nothing, which leaves an unlabeled checkbox.
                                   Write(tags.TagName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </label>\r\n                                </li>\r\n");
#nullable restore
#line 111 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                            }

#line default
#line hidden
#nullable disable
            // Price radios share the name "Price" and carry the values 1, 2 and 3. The script
            // matches that name exactly and case-sensitively, and sends the checked value
            // unchanged.
            WriteLiteral(@"                        </ul>
                    </div>
                    Filter by Budget/Amount/Price
                    Filter by Budget/Amount/Price
                    <div class=""w-full md:w-1/3"">
                        <h4 class=""font-medium mb-4"">Budget/Amount/Price</h4>
                        <ul class=""list-none"" id=""ulPricing"">
                            <li>
                                <label class=""flex items-center"">
                                    <input type=""radio"" value=""1"" name=""Price"" class=""form-radio mr-2"">
                                    ₹0 - ₹34999
                                </label>
                            </li>
                            <li>
                                <label class=""flex items-center"">
                                    <input type=""radio"" value=""2"" name=""Price"" class=""form-radio mr-2"">
                                    ₹35000 - ₹69999
                                </label>
                            </li>
      ");
            WriteLiteral(@"                      <li>
                                <label class=""flex items-center"">
                                    <input type=""radio"" value=""3"" name=""Price"" class=""form-radio mr-2"">
                                    ₹70000 &amp; above
                                </label>
                            </li>
                            Add more price range options here
                        </ul>
                    </div>
                    Filter by Ratings
                    <div class=""w-full md:w-1/3"">
                        <h4 class=""font-medium mb-4"">Ratings</h4>
                        <div class=""flex flex-col mt-2"" id=""dvRating"">
                            <label class=""inline-flex items-center"">
                                <input type=""radio"" class=""form-radio mr-2"" name=""rating"" value=""1"">
                                1 Star
                            </label>
                            <label class=""inline-flex items-center"">
         ");
            // Rating radios share the name "rating" with values 1 to 5. The script runs parseInt
            // on the checked value, so "4" becomes 4, and with none checked parseInt(null) gives
            // NaN.
            WriteLiteral(@"                       <input type=""radio"" class=""form-radio mr-2"" name=""rating"" value=""2"">
                                2 Stars
                            </label>
                            <label class=""inline-flex items-center"">
                                <input type=""radio"" class=""form-radio mr-2"" name=""rating"" value=""3"">
                                3 Stars
                            </label> <label class=""inline-flex items-center"">
                                <input type=""radio"" class=""form-radio mr-2"" name=""rating"" value=""4"">
                                4 Stars
                            </label> <label class=""inline-flex items-center"">
                                <input type=""radio"" class=""form-radio mr-2"" name=""rating"" value=""5"">
                                5 Stars
                            </label>
                            Add more rating options here
                        </div>
                    </div>
                </div>
            </div>");
            // The id dvVendorAllData is the pane the script hides while search results are shown
            // and restores when the box drops below three characters.
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n            <div class=\"mx-auto mt-12 grid max-w-lg gap-8 lg:max-w-none lg:grid-cols-3\" id=\"dvVendorAllData\">\r\n\r\n\r\n\r\n");
#nullable restore
#line 193 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                 // Writes one linked card per profile in the model's list order. A null
                 // UserProfileList throws here, and an empty one leaves the grid empty.
                 foreach (var item in Model.UserProfileList)
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <a");
            // The href has two parts, a fixed prefix and item.Url, so it is always written. For
            // example, a Url of "abc" gives "/Category-details/abc", and a null Url leaves just
            // the prefix.
            BeginWriteAttribute("href", " href=\"", 8676, "\"", 8710, 2);
            WriteAttributeValue("", 8683, "/Category-details/", 8683, 18, true);
#nullable restore
#line 195 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
// Here item.Url is the profile's own property, not the page's injected Url helper declared further
// down.
WriteAttributeValue("", 8701, item.Url, 8701, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"block bg-white rounded-lg shadow-md overflow-hidden\">\r\n                        <div class=\"relative\">\r\n                            <img");
            // The src has a single part, so a null CardImage removes the src attribute instead of
            // writing src="".
            BeginWriteAttribute("src", " src=\"", 8854, "\"", 8875, 1);
#nullable restore
#line 197 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
WriteAttributeValue("", 8860, item.CardImage, 8860, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" style=\"width:405px;height:160px\">\r\n                        </div>\r\n                        <div class=\"p-4\">\r\n                            <div class=\"flex justify-between items-center mb-4\">\r\n                                <div class=\"flex justify-items-start mb-4\">\r\n");
            WriteLiteral("                                    <div>\r\n                                        <h2 class=\"text-lg font-semibold\">");
#nullable restore
#line 203 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                                     // Registration is dereferenced with no null check,
                                                                     // so a profile without one stops the page with an
                                                                     // exception.
                                                                     Write(item.Registration.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("</h2>\r\n                                        <div class=\"text-gray-600\">");
#nullable restore
#line 204 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                              // The vendor's UserType is turned into a display
                                                              // name by an outside helper and written encoded
                                                              // under the name.
                                                              Write(UtilityLib.ENum.EnumToName.GetRolesName(item.Registration.UserType ));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    </div>\r\n                                </div>\r\n\r\n                                <div");
            // A zero-part class attribute is written as class="".
            BeginWriteAttribute("class", " class=\"", 9677, "\"", 9685, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    <div class=\"text-yellow-500\">\r\n                                        <svg xmlns=\"http://www.w3.org/2000/svg\" class=\"h-5 w-5 inline-block mr-1\" viewBox=\"0 0 20 20\" fill=\"currentColor\">\r\n                                            <path d=\"M10 12.585l-4.95 3.95 1.9-5.85-5.85-1.9L7.415 7 10 1.95l2.585 5.15 5.85 1.9-4.95-3.95z\" />\r\n                                        </svg><span class=\"text-gray-600\">");
#nullable restore
#line 211 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                                                       // The rating is written as plain text followed by "
                                                                                       // Rating". A null value shows just " Rating".
                                                                                       Write(item.Googlestarrating);

#line default
#line hidden
#nullable disable
            WriteLiteral(" Rating</span>\r\n                                    </div>\r\n\r\n                                </div>\r\n                            </div>\r\n                            <div class=\"mb-4\">\r\n");
#nullable restore
#line 219 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                 // Rescans the whole mapping list for every profile. With 30
                                 // profiles and 200 mappings that is 6000 comparisons. A profile
                                 // with no matches shows no chips.
                                 foreach (var cat in Model.UserTagsMappingList.Where(p => p.RegistrationId == item.RegistrationId))
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <span class=\"inline-block bg-gray-200 rounded-full px-3 py-1 text-sm font-semibold text-gray-700 mr-2\">");
#nullable restore
#line 221 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                                                                                                   // Each mapping's Tag must be loaded. A null Tag
                                                                                                                                   // throws here.
                                                                                                                                   Write(cat.Tag.TagName);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n");
#nullable restore
#line 222 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            WriteLiteral("                            </div>\r\n                            <div class=\"mb-4 flex items-center\">\r\n                                <svg width=\"20px\" height=\"20px\" viewBox=\"0 0 48 48\" id=\"Layer_2\" data-name=\"Layer 2\" xmlns=\"http://www.w3.org/2000/svg\"><defs> </defs><path class=\"cls-1 \" d=\"M24,4.5A14.82,14.82,0,0,0,9.18,19.32h0c0,.34,0,.68,0,1v.08C9.78,28.52,16.52,35.05,24,43.5,31.81,34.68,38.82,28,38.82,19.32h0A14.82,14.82,0,0,0,24,4.5Zm0,7.7a7.13,7.13,0,1,1-7.13,7.12A7.13,7.13,0,0,1,24,12.2Z\" /></svg>\r\n                                <span class=\"text-gray-600\"> ");
#nullable restore
#line 233 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                       // The null-conditional reads write nothing when
                                                       // cities or states is missing. With no city, the
                                                       // line shows " , " followed by the state name.
                                                       Write(item.cities?.city);

#line default
#line hidden
#nullable disable
            WriteLiteral(" , ");
#nullable restore
#line 233 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                                Write(item.states?.state);

#line default
#line hidden
#nullable disable
            // This list is always written empty, and nothing is emitted between its opening and
            // closing tags.
            WriteLiteral("</span>\r\n                            </div>\r\n\r\n                            <div class=\"flex justify-between items-center  mb-4\">\r\n                                <div>\r\n                                    <ul role=\"list\" class=\"flex justify-end space-x-5\">\r\n");
            WriteLiteral("                                    </ul>\r\n                                </div>\r\n\r\n                                <div class=\"text-lg mt-3 font-semibold mb-4\">₹ ");
#nullable restore
#line 247 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                                                                         // Pricerange is written as given between the rupee
                                                                         // sign and " Onwards". It is not formatted or
                                                                         // checked against the filter bands.
                                                                         Write(item.Pricerange);

#line default
#line hidden
#nullable disable
            WriteLiteral(" Onwards</div>\r\n                            </div>\r\n                        </div>\r\n                    </a>\r\n");
#nullable restore
#line 251 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
            // The id dvVendorSearchData is the container the script fills with search results and
            // shows in place of the full list.
            WriteLiteral(@"            </div>

            <div id=""dvVendorSearchData""></div>
        </div>
    </div>

    <input type=""hidden"" id=""hdnTypeId""");
            // A single value part means a null ViewBag.CategoryId drops the value attribute.
            // jQuery's val() then returns an empty string for TypeId.
            BeginWriteAttribute("value", " value=\"", 62420, "\"", 62447, 1);
#nullable restore
#line 262 "C:\Users\devuser\source\repos\LorveLinWeb\Views\WebBlogs\vendorlist.cshtml"
WriteAttributeValue("", 62428, ViewBag.CategoryId, 62428, 19, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // This markup closes the section that the breadcrumb and vendor list were written
            // into, so the hidden input sits inside it.
            WriteLiteral(" />\r\n\r\n</section>\r\n\r\n");
            // Registers a named section for the layout to place. The delegate writes its script
            // only when the layout renders the section, and the layout must render or ignore a
            // defined section or the page fails.
            DefineSection("Scripts", async() => {
                // On ready the full server-rendered list is shown and the search pane hidden.
                // Every filter change reruns the search with whatever is in the text box, even if
                // it is empty. The keyup handler reads the value after the pressed key is
                // inserted, so typing "abcd" first searches on the third key, with "abc". Enter
                // (13) searches at any length. The input handler only swaps panes back below 3
                // characters. It sends no request, and checked filters stay checked. The
                // #txtsearch handlers are bound outside the ready callback, so the box must
                // already exist when this script runs.
                WriteLiteral("\r\n    <script>\r\n\r\n        $(document).ready(function () {\r\n            $(\"#dvVendorAllData\").show();\r\n            $(\"#dvVendorSearchData\").hide();\r\n\r\n            $(\'input[type=\"radio\"][name=\"Price\"]\').change(function () {\r\n                if (this.checked) {\r\n                    getVendorByName($(\'#txtsearch\')[0]);\r\n                }\r\n            });\r\n\r\n            $(\'input[type=\"radio\"][name=\"rating\"]\').change(function () {\r\n                getVendorByName($(\'#txtsearch\')[0]);\r\n            });\r\n\r\n            $(\'.form-checkbox\').change(function () {\r\n                getVendorByName($(\'#txtsearch\')[0]);\r\n            });\r\n\r\n        });\r\n\r\n\r\n        $(\'#txtsearch\').on(\'keyup\', function (event) {\r\n            var inputValue = $(this).val();\r\n            if (event.which === 13 || inputValue.length >= 3) {\r\n                getVendorByName(this);\r\n            }\r\n        });\r\n\r\n        $(\'#txtsearch\').on(\'input\', function () {\r\n            var inputValue = $(this).val();\r\n\r\n            if (inputValue.length < 3) {\r\n       ");
                // getVendorByName swaps the panes before the request, so the search pane shows
                // even while results are still loading. It passes the target div, the path and a
                // single object to BindPartialPage and waits for it. Tags is a comma-joined string
                // and rating is a number or NaN. Renaming a key changes the name the value is sent
                // under.
                WriteLiteral(@"         // Call the else condition when input length is less than 3 characters
                $(""#dvVendorAllData"").show();
                $(""#dvVendorSearchData"").hide();
            }
        });

        async function getVendorByName(e) {
            //alert(e.value)
            $(""#dvVendorAllData"").hide();
            $(""#dvVendorSearchData"").show();
            var tagSelectedCheckboxes = getSelectedCheckboxValues('#ulTags');
            var selectedpriceValue = getSelectedRadioValue(""Price"");
            let selectedRatingValue = getSelectedRadioValue(""rating"");
            await BindPartialPage($(""#dvVendorSearchData""), ""/WebBlogs/SearchVendorByName"", { SearchVendorByNumber: e.value, TypeId: $(""#hdnTypeId"").val(), Tags: tagSelectedCheckboxes, Price: selectedpriceValue, rating: parseInt(selectedRatingValue) });
        }


        function getSelectedCheckboxValues(checkboxGroupName) {
            var checkboxes = document.querySelectorAll(checkboxGroupName + ' input[type=""checkbo");
                // The checkbox helper returns "" when nothing is checked and "4,9" when tags 4 and
                // 9 are. The radio helper returns the first checked value in document order, or
                // null, and since the radios share a name at most one can be checked.
                WriteLiteral(@"x""]:checked');
            var selectedValues = [];

            checkboxes.forEach(function (checkbox) {
                selectedValues.push(checkbox.value);
            });

            return selectedValues.join(',');
        }


        function getSelectedRadioValue(radioGroupName) {
            const radioButtons = document.querySelectorAll('input[type=""radio""][name=""' + radioGroupName + '""]');

            for (let i = 0; i < radioButtons.length; i++) {
                if (radioButtons[i].checked) {
                    return radioButtons[i].value;
                }
            }
            // Return a default value or handle the case where no radio button is selected.
            return null; // You can change this default value as needed.
        }
    </script>
");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by the view's activator before ExecuteAsync runs. They have
        /// private setters, so page code can read them but not replace them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// The HTML helper is typed to UserDetail to match the page model. Changing the model type
        /// means changing this property's type with it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<ModelLib.DatabaseModels.UserDetail> Html { get; private set; }
    }
}
#pragma warning restore 1591
