using Microsoft.AspNetCore.Razor.Hosting;

// The Home page is compiled already (AspNetCore/Views_Home_Index.cs); this registers it as its view.
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Home_Index), "mvc.1.0.view", "/Views/Home/Index.cshtml")]
