/*
 * Renders the WebBlogs user detail page as HTML, and this assembly-level attribute links the view
 * path "/Views/WebBlogs/UserDetail.cshtml" to the Views_WebBlogs_UserDetail class so MVC can find
 * it. The page is typed to a sequence of UserProfile. ExecuteAsync first picks the shared layout,
 * then writes its markup top to bottom in a fixed order: navigation, about, skills, services,
 * testimonials, footer and sidebar. Only the newsletter form goes through tag helpers: a scope is
 * opened, FormTagHelper and RenderAtEndOfFormTagHelper run over it, the finished element is
 * written, and the scope is closed. The injected helper properties are filled in by the view
 * activator before ExecuteAsync runs.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Views_WebBlogs_UserDetail), @"mvc.1.0.view", @"/Views/WebBlogs/UserDetail.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #line 3 "D:\Projects\githubrepo\lorvelin\LorveLin.Views\Views\WebBlogs\UserDetail.cshtml"

    #line default
    #line hidden
    #line 4 "D:\Projects\githubrepo\lorvelin\LorveLin.Views\Views\WebBlogs\UserDetail.cshtml"

    #line default
    #line hidden
    #line 2 "D:\Projects\githubrepo\lorvelin\LorveLin.Views\Views\WebBlogs\UserDetail.cshtml"
    using ModelLib.DatabaseModels;

    #line default
    #line hidden
    #line 1 "D:\Projects\githubrepo\lorvelin\LorveLin.Views\Views\WebBlogs\UserDetail.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// These SHA1 hashes tie the class to the content of this view and of the shared _ViewImports
    /// file, so a change to either source can be detected by comparing hashes; they are opaque
    /// values and must not be edited by hand.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"995b9952a2ab8398618b45846a2dc3a9608ab2e3", @"/Views/WebBlogs/UserDetail.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7e6edb27fb1583068b477f00631c51af9ca4e22", @"/Views/_ViewImports.cshtml")]
    public class Views_WebBlogs_UserDetail : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<UserProfile>>
    {
        /// <summary>
        /// Holds the execution context of the tag-helper element being rendered; it is set by the
        /// scope manager's Begin and reset by End, so it is only meaningful between those two
        /// calls.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing store for the lazily created scope manager below; it stays null until the first
        /// tag-helper element is rendered.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager keeps a stack of execution contexts and uses the page's writing-scope
        /// methods to capture an element's child content into a buffer instead of the response.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Created on first use, because the StartTagHelperWritingScope and
                // EndTagHelperWritingScope delegates belong to this page instance and are needed
                // only when a tag-helper element appears.
                if (__backed__tagHelperScopeManager == null)
                {
                    // The two delegates let the manager redirect page output while child content
                    // runs and then restore the previous writer; each Begin must later be matched
                    // by exactly one End.
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Per-render instance of the MVC form tag helper; it is reassigned each time the form
        /// element is processed, not shared across elements.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Companion helper that lets content queued during the form, such as hidden inputs, be
        /// emitted just before the closing form tag.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page body to the page's output writer in document order; its only
        /// awaits are around the form tag helper, so every other step runs in order on the same
        /// call.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // WriteLiteral emits text as-is without HTML encoding, which is why the markup strings
            // below are written unchanged and must already be valid HTML.
            WriteLiteral("\r\n");
#line 6 "D:\Projects\githubrepo\lorvelin\LorveLin.Views\Views\WebBlogs\UserDetail.cshtml"
  
    // Setting Layout means the view engine, after this method returns, renders the captured body
    // inside the shared layout; removing it would send this markup without the surrounding page
    // shell.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            // The markup is split across several WriteLiteral calls, and the pieces join with no
            // separator, so text that ends mid-tag here continues in the next call.
            WriteLiteral(@"
<!-- wrapper  -->
<div id=""wrapper"">
    <!-- content -->
    <div class=""content"">
        <!-- column-image  -->
        <div class=""column-image"">
            <div class=""bg"" data-bg=""images/bg/19.jpg""></div>
            <div class=""overlay""></div>
            <div class=""column-title"">
                <h2>User Name</h2>
                <h3>Lorem ipsum dolor sit amet, consectetur adipiscing elit. Maecenas in pulvinar neque. Nulla finibus lobortis pulvinar.</h3>
            </div>

            <div class=""fixed-column-dec""></div>
        </div>
        <!-- column-image end  -->
        <!-- column-wrapper -->
        <div class=""column-wrapper"">
            <div class=""scroll-nav-wrap"">
                <nav class=""scroll-nav scroll-init"">
                    <ul>
                        <li><a class=""act-scrlink""");
            // Writes the prefix " href=\"" at once because the value count is 0, and the matching
            // EndWriteAttribute writes the closing quote, giving an empty href; the numbers are
            // positions of prefix and suffix in the view source, e.g. 970 - 963 = 7, the length of
            // " href=\"".
            BeginWriteAttribute("href", " href=\"", 963, "\"", 970, 0);
            // Must follow BeginWriteAttribute directly, since it closes the attribute that call
            // opened; without it the anchor tag would be left with an unterminated quote.
            EndWriteAttribute();
            // Continues the anchor opened before the attribute, so this text starts with the ">"
            // that ends the tag.
            WriteLiteral(@">About</a></li>
                        <li><a href=""user_portfolio.html"">Portfolio</a></li>
                        <li><a href=""user_service.html"">Services</a></li>
                        <li><a href=""user_achivement.html"">Achivement</a></li>
                    </ul>
                </nav>
            </div>
            <!--section  -->
            <section id=""sec1"">
                <div class=""container small-container"">
                    <div class=""section-title fl-wrap"">
                        <h3>About User<span class=""enq_btn""><div class=""serv-price mar_top"">Enquiry</div></span></h3>
                        <h4>Sed tempor iaculis massa faucibus feugiat. In fermentum facilisis massa</h4>
                        <!-- <div class=""section-number"">01.</div> -->
                    </div>
                    <div class=""column-wrapper_item fl-wrap"">
                        <div class=""column-wrapper_text fl-wrap"">
                            <p>
                                Cras mattis iudicium purus sit amet fermentum at nos hinc posthac, sitientis piros afros. Lorem ipsum dolor sit amet, consectetur adipisici elit, petierunt uti sibi concilium totius Galliae in diem sed eius mod tempor incidunt ut labore et dolore magna aliqua. Pellentesque habitant morbi tristique senectus et netus piros labore et dolore magna.
                                Lorem ipsum dolor sit amet, consectetur adipiscing elit. Maecenas in pulvinar neque. Nulla finibus lobortis pulvinar. Donec a consectetur nulla. Nulla posuere sapien vitae lectus suscipit, et pulvinar nisi tincidunt. Aliquam erat volutpat. Curabitur convallis fringilla diam sed aliquam. Sed tempor iaculis massa faucibus feugiat. In fermentum facilisis massa, a consequat purus viverra.
                            </p>
                            <p>Praesent nec leo venenatis elit semper aliquet id ac enim. Maecenas nec mi leo. Etiam venenatis ut dui non hendrerit. Integer dictum, diam vitae blandit accumsan, dolor odio tempus arcu, vel ultrices nisi nibh vitae ligula. Lorem ipsum dolor sit amet, consectetur adipiscing elit. Morbi varius lacinia vestibulum. Aliquam lobortis facilisis tellus, in facilisis ex vehicula ac. In malesuada quis turpis vel viverra.</p>
                            <div class=""inline-facts-holder fl-wrap"">
                                <!-- inline-facts -->
                                <div class=""inline-facts"">
                                    <div class=""milestone-counter"">
                                        <div class=""stats animaper"">
                                            <div class=""num"" data-content=""461"" data-num=""461"">461</div>
                                        </div>
                                    </div>
                                    <h6>Finished projects</h6>
                                </div>
                                <!-- inline-facts end -->
                                <!-- inline-facts  -->
                                <div class=""inline-facts"">
                                    <div class=""milestone-counter"">
                                        <div class=""stats animaper"">
                                            <div class=""num"" data-content=""461"" data-num=""461"">461</div>
                                        </div>
                                    </div>
                                    <h6>Finished projects</h6>
                                </div>
                                <!-- inline-facts end -->
                                <!-- inline-facts  -->
                                <div class=""inline-facts"">
                                    <div class=""milestone-counter"">
                                        <div class=""stats animaper"">
                                            <div class=""num"" data-content=""168"" data-num=""168"">168</div>
                                        </div>
                                    </div>
                                    <h6>Happy customers</h6>
                                </div>
                                <!-- inline-facts end -->
                                <!-- inline-facts  -->
                                <div class=""inline-facts"">
                                    <div class=""milestone-counter"">
                                        <div class=""stats animaper"">
                                            <div class=""num"" data-content=""222"" data-num=""222"">222</div>
                                        </div>
                                    </div>
                                    <h6>Working hours </h6>
                                </div>
                                <!-- inline-facts end -->
                            </div>
                            <a href=""portfolio.html"" class=""btn fl-btn"">My Portfolio</a>
                        </div>
                    </div>
                </div>
            </section>
            <!--section end  -->
            <div class=""sec-dec""></div>
            <!--section   -->
            <section id=""sec2"">
                <div class=""container small-container"">
                    <div class=""section-title fl-wrap"">
                        <h3>Skills and Attainments</h3>
                        <h4>Sed tempor iaculis massa faucibus feugiat. In fermentum facilisis massa</h4>
                        <!-- <div class=""section-number"">02.</div> -->
                    </div>
                    <div class=""column-wrapper_item fl-wrap"">
                        <div class=""column-wrapper_text fl-wrap"">
                            <div class=""skillbar-box animaper"">
                                <!-- skill 1-->
                                <div class=""custom-skillbar-title""><span>Photoshop</span></div>
                                <div class=""skill-bar-percent"">95%</div>
                                <div class=""skillbar-bg"" data-percent=""95%"">
                                    <div class=""custom-skillbar""></div>
                                </div>
                                <!-- skill 2-->
                                <div class=""custom-skillbar-title""><span>Illustrator</span></div>
                                <div class=""skill-bar-percent"">65%</div>
                                <div class=""skillbar-bg"" data-percent=""65%"">
                                    <div class=""custom-skillbar""></div>
                                </div>
                                <!-- skill 3-->
                                <div class=""custom-skillbar-title""><span>3D MAX</span></div>
                                <div class=""skill-bar-percent"">75%</div>
                                <div class=""skillbar-bg"" data-percent=""75%"">
                                    <div class=""custom-skillbar""></div>
                                </div>
                                <!-- skill 4-->
                                <div class=""custom-skillbar-title""><span>Google ScketchUp</span></div>
                                <div class=""skill-bar-percent"">90%</div>
                                <div class=""skillbar-bg"" data-percent=""90%"">
                                    <div class=""custom-skillbar""></div>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </section>
            <!--section end  -->
            <div class=""sec-dec""></div>
            <!--section   -->
            <section id=""sec3"">
                <div class=""container small-container"">
                    <div class=""section-title fl-wrap"">
                        <h3>Services and prices</h3>
                        <h4>Sed tempor iaculis massa faucibus feugiat. In fermentum facilisis massa</h4>
                        <!-- <div class=""section-number"">03.</div> -->
                    </div>
                    <div class=""column-wrapper_item fl-wrap"">
                        <div class=""column-wrapper_text fl-wrap"">
            ");
            // Starts the services list; the trailing "serv" at the end of this chunk and the
            // "-item" at the start of a later chunk form one class name, so both halves must be
            // edited together.
            WriteLiteral(@"                <!-- serv-wrap-->
                            <div class=""serv-wrap fl-wrap"">
                                <!-- serv-item -->
                                <div class=""serv-item"">
                                    <div class=""serv-media"">
                                        <img src=""images/services/1.jpg""");
            // Same empty-attribute pattern as the href above, giving alt=""; here 9512 - 9506 = 6,
            // the length of " alt=\"".
            BeginWriteAttribute("alt", " alt=\"", 9506, "\"", 9512, 0);
            EndWriteAttribute();
            WriteLiteral(@">
                                    </div>
                                    <div class=""serv-text"">
                                        <h4><a href=""#"">Wedding Photography</a></h4>
                                        <p> Sed blandit, dolor id aliquam vestibulum, nibh elit imperdiet turpis, quis molestie quam erat vel nisi.</p>
                                        <ul>
                                            <li><a href=""#"">Portraits</a></li>
                                            <li><a href=""#"">Weddings</a></li>
                                            <li><a href=""#"">Commercials</a></li>
                                        </ul>
                                        <div class=""serv-price"">Price :<span> $250-$1200</span></div>
                                    </div>
                                </div>
                                <!-- serv-item end -->
                                <!-- serv-item -->
                                <div class=""serv");
            // Finishes the class name "serv-item" begun at the end of the previous literal.
            WriteLiteral(@"-item"">
                                    <div class=""serv-media"">
                                        <img src=""images/services/2.jpg""");
            BeginWriteAttribute("alt", " alt=\"", 10680, "\"", 10686, 0);
            EndWriteAttribute();
            WriteLiteral(@">
                                    </div>
                                    <div class=""serv-text"">
                                        <h4><a href=""#"">Commercial Photography</a></h4>
                                        <p> Sed blandit, dolor id aliquam vestibulum, nibh elit imperdiet turpis, quis molestie quam erat vel nisi.</p>
                                        <ul>
                                            <li><a href=""#"">Filming</a></li>
                                            <li><a href=""#"">Montage</a></li>
                                            <li><a href=""#"">Slow motion</a></li>
                                        </ul>
                                        <div class=""serv-price"">Price :<span> $350-$900</span></div>
                                    </div>
                                </div>
                                <!-- serv-item end -->
                            </div>
                            <!-- serv-wrap end -->
                ");
            // Closes the services section and opens the testimonials slider; the slide markup is
            // cut at each avatar image so that an empty alt attribute can be written between
            // chunks.
            WriteLiteral(@"            <p>Praesent nec leo venenatis elit semper aliquet id ac enim. Maecenas nec mi leo. Etiam venenatis ut dui non hendrerit. Integer dictum, diam vitae blandit accumsan, dolor odio tempus arcu, vel ultrices nisi nibh vitae ligula. Lorem ipsum dolor sit amet, consectetur adipiscing elit. Morbi varius lacinia vestibulum. Aliquam lobortis facilisis tellus, in facilisis ex vehicula ac. In malesuada quis turpis vel viverra.</p>
                        </div>
                    </div>
                </div>
            </section>
            <!--section end  -->
            <div class=""sec-dec""></div>
            <!--section -->
            <section id=""sec4"">
                <div class=""container small-container"">
                    <div class=""section-title fl-wrap"">
                        <h3>Clients and Testimonilas</h3>
                        <h4>Sed tempor iaculis massa faucibus feugiat. In fermentum facilisis massa</h4>
                        <!-- <div class=""section-number"">04.</div> -->
                    </div>
                    <div class=""column-wrapper_item fl-wrap"">
                        <div class=""column-wrapper_text fl-wrap"">
                            <div class=""testilider fl-wrap"" data-effects=""slide"">
                                <div class=""swiper-container"">
                                    <div class=""swiper-wrapper"">
                                        <!-- swiper-slide -->
                                        <div class=""swiper-slide"">
                                            <div class=""testi-item fl-wrap"">
                                                <div class=""testi-avatar""><img src=""images/avatar/1.jpg""");
            // Each avatar image gets an empty alt through the same Begin/End pair; the offsets
            // differ per image only because they point at different places in the view source.
            BeginWriteAttribute("alt", " alt=\"", 13430, "\"", 13436, 0);
            EndWriteAttribute();
            WriteLiteral(@"></div>
                                                <h3>Liza Mirovsky</h3>
                                                <p>""All the Lorem Ipsum generators on the Internet tend to repeat predefined chunks as necessary, making this the first true generator on the Internet. It uses a dictionary of over ""</p>
                                                <a href=""#"" class=""teti-link"" target=""_blank"">Via Twitter</a>
                                            </div>
                                        </div>
                                        <!-- swiper-slide end-->
                                        <!-- swiper-slide -->
                                        <div class=""swiper-slide"">
                                            <div class=""testi-item fl-wrap"">
                                                <div class=""testi-avatar""><img src=""images/avatar/2.jpg""");
            BeginWriteAttribute("alt", " alt=\"", 14344, "\"", 14350, 0);
            EndWriteAttribute();
            WriteLiteral(@"></div>
                                                <h3>Andy Smith</h3>
                                                <p>""Vestibulum orci felis, ullamcorper non condimentum non, ultrices ac nunc. Mauris non ligula suscipit, vulputate mi accumsan, dapibus felis. Nullam sed sapien dui. Nulla auctor sit amet sem non porta. ""</p>
                                                <a href=""#"" class=""teti-link"" target=""_blank"">Via Facebook</a>
                                            </div>
                                        </div>
                                        <!-- swiper-slide end-->
                                        <!-- swiper-slide -->
                                        <div class=""swiper-slide"">
                                            <div class=""testi-item fl-wrap"">
                                                <div class=""testi-avatar""><img src=""images/avatar/3.jpg""");
            BeginWriteAttribute("alt", " alt=\"", 15279, "\"", 15285, 0);
            EndWriteAttribute();
            WriteLiteral(@"></div>
                                                <h3>Gary Trust</h3>
                                                <p>""All the Lorem Ipsum generators on the Internet tend to repeat predefined chunks as necessary, making this the first true generator on the Internet. It uses a dictionary of over ""</p>
                                                <a href=""#"" class=""teti-link"" target=""_blank"">Via Myspace</a>
                                            </div>
                                        </div>
                                        <!-- swiper-slide end-->
                                        <!-- swiper-slide -->
                                        <div class=""swiper-slide"">
                                            <div class=""testi-item fl-wrap"">
                                                <div class=""testi-avatar""><img src=""images/avatar/4.jpg""");
            BeginWriteAttribute("alt", " alt=\"", 16190, "\"", 16196, 0);
            EndWriteAttribute();
            WriteLiteral(@"></div>
                                                <h3>Centa Simpson</h3>
                                                <p>""Vestibulum orci felis, ullamcorper non condimentum non, ultrices ac nunc. Mauris non ligula suscipit, vulputate mi accumsan, dapibus felis. Nullam sed sapien dui. Nulla auctor sit amet sem non porta. ""</p>
                                                <a href=""#"" class=""teti-link"" target=""_blank"">Via Facebook</a>
                                            </div>
                                        </div>
                                        <!-- swiper-slide end-->
                                    </div>
                                </div>
                            </div>
                        </div>
                        <div class=""testilider-controls"">
                            <div class=""ss-slider-btn ss-slider-prev color-bg""><i class=""fal fa-angle-left""></i></div>
                            <div class=""ss-slider-btn ss-slider-next color-");
            // Completes the class "color-bg" split across the previous literal and this one, then
            // closes the testimonials section and writes the footer.
            WriteLiteral(@"bg""><i class=""fal fa-angle-right""></i></div>
                        </div>
                    </div>
                </div>
            </section>
            <!--section end  -->
            <!--footer -->
            <footer class=""min-footer fl-wrap content-animvisible"">
                <div class=""container small-container"">
                    <div class=""footer-inner fl-wrap"">
                        <!-- policy-box-->
                        <div class=""policy-box"">
                            <span>&#169; Kotlis 2019  /  All rights reserved. </span>
                        </div>
                        <!-- policy-box end-->
                        <a href=""#"" class=""to-top-btn to-top"">Back to top <i class=""fal fa-long-arrow-up""></i></a>
                    </div>
                </div>
            </footer>
            <!--footer end  -->
        </div>
        <!-- column-wrapper -->
    </div>
    <!--content end-->
    <!--share-wrapper-->
    <div class=""share-wrapper""");
            // Begins the sidebar; this chunk ends just inside the subscribe container, where the
            // form element is handed to the tag helpers.
            WriteLiteral(@">
        <div class=""share-container fl-wrap  isShare""></div>
    </div>
    <!--share-wrapper end-->
</div>
<!-- wrapper end -->
<!-- sidebar -->
<div class=""sb-overlay""></div>
<div class=""hiiden-sidebar-wrap outsb"">
    <!-- sb-widget-wrap-->
    <div class=""sb-widget-wrap fl-wrap"">
        <h3>SUBSCRIBE TO OUR NEWSLETTER</h3>
        <div class=""sb-widget  fl-wrap"">
            <p>Lorem ipsum dosectetur adipisicing elit, sed do.Lorem ipsum dolor sit amet,  </p>
            <div class=""subcribe-form fl-wrap"">
                ");
            // Begin pushes a new execution context for a form element with both start and end
            // tags; the id string identifies this element's context, and the async lambda is the
            // child content, run only when the output content is requested.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "995b9952a2ab8398618b45846a2dc3a9608ab2e324282", async() => {
                // The inputs, button and label inside the form are fixed text; they reach the
                // response only through the tag helper output, not directly.
                WriteLiteral(@"
                    <input class=""enteremail"" name=""email"" id=""subscribe-email"" placeholder=""Your Email"" spellcheck=""false"" type=""text"">
                    <button type=""submit"" id=""subscribe-button"" class=""subscribe-button"">Submit</button>
                    <label for=""subscribe-email"" class=""subscribe-message""></label>
                ");
            }
            );
            // CreateTagHelper builds the helper through the page's activation services, so its
            // context-dependent properties can be set before it runs.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            // Adding the helper to the context is what makes the runner process it; a helper
            // created but not added would have no effect on the output.
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            // Created and added after the form helper so both are registered on the same context
            // before RunAsync.
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Passes id="subscribe" through to the rendered element as a plain HTML attribute
            // rather than binding it to a helper property.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Runs each registered helper's Init and then ProcessAsync against the shared context
            // and output, letting them rewrite the form's attributes, pre-content and
            // post-content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper has replaced the content, the element's own child markup still has to
            // be produced; skipping this would render an empty form.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                // Executes the child-content lambda inside a writing scope and stores the captured
                // markup as the element's content.
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The output is HTML content, so Write emits it as-is instead of encoding it; this
            // must happen before End, while the context still refers to this form.
            Write(__tagHelperExecutionContext.Output);
            // End pops this element's context and returns the enclosing one; with no outer
            // tag-helper element here it restores the field to the state it had before Begin.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Writes the rest of the sidebar and the cursor markup after the form; nothing after
            // this point depends on tag helpers.
            WriteLiteral(@"
            </div>
        </div>
    </div>
    <!-- sb-widget-wrap end-->
    <!-- sb-widget-wrap-->
    <div class=""sb-widget-wrap fl-wrap"">
        <h3>We're Are Social</h3>
        <div class=""sb-widget    fl-wrap"">
            <div class=""sidebar-social fl-wrap"">
                <ul>
                    <li><a href=""#"" target=""_blank""><i class=""fab fa-facebook-f""></i></a></li>
                    <li><a href=""#"" target=""_blank""><i class=""fab fa-instagram""></i></a></li>
                    <li><a href=""#"" target=""_blank""><i class=""fab fa-twitter""></i></a></li>
                    <li><a href=""#"" target=""_blank""><i class=""fab fa-vk""></i></a></li>
                </ul>
            </div>
        </div>
    </div>
    <!-- sb-widget-wrap end-->
    <!-- sb-widget-wrap-->
    <div class=""sb-widget-wrap fl-wrap"">
        <h3>Our Last Twitts</h3>
        <div class=""sb-widget  fl-wrap"">
            <div id=""footer-twiit""></div>
            <a href=""#"" target=""_blank"" class=""twitt_btn fl-wrap"">Follow Us</a>
        </div>
    </div>
    <!-- sb-widget-wrap end-->
</div>
<!-- sidebar end -->
<!-- cursor-->
<div class=""element"">
    <div class=""element-item""></div>
</div>
<!-- cursor end-->
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are assigned by the view activator before ExecuteAsync;
        /// their private setters mean page code cannot replace them. This one supplies model
        /// expressions for helpers that need them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// URL helper for building links from routes, set by the same activation step.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        /// <summary>
        /// Helper for invoking view components from the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Helper for serializing values to JSON inside the markup.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// HTML helper typed to the page model, a sequence of UserProfile, so expression-based
        /// helpers resolve against that type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IEnumerable<UserProfile>> Html { get; private set; }
        /// <summary>
        /// Runner that drives the tag helpers of an element; one instance per page is reused for
        /// every tag-helper element it renders.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Static and read-only, so a single id attribute object is shared by all renders of this
        /// page; HtmlString keeps the value "subscribe" from being encoded again, and DoubleQuotes
        /// sets the quote style used when it is written.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new Microsoft.AspNetCore.Html.HtmlString("subscribe"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
