#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_WebBlogs__SearchVendor), @"mvc.1.0.view", @"/Views/WebBlogs/_SearchVendor.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
    #line (1,2)-(1,31) ""
    using System.Linq;
    
    #line (2,2)-(2,30) ""
    using System.Web;

#line default
#line hidden
    #line (3,2)-(3,28) ""
    using UtilityLib.ENum;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line (4,1)-(5,1) "G:\Source\LorveLin.UI\Views\_ViewImports.cshtml"
using ModelLib.DatabaseModels;

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line (5,1)-(6,1) "G:\Source\LorveLin.UI\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line (6,1)-(7,1) "G:\Source\LorveLin.UI\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
    #line (10,2)-(10,30) ""
    using System.Collections.Generic;

#line default
#line hidden
    #nullable disable
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"18941acaad2a7014fcb8ef2eccc0a35e24781c44", @"/Views/WebBlogs/_SearchVendor.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7e6edb27fb1583068b477f00631c51af9ca4e22", @"/Views/_ViewImports.cshtml")]
    public class Views_WebBlogs__SearchVendor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<ModelLib.DatabaseModels.UserProfile>>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (22, 5)-(24, 5) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
                List<UserTagMapping> AllTags = (List<UserTagMapping>)ViewBag.MappingTags;


#line default
#line hidden
#nullable disable
            WriteLiteral("<div class=\"mx-auto mt-12 grid max-w-lg gap-8 lg:max-w-none lg:grid-cols-3\">\r\n");
#nullable restore
#line (26, 5)-(70, 5) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
         foreach (var item in Model)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <a");
            BeginWriteAttribute("href", " href=\"", 317, "\"", 351, 2);
            WriteAttributeValue("", 324, "/Category-details/", 324, 18, true);
#nullable restore
#line (28, 41)-(28, 50) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
WriteAttributeValue("", 342, item.Url, 342, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"block bg-white rounded-lg shadow-md overflow-hidden\">\r\n            <div class=\"relative\">\r\n                <img");
            BeginWriteAttribute("src", " src=\"", 471, "\"", 492, 1);
#nullable restore
#line (30, 27)-(30, 42) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
WriteAttributeValue("", 477, item.CardImage, 477, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" style=\"width:405px;height:160px\">\r\n            </div>\r\n            <div class=\"p-4\">\r\n                <div class=\"flex justify-between items-center mb-4\">\r\n                    <div class=\"flex justify-items-start mb-4\">\r\n");
            WriteLiteral(@"                        <div>
                            <h2 class=""text-lg font-semibold"">");
#nullable restore
#line (37, 64)-(37, 76) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
Write(item.Registration.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("</h2>\r\n                            <div class=\"text-gray-600\">");
#nullable restore
#line (38, 57)-(38, 104) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
                                                 Write(EnumToName.GetRolesName(item.Registration.UserType));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n\r\n                    <div");
            BeginWriteAttribute("class", " class=\"", 1162, "\"", 1170, 0);
            EndWriteAttribute();
            WriteLiteral(@">
                        <div class=""text-yellow-500"">
                            <svg xmlns=""http://www.w3.org/2000/svg"" class=""h-5 w-5 inline-block mr-1"" viewBox=""0 0 20 20"" fill=""currentColor"">
                                <path d=""M10 12.585l-4.95 3.95 1.9-5.85-5.85-1.9L7.415 7 10 1.95l2.585 5.15 5.85 1.9-4.95-3.95z"" />
                            </svg><span class=""text-gray-600"">");
#nullable restore
#line (45, 96)-(45, 128) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
Write(item.Googlestarrating);

#line default
#line hidden
#nullable disable
            WriteLiteral(@" Rating</span>
                        </div>

                    </div>
                </div>
                <div class=""mb-4"">
");
#nullable restore
#line (51, 25)-(51, 64) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
                     foreach (var tag in AllTags.Where(p => p.RegistrationId == item.RegistrationId))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <span class=\"inline-block bg-gray-200 rounded-full px-3 py-1 text-sm font-semibold text-gray-700 mr-2\">");
#nullable restore
#line (53, 128)-(53, 149) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
Write(tag.Tag.TagName);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n");
#nullable restore
#line (54, 25)-(54, 27) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            WriteLiteral(@"                </div>
                <div class=""mb-4 flex items-center"">
                    <svg width=""20px"" height=""20px"" viewBox=""0 0 48 48"" id=""Layer_2"" data-name=""Layer 2"" xmlns=""http://www.w3.org/2000/svg""><defs> </defs><path class=""cls-1 "" d=""M24,4.5A14.82,14.82,0,0,0,9.18,19.32h0c0,.34,0,.68,0,1v.08C9.78,28.52,16.52,35.05,24,43.5,31.81,34.68,38.82,28,38.82,19.32h0A14.82,14.82,0,0,0,24,4.5Zm0,7.7a7.13,7.13,0,1,1-7.13,7.12A7.13,7.13,0,0,1,24,12.2Z"" /></svg>
                    <span class=""text-gray-600""> ");
#nullable restore
#line (62, 50)-(62, 67) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
Write(item.cities?.city);

#line default
#line hidden
#nullable disable
            WriteLiteral(" , ");
#nullable restore
#line (62, 71)-(62, 89) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
Write(item.states?.state);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                </div>\r\n\r\n                <div class=\"flex justify-between items-center  mb-4\">\r\n                    <div>\r\n                        <ul role=\"list\" class=\"flex justify-end space-x-5\">\r\n");
            WriteLiteral("                        </ul>\r\n                    </div>\r\n\r\n                    <div class=\"text-lg mt-3 font-semibold mb-4\">₹ ");
#nullable restore
#line (76, 69)-(76, 87) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
Write(item.Pricerange);

#line default
#line hidden
#nullable disable
            WriteLiteral(" Onwards</div>\r\n                </div>\r\n            </div>\r\n        </a>\r\n");
#nullable restore
#line (80, 7)-(82, 7) "G:\Source\LorveLin\Views\WebBlogs\_SearchVendor.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IEnumerable<ModelLib.DatabaseModels.UserProfile>> Html { get; private set; }
    }
}
#pragma warning restore 1591
