/*
 * Renders the home page as a Razor page with a dynamic model: ExecuteAsync sets the page title in
 * ViewData and then writes one fixed block of HTML to the page output. The markup takes no model
 * or request data, so every request gets the same text. The properties at the end are set by the
 * framework from the request's services before rendering starts.
 */
namespace AspNetCore
{
    #pragma warning disable 1591

    /// <summary>
    /// Each attribute pairs a SHA1 hash with the path of a .cshtml file this page is tied to, the
    /// view itself and _ViewImports, so the Razor hosting layer can tell whether either file has
    /// changed.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fbb46c395468a7cb730aa8f0f552db250967a443", @"/Views/Home/Index.cshtml"), global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"485a20f540335d70af2e56d8fac6a428722f07dd", @"/Views/_ViewImports.cshtml")]
    public class Views_Home_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, which is why warning 1998 (async method without await) is
        /// disabled around it, so the method finishes synchronously and returns a completed task.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // ViewData is shared by every view that renders this request, so a layout can read the
            // title after this page body has run.
            ViewData["Title"] = "БФД";
            WriteLiteral(@"
<div class=""text-center"">
    <h1 class=""display-4"">Добро пожаловать в <strong>БФД</strong></h1>
</div>
<div class=""text-left"" style=""padding-left:15%;padding-right:15%;padding-top:50px;"">
    <strong>База Фармацевтических Данных (БФД)</strong> это:*
    <br />
    <strong>Единый Ассортиментный Справочник (ЕАС)</strong>**
    <ul>
        <li>Единый перечень актуальных наименований" + "\u00A0" + @" (более 500 тыс) с базой фармацевтических данных.</li>
        <li>Ежедневное" + "\u00A0" + @" стандартизированное заведение ассортиментных наименований в ЕАС по единым правилам.</li>
        <li>Ежедневное" + "\u00A0" + @" обновление всей содержащейся информации, в т.ч. базы фармацевтических данных.</li>
        <li>Наличие и ежедневное обновление установленных соответствий между наименованиями в справочниках поставщиков к наименованиям ЕАС.</li>
        <li>Наличие и обновление" + "\u00A0" + @" установленных соответствий" + "\u00A0" + @" между ЕАС и справочниками аптек и аптечных сетей, справочниками аналитических и маркетинговых агентств, ЕСКЛП, ЕГК и др.</li>
        <li>Многоэтапный контроль заведенных позиций, контроль на наличие дублей, контроль корректности установленных соответствий между ЕАС и сторонними справочниками.</li>
        <li>Интеграция и автоматическое обновление информации по реестровым ценам, забракованным сериям.</li>
        <li>Ведение и обновление справочника обязательного минимального ассортимента для аптек и аптечных пунктов.</li>
        <li>Ведение ЛЮБОЙ информации по требованию Заказчика в рамках ЕАС: любые классификаторы, признаки и атрибуты по правилам Заказчика.</li>
    </ul>
    <strong>Классификаторы</strong>
    <ul>
        <li>Универсальный классификатор потребительских категорий для создания каталога товаров в аптеках</li>
        <li>Классификаторы по виду товара: Спецгруппы, Тип товара</li>
        <li>Классификатор для парафармацевтики «Фарма-Эксперт»</li>
        <li>Общепризнанные классификаторы для ЛП: АТХ, МКБ-10, фармакологический</li>
        <li>Терапевтические цепочки для допродаж.</li>
    </ul>
    <strong>Набор дополнительных важных признаков и реквизитов</strong>
    <ul>
        <li>Международное непатентованное наименование для ЛП (МНН)</li>
        <li>Признаки рецептурности по бланкам: 148 бланк. 107 бланк, спецбланк</li>
        <li>Признаки учётности: ЖНВЛП, спиртосодержащий .25%, кодеинсодержащий, наркотический, обязательный ассортимент, вакцина, МИБП, условия и режим хранения и др.</li>
        <li>Маркетинговые признаки: бренд, линейка, оригинальный препарат , курсовая продажа.</li>
    </ul>

    *Свидетельство о государственной регистрации № 2022622616 от 25.10.2022
    <br />
    **Свидетельство о государственной регистрации № 2012620525 от 10.04.2012

</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets properties marked RazorInject from the request's services before
        /// ExecuteAsync runs. Their private setters stop other code from replacing them.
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
        /// The helper's dynamic type argument matches the page's RazorPage&lt;dynamic&gt; model
        /// type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
