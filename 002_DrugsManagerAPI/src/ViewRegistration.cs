using Microsoft.AspNetCore.Razor.Hosting;

// The Home page is compiled already (003_AspNetCore); this registers it as its view.
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Home_Index), "mvc.1.0.view", "/Views/Home/Index.cshtml")]
